/*
 * Holds four pools of Car components by class and spawns cars from them. ReadyGarage turns the
 * level's comma-separated percentages into cumulative thresholds, and InitCar rolls 0 to 99
 * against them to pick a pool, then launches the first car in that pool whose state is Stop. Group
 * calls such as PauseCars, SlowMo, ResumeCars and ZoomCars go to every car in all four lists, and
 * each car's own state decides whether it reacts. FlyCarFly and DestroyCar handle knocked cars:
 * the first pays bulk-mode bonuses and plays a flight clip, the second parks the car far away and
 * frees it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarGarage : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake; other scripts reach the garage through this.
	/// </summary>
	public static CarGarage carGarage;
	
	public List<Car> carLowList;
	public List<Car> carMidList;
	public List<Car> carHighList;
	public List<Car> carSpecialsList;
	
	private int currentIter;
	/// <summary>
	/// Exclusive upper bounds on the 0 to 99 roll, one per pool, built by ReadyGarage.
	/// </summary>
	private int probabilityForLow;
	private int probabilityForMid;
	private int probabilityForHigh;
	private int probabilityForRare;
	
	/// <summary>
	/// Cleared by ZoomCars; nothing else in this class sets it.
	/// </summary>
	public bool carsOnHold = false;
	
	private Transform carGarageTransform;
	
	/// <summary>
	/// Distant point where DestroyCar moves freed cars.
	/// </summary>
	private Vector3 parkingSpace= new Vector3(1000,1000f,1000f);
	
	//signal 
	public TweenScale signalTween1;
	public TweenScale signalTween2 ;
	public TweenScale signalTween3;
	public TweenScale signalTween4;
	public TweenScale signalTween5;
	public TweenScale signalTween6;
	
	/// <summary>
	/// Upgrade flags: bulk mode adds cash in FlyCarFly, and cop mode adds the halt bonus in
	/// Car.HaltCar.
	/// </summary>
	private bool isBulkModeUpgraded;
	private bool isCopModeUpgraded;
	void Awake()
	{
		carGarage = this;
		carGarageTransform = transform;
	}
	 
	public void SetBulkModeActive(bool isActive){
		isBulkModeUpgraded = isActive;
	}
	
	public void SetCopModeActive(bool isActive){
		isCopModeUpgraded = isActive;
	}
	
	public bool IsCopModeActive(){
		return isCopModeUpgraded;
	}
	
	/// <summary>
	/// Example: "60,30,5,5" gives thresholds 60, 90, 95 and 100, so a roll of 72 picks a mid car
	/// and a roll of 97 picks a special one.
	/// </summary>
	public void ReadyGarage()
	{
		string probability;
		if(LevelManager.levelManager!=null)
			probability=LevelManager.levelManager.carTypeProbabilityList[LevelManager.levelManager.GetLevelNumber()];
		else
			probability="60,30,5,5";
		// Empty entries are dropped, so the string needs four numeric entries, or the indexing or
		// int.Parse below throws.
		string [] tmp = probability.Split(new char[]{','}, System.StringSplitOptions.RemoveEmptyEntries);
	
		int lowProb = int.Parse(tmp[0]);
		int medProb = int.Parse(tmp[1]);
		int highProb = int.Parse(tmp[2]);
		
		int spProb = int.Parse(tmp[3]);
		
		probabilityForLow = lowProb;
		
		// A zero share leaves its threshold at the value it had before, which is 0 on the first
		// call.
		if(medProb != 0)
		{
			probabilityForMid = medProb + lowProb;
		}
		
		if(highProb != 0)
		{
			probabilityForHigh = highProb + medProb + lowProb;
		}
		
		if(spProb != 0)
		{
			probabilityForRare = spProb + highProb + medProb + lowProb;
		}
		
	}
	
	public void SlowCurrentCars()
	{
		SlowMo();
	}
	
	/// <summary>
	/// Each car decides from its own state; only Running cars stop.
	/// </summary>
	public void PauseCars()
	{
		foreach(Car go in carLowList)
		{
			go.PauseCar();
		}
		foreach(Car go in carMidList)
		{
			go.PauseCar();
		}
		foreach(Car go in carHighList)
		{
			go.PauseCar();
		}
		foreach(Car go in carSpecialsList)
		{
			go.PauseCar();
		}
	}
	
	public void SlowMo()
	{
		foreach(Car go in carLowList)
		{
			go.SlowCar();
		}
		foreach(Car go in carMidList)
		{
			go.SlowCar();
		}
		foreach(Car go in carHighList)
		{
			go.SlowCar();
		}
		foreach(Car go in carSpecialsList)
		{
			go.SlowCar();
		}
	}
	
	/// <summary>
	/// Without an active powerup, resuming means slowing every running car instead.
	/// </summary>
	public void ResumeCars()
	{
		if(Player._playerManager.powerUp == Player.PowerUp.None)
		{	SlowMo();
			return;
		}
		
		foreach(Car go in carLowList)
		{
			go.ResumeCar();
		}
		foreach(Car go in carMidList)
		{
			go.ResumeCar();
		}
		foreach(Car go in carHighList)
		{
			go.ResumeCar();
		}
		foreach(Car go in carSpecialsList)
		{
			go.ResumeCar();
		}
	}
	
	public void ZoomCars()
	{
		carsOnHold = false;
		foreach(Car go in carLowList)
		{
			go.ZoomCar();
		}
		foreach(Car go in carMidList)
		{
			go.ZoomCar();
		}
		foreach(Car go in carHighList)
		{
			go.ZoomCar();
		}
		foreach(Car go in carSpecialsList)
		{
			go.ZoomCar();
		}
	}
		
	
	/// <summary>
	/// Shows and restarts the tween for lanes 1 to 6 and plays the cue; other numbers do nothing.
	/// </summary>
	private void TriggerSignal(int laneNo)
	{
		if(laneNo ==1)
		{
			signalTween1.gameObject.SetActive(true);
			signalTween1.Reset();
			SFXHandler.sfx.Play("Tapforawesomeness",1f);
			signalTween1.enabled = true;
		}else if(laneNo ==2)
		{
			signalTween2.gameObject.SetActive(true);
			signalTween2.Reset();
			SFXHandler.sfx.Play("Tapforawesomeness",1f);
			signalTween2.enabled = true;
		}else if(laneNo ==3)
		{
			signalTween3.gameObject.SetActive(true);
			signalTween3.Reset();
			SFXHandler.sfx.Play("Tapforawesomeness",1f);
			signalTween3.enabled = true;
		}else if(laneNo ==4)
		{
			signalTween4.gameObject.SetActive(true);
			signalTween4.Reset();
			SFXHandler.sfx.Play("Tapforawesomeness",1f);
			signalTween4.enabled = true;
		}else if(laneNo ==5)
		{
			signalTween5.gameObject.SetActive(true);
			signalTween5.Reset();
			SFXHandler.sfx.Play("Tapforawesomeness",1f);
			signalTween5.enabled = true;
		}else if(laneNo ==6)
		{
			signalTween6.gameObject.SetActive(true);
			signalTween6.Reset();
			SFXHandler.sfx.Play("Tapforawesomeness",1f);
			signalTween6.enabled = true;
		}
	}
	
	/// <summary>
	/// If the roll is at or above probabilityForRare, or the chosen pool has no car in the Stop
	/// state, nothing spawns.
	/// </summary>
	public void InitCar(Vector3 pos, Vector3 direction, int laneIndex)
	{
		// Gives 0 to 99.
		int randomNo = Random.Range(0,9999999)%100;
		
		if(randomNo >= 0 && randomNo < probabilityForLow)
		{
			for(int i=0; i< carLowList.Count;i++)
			{
				if(carLowList[i].carState == Car.CarState.Stop)
				{
					carLowList[i].gameObject.SetActive(true);
					// Cars appear 2 units above the given position.
					carLowList[i].transform.position = (pos + new Vector3(0,2f,0));
					// Facing is set before StartEngine, which builds the velocity from
					// transform.forward.
					carLowList[i].transform.forward = direction;
					carLowList[i].StartEngine(direction);
					break;
				}
			}
		}else if(randomNo >= probabilityForLow && randomNo < probabilityForMid)
		{
			for(int i=0; i< carMidList.Count;i++)
			{
				if(carMidList[i].carState == Car.CarState.Stop)
				{
					carMidList[i].gameObject.SetActive(true);
					carMidList[i].transform.position = (pos + new Vector3(0,2f,0));
					carMidList[i].transform.forward = direction;
					carMidList[i].StartEngine(direction);
					break;
				}
			}
		}else if(randomNo >= probabilityForMid && randomNo < probabilityForHigh)
		{
			for(int i=0; i< carHighList.Count;i++)
			{
				if(carHighList[i].carState == Car.CarState.Stop)
				{
					carHighList[i].gameObject.SetActive(true);
					carHighList[i].transform.position = (pos + new Vector3(0,2f,0));
					carHighList[i].transform.forward = direction;
					carHighList[i].StartEngine(direction);
					break;
				}
			}
		}else if(randomNo >= probabilityForHigh && randomNo < probabilityForRare)
		{
			for(int i=0; i< carSpecialsList.Count;i++)
			{
				if(carSpecialsList[i].carState == Car.CarState.Stop)
				{
					carSpecialsList[i].gameObject.SetActive(true);
					carSpecialsList[i].transform.position = (pos + new Vector3(0,2f,0));
					carSpecialsList[i].transform.forward = direction;
					carSpecialsList[i].StartEngine(direction);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Cars already playing a flight clip are ignored, so cash and quest progress count once per
	/// knock.
	/// </summary>
	public void FlyCarFly(GameObject parkTheCar, string direction)
	{
		Car carSent = parkTheCar.GetComponent<Car>();
		
		if(carSent.carAnim.animation.IsPlaying("VehicleFlyingRight") || carSent.carAnim.animation.IsPlaying("VehicleFlying"))
		{
			return;
		}
		if(isBulkModeUpgraded){
			DropManager.dropInstance.CashCounter(100, true);
			ParticleManager.pManager.PowerUpCoinEffect(carSent.carAnim.position, false);
		}
		
		Player._playerManager.PlayAnimation("BulkIdle2");
		
		SFXHandler.sfx.Play("hulksmash_2");
		
		//quest related - session wise.
		if(PlayerProfile.profileInstance!=null)
		{
			// Progress is recorded under the current scene name and under "SR".
			PlayerProfile.profileInstance.SetSessionProgress("bashCar",Application.loadedLevelName,1);
			PlayerProfile.profileInstance.SetSessionProgress("bashCar","SR",1);
		}
		
		// StopCar frees the car and resets its pose before the flight clip plays; a direction
		// other than "Right" or "Left" plays no clip.
		carSent.StopCar();
		if(direction == "Right")
		{
			carSent.carAnim.animation.Play("VehicleFlyingRight");
		}else if(direction == "Left")
		{
			carSent.carAnim.animation.Play("VehicleFlying");
		}
	}
	
	/// <summary>
	/// Searches the lists in order and handles only the first match; an object found in none of
	/// them is ignored.
	/// </summary>
	public void DestroyCar(GameObject parkTheCar)
	{
		foreach(Car go in carLowList)
		{
			if(go.gameObject == parkTheCar)
			{
				go.transform.position = parkingSpace;
				go.StopCar();
				return;
			}
		}
		foreach(Car go in carMidList)
		{
			if(go.gameObject == parkTheCar)
			{
				go.transform.position = parkingSpace;
				go.StopCar();
				return;
			}
		}
		foreach(Car go in carHighList)
		{
			if(go.gameObject == parkTheCar)
			{
				go.transform.position = parkingSpace;
				go.StopCar();
				return;
			}
		}
		foreach(Car go in carSpecialsList)
		{
			if(go.gameObject == parkTheCar)
			{
				go.transform.position = parkingSpace;
				go.StopCar();
				return;
			}
		}
	}
	
}
