/*
 * Builds the end-of-run report: it picks which result panel to show, draws three random damage
 * entries with rounded costs, charges them to the saved gold unless insurance was bought, and
 * updates the stored best score for the level. EnemyAccidentList does all of this in one pass, and
 * GetCarDamage reaches it only after AccidentReported has stored a car type and speed. Update then
 * animates the labels as a chain of timers: earnings count up, then damage costs count down unless
 * insured, then the balance moves to the saved value. A click skips to the final values. BestPopUp
 * starts a separate count for the best-score popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AccidentManager : MonoBehaviour {
	
	/// <summary>
	/// Pools of descriptions, one per severity. Each report draws three entries without
	/// replacement, so a pool needs at least three entries.
	/// </summary>
	public List<string> lowAccidentList;
	public List<string> midccidentList;
	public List<string> highAccidentList;
	/// <summary>
	/// Entries drawn for the current report. The list is cleared at the start of every report.
	/// </summary>
	public List<string> currentAccidentList;
	
	/// <summary>
	/// Signed costs of the three report rows. They are zero or negative, so adding them lowers the
	/// balance, and Update counts the cost labels down to these values.
	/// </summary>
	public int accidentExpense1;
	public int accidentExpense2;
	public int accidentExpense3;
	
	/// <summary>
	/// GetCarDamage only ever chooses Low, Medium or High. RIP, TimeUp and Busted come from direct
	/// calls to EnemyAccidentList and select other panels.
	/// </summary>
	public AccidentType accidentType;
	public enum AccidentType
	{
		Low = 1,
		Medium = 2,
		High = 3,
		RIP = 4,
		TimeUp = 5,
		Busted = 6
	}
	
	public UILabel accidentText1;
	public UILabel accidentCost1;
	public UILabel accidentText2;
	public UILabel accidentCost2;
	public UILabel accidentText3;
	public UILabel accidentCost3;
	public UILabel balance;
	public UILabel earnings;
	public GameObject doublyDouble;
	public UILabel disableTxt;
	
	/// <summary>
	/// Holds a working copy of a pool, so picks can be removed without changing the list set in the
	/// inspector.
	/// </summary>
	public struct Accident
	{
		public List<string> accidentList;
	}
	/// <summary>
	/// Passed to the int overload of Random.Range, which excludes the max. The drawn cost is
	/// rounded down to a multiple of ten before it is negated.
	/// </summary>
	public int lowMinExpense;
	public int lowMaxExpense;
	public int midMinExpense;
	public int midMaxExpense;
	public int highMinExpense;
	public int highMaxExpense;
	
	public static AccidentManager accidentManager;
	
	/// <summary>
	/// Set by EnableInsurance and cleared by the next report that uses it.
	/// </summary>
	bool insurance;
	int displayCounter;
	
	/// <summary>
	/// None and -1 mean no accident has been reported, and GetCarDamage returns early in that case.
	/// </summary>
	private Car.CarType carType = Car.CarType.None;
	private float carSpeed = -1f;
	
	/// <summary>
	/// Final values that the balance and earnings labels count toward.
	/// </summary>
	int balanceCounter;
	int earningsCounter;
	
	/// <summary>
	/// Each timer is idle at -1 and runs from 0. Update resets a running timer to 0 on every step,
	/// and the thresholds are tiny, so in practice one step happens per frame.
	/// </summary>
	float chingChingChing1 = -1f; //for balance
	float chingChingChing2 = -1f; //for damages
	float chingChingChing3 = -1f; //for earnings to balance
	float chingChingChing4 = -1f; //for bestscore
	
	
	
	public GameObject level2Dmg;
	public GameObject OverAllBG;
	public GameObject OverAllBG2;
	public GameObject band1;
	public GameObject band2;
	public GameObject band3;
	
	public GameObject tipsBG;
	public GameObject tip1;
	public GameObject tip2;
	public GameObject tip3;
	public GameObject tip4;
	public GameObject tip5;
	public GameObject tip6;
	
	public GameObject timeUpGo;
	
	public GameObject wackedGo;
	public GameObject bustedGo;
	public GameObject reportGo;
	
	public GameObject newBest;
	public UILabel bestScoreTxt;
	public UILabel bestScorePopupTxt;
	
	/// <summary>
	/// Set when this run's earnings beat the stored best. BestPopUp clears it after playing the
	/// popup once.
	/// </summary>
	public bool newHighScore;
	public GameObject topScoreTab;


	void Awake()
	{
		accidentManager = this;
	}
	
	void OnDestroy()
	{
		Destroy(accidentManager);
		accidentManager = null;
	}
	
	public void EnableInsurance()
	{
		insurance = true;
	}

	// Use this for initialization
	void Start () 
	{
		// The cost labels start at "0" so the int.Parse calls in Update always get a number.
		currentAccidentList = new List<string>();
		accidentCost1.text = "0";
		accidentCost2.text = "0";
		accidentCost3.text = "0";
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		// The best-score popup climbs 10 per step. Once it reaches or passes earningsCounter, it
		// snaps to that value and stops, as long as the earnings label has also reached its
		// target.
		if (chingChingChing4!=-1f)
		{
			chingChingChing4+=Time.deltaTime;
			
			if (chingChingChing4>0.000025f)
			{
				chingChingChing4=0;
				
				if (earningsCounter>int.Parse(bestScorePopupTxt.text))
				{
					int new_balance = int.Parse(bestScorePopupTxt.text);
					new_balance += 10;
					bestScorePopupTxt.text = new_balance + string.Empty;
				}
				else if (earningsCounter<=int.Parse(earnings.text))
				{
					bestScorePopupTxt.text = earningsCounter + string.Empty;
					
					chingChingChing4 = -1;
				}
			}
		}
		
		
		// Earnings climb 10 per step and snap back on overshoot. For a target of 35: 0, 10, 20,
		// 30, 40, then 35 is set and the timer stops. The popup label mirrors each value. The next
		// stage depends on the "Insured" text: insured reports go straight to the balance count,
		// the rest go to the cost countdown.
		if (chingChingChing3!=-1f) //for earnings to balance
		{
			chingChingChing3 += Time.deltaTime;
			
			if (chingChingChing3>0.000025f)
			{
				chingChingChing3 = 0;
				if (earningsCounter>int.Parse(earnings.text))
				{
					int new_balance = int.Parse(earnings.text);
					new_balance += 10;
					earnings.text = new_balance + string.Empty;
					
					bestScorePopupTxt.text = new_balance + string.Empty;	//added for easy high score basis
				}
				else if (earningsCounter<=int.Parse(earnings.text))
				{
					earnings.text = earningsCounter + string.Empty;
					bestScorePopupTxt.text = earningsCounter + string.Empty;			//added for easy high score basis
					
					chingChingChing3 = -1f;
					
					if (accidentCost1.text == "Insured") chingChingChing1 = 0; else chingChingChing2 = 0;
				}
			}
		}
		
		// Each cost label drops 10 per step toward its negative target. Costs are multiples of
		// ten, so the labels land exactly. When all three match, the balance count starts.
		if (chingChingChing2!=-1f)
		{
			chingChingChing2 += Time.deltaTime;
			
			if (chingChingChing2>0.000025f)
			{
				chingChingChing2 = 0;
				if (accidentExpense1 < int.Parse(accidentCost1.text))
				{
					int new_balance = int.Parse(accidentCost1.text);
					new_balance -= 10;
					accidentCost1.text = new_balance + string.Empty;
				}
				else if (accidentExpense1 >=int.Parse(accidentCost1.text))
				{
					accidentCost1.text = accidentExpense1 + string.Empty;
				}
				
				if (accidentExpense2 < int.Parse(accidentCost2.text))
				{
					int new_balance = int.Parse(accidentCost2.text);
					new_balance -= 10;
					accidentCost2.text = new_balance + string.Empty;
				}
				else if (accidentExpense2 >=int.Parse(accidentCost2.text))
				{
					accidentCost2.text = accidentExpense2 + string.Empty;
				}
				
				if (accidentExpense3 < int.Parse(accidentCost3.text))
				{
					int new_balance = int.Parse(accidentCost3.text);
					new_balance -= 10;
					accidentCost3.text = new_balance + string.Empty;
				}
				else if (accidentExpense3 >= int.Parse(accidentCost3.text))
				{
					accidentCost3.text = accidentExpense3 + string.Empty;
				}
				
				
				if (accidentExpense1 == int.Parse(accidentCost1.text) && 
					accidentExpense2 == int.Parse(accidentCost2.text) && 
					accidentExpense3 == int.Parse(accidentCost3.text))
				{
					chingChingChing2 = -1f;
					chingChingChing1 = 0;
				}
				
			}
		}
		
		// The balance only climbs, 50 per step. When the target is at or below the shown gold, it
		// is set at once. For example, gold 1000 with costs totalling -460 and no bonus goes
		// straight from 1000 to 540.
		if (chingChingChing1!=-1f)
		{
			chingChingChing1 += Time.deltaTime;
			
			if (chingChingChing1>0.0000000025f)
			{
				chingChingChing1 = 0f;
				
				if (balanceCounter>int.Parse(balance.text))
				{
					int new_balance = int.Parse(balance.text);
					new_balance += 50;
					balance.text = new_balance + string.Empty;
				}
				else if (balanceCounter<=int.Parse(balance.text))
				{
					balance.text = balanceCounter + string.Empty;
					
					chingChingChing1 = -1;
				}
			}
			
		}
		
		// A click while any stage of the chain is running jumps every label to its final value.
		if (chingChingChing1 != -1f || chingChingChing2 != -1f || chingChingChing3 != -1f)
		{
			if (Input.GetMouseButtonDown(0))
			ReportTouch();	
		}
		
		if (chingChingChing4 != -1f)
		{
			if (Input.GetMouseButtonDown(0))
			StopHighScoreChingChing();	
		}
	}
	
	void StopHighScoreChingChing()
	{
		chingChingChing4 = -1;
		bestScorePopupTxt.text = earningsCounter + string.Empty;
	}

    /// <summary>
    /// Stops only the three report timers, so a best-score popup count that is running keeps going.
    /// </summary>
    public void ReportTouch()
    {
		chingChingChing1 = -1;
		chingChingChing2 = -1;
		chingChingChing3 = -1;
		
		earnings.text = earningsCounter + string.Empty;
		balance.text = balanceCounter + string.Empty;
		
		accidentCost1.text = accidentExpense1 + string.Empty;
		accidentCost2.text = accidentExpense2 + string.Empty;
		accidentCost3.text = accidentExpense3 + string.Empty;
	}
	
	/// <summary>
	/// Only stores the values. Nothing happens until GetCarDamage reads them.
	/// </summary>
	public void AccidentReported(Car.CarType type, float speed)
	{
		carType = type;
		carSpeed = speed;
	}
	
	/// <summary>
	/// With no power-up active, severity is always Low. With one active, severity follows the car
	/// type, and any other type falls back to Low.
	/// </summary>
	public void GetCarDamage()
	{    if (carType == Car.CarType.None || carSpeed == -1)
			return;
		
		int random = UnityEngine.Random.Range(0, 99999);
	    int rngNum = random % 100 + 1;
		
		if (Player._playerManager.powerUp == Player.PowerUp.None)
		{
			EnemyAccidentList(AccidentType.Low);
		}
		else if (carType == Car.CarType.Low)
		{
			EnemyAccidentList(AccidentType.Low);
		}
		else if (carType == Car.CarType.Medium)
		{
			EnemyAccidentList(AccidentType.Medium);
		}
		else if (carType == Car.CarType.Heavy)
		{
			EnemyAccidentList(AccidentType.High);
		}
		else
		{
			EnemyAccidentList(AccidentType.Low);
		}
	}
	
	/// <summary>
	/// rngNum runs from 1 to 60. Values 1–10 show tip1, 11–19 tip2, 20–29 tip3, 30–39 tip4, 40–49
	/// tip5 and 50–60 tip6, with all other tips hidden.
	/// </summary>
	public void DisplayTip()
	{
		int random = UnityEngine.Random.Range(0, 99999);
		
		int rngNum = random % 60 + 1;
		
		tipsBG.SetActive(true);
		
		if(rngNum <= 10)
		{
			tip1.SetActive(true);
			tip2.SetActive(false);
			tip3.SetActive(false);
			tip4.SetActive(false);
			tip5.SetActive(false);
			tip6.SetActive(false);
			
		}
		else if (rngNum >= 10 && rngNum < 20)
		{
			tip1.SetActive(false);
			tip2.SetActive(true);
			tip3.SetActive(false);
			tip4.SetActive(false);
			tip5.SetActive(false);
			tip6.SetActive(false);
			
		}
		else if (rngNum >= 20 && rngNum < 30)
		{
			tip1.SetActive(false);
			tip2.SetActive(false);
			tip3.SetActive(true);
			tip4.SetActive(false);
			tip5.SetActive(false);
			tip6.SetActive(false);
			
		}
		else if (rngNum >= 30 && rngNum < 40)
		{
			tip1.SetActive(false);
			tip2.SetActive(false);
			tip3.SetActive(false);
			tip4.SetActive(true);
			tip5.SetActive(false);
			tip6.SetActive(false);
			
		}
		else if (rngNum >= 40 && rngNum < 50)
		{
			tip1.SetActive(false);
			tip2.SetActive(false);
			tip3.SetActive(false);
			tip4.SetActive(false);
			tip5.SetActive(true);
			tip6.SetActive(false);
			
		}
		else if (rngNum >= 50)
		{
			tip1.SetActive(false);
			tip2.SetActive(false);
			tip3.SetActive(false);
			tip4.SetActive(false);
			tip5.SetActive(false);
			tip6.SetActive(true);
			
		}
	}
	
	/// <summary>
	/// Plays only when a new best was recorded and newBest is assigned. It then starts the popup
	/// count from the label's current text.
	/// </summary>
	public void BestPopUp()
	{
		if (newHighScore)
		{
			if (newBest != null)
			{
				newBest.animation.Play("BestScore");
				SFXHandler.sfx.Play("Cheer");
				SFXHandler.sfx.Play("Best record",0.2f);
				
				newHighScore = false;
				chingChingChing4 = 0;
			}
		}
	}
	
	
	public void EnemyAccidentList(AccidentType accident)
	{
		// Stops the background, looping sounds, joystick and HUD before the report is filled.
		topScoreTab.SetActive(true);
		UIManager.manager.StopBG();
		UIManager.manager.StateChange(UIManager.GameState.DontPause);
		SFXHandler.sfx.StopChannel("PowerLeft");
		SFXHandler.sfx.StopChannel("TimeLeft");
		SFXHandler.sfx.StopChannel("coincounter");
		UIManager.manager.DisableJoy();
		
		UIManager.manager.DisableHUD();
	
		DropManager.dropInstance.Reset();
		DropManager.dropInstance.AddMoney();
		
		// The slot logic below treats a zero expense or an empty text as a free row, so both are
		// reset here.
		currentAccidentList.Clear();
		accidentExpense1 = 0;
		accidentExpense2 = 0;
		accidentExpense3 = 0;
		
		accidentType = accident;
		
		int random;
		int numOfAccidents = 3;
		
		
		// Low, Medium and High show the same damage panel. TimeUp and Busted use the second
		// background with the bands hidden. RIP keeps the damage background but shows the wacked
		// panel. These last three also show a tip.
		if (accidentType == AccidentType.Low)
		{
			OverAllBG.SetActive(true);
			OverAllBG2.SetActive(false);
			level2Dmg.SetActive(true);
			
			timeUpGo.SetActive(false);
			wackedGo.SetActive(false);
			bustedGo.SetActive(false);
			reportGo.SetActive(true);
		}
		else if (accidentType == AccidentType.Medium)
		{
			OverAllBG.SetActive(true);
			OverAllBG2.SetActive(false);
			level2Dmg.SetActive(true);
			
			timeUpGo.SetActive(false);
			wackedGo.SetActive(false);
			bustedGo.SetActive(false);
			reportGo.SetActive(true);
		}
		else if (accidentType == AccidentType.High)
		{
			OverAllBG.SetActive(true);
			OverAllBG2.SetActive(false);
			level2Dmg.SetActive(true);
			
			timeUpGo.SetActive(false);
			wackedGo.SetActive(false);
			bustedGo.SetActive(false);
			reportGo.SetActive(true);
		}
		else if (accidentType == AccidentType.TimeUp)
		{
			OverAllBG.SetActive(false);
			OverAllBG2.SetActive(true);
			band1.SetActive(false);
			band2.SetActive(false);
			band3.SetActive(false);
			
			DisplayTip();
			
			timeUpGo.SetActive(true);
			wackedGo.SetActive(false);
			bustedGo.SetActive(false);
			reportGo.SetActive(false);
		}
		else if (accidentType == AccidentType.RIP)
		{
			OverAllBG.SetActive(true);
			OverAllBG2.SetActive(false);
			level2Dmg.SetActive(true);
				
			DisplayTip();

			timeUpGo.SetActive(false);
			wackedGo.SetActive(true);
			bustedGo.SetActive(false);
			reportGo.SetActive(false);
		}
		else if (accidentType == AccidentType.Busted)
		{      
			DisplayTip();
			OverAllBG.SetActive(false);
			OverAllBG2.SetActive(true);
			band1.SetActive(false);
			band2.SetActive(false);
			band3.SetActive(false);

			timeUpGo.SetActive(false);
			wackedGo.SetActive(false);
			bustedGo.SetActive(true);
			reportGo.SetActive(false);
		}
		
		Player._playerManager.SetGG(Player.GameOverType.None);

		// Each drawing branch assigns the field before using it. TimeUp and Busted never touch it.
		Accident tempAccidentList;
		
		if (accidentType == AccidentType.Low || accidentType == AccidentType.RIP)
		{
			tempAccidentList.accidentList = new List<string>(lowAccidentList);
			
			// Picks an index as random % count and removes the same index, so no entry repeats.
			// For a pool of 5 and random 12347, index 2 is taken, and the next pick is from the
			// remaining 4.
			for (int i = 0; i < numOfAccidents; i++)
			{
				random = UnityEngine.Random.Range(0, 99999);
				
				currentAccidentList.Add(tempAccidentList.accidentList[random%tempAccidentList.accidentList.Count]);
				
				tempAccidentList.accidentList.RemoveAt(random%tempAccidentList.accidentList.Count);
					
			}
		}
		else if (accidentType == AccidentType.Medium)
		{
			tempAccidentList.accidentList = new List<string>(midccidentList);
			
			for (int i = 0; i < numOfAccidents; i++)
			{
				random = UnityEngine.Random.Range(0, 99999);
				
				currentAccidentList.Add(tempAccidentList.accidentList[random%tempAccidentList.accidentList.Count]);
				
				tempAccidentList.accidentList.RemoveAt(random%tempAccidentList.accidentList.Count);
					
			}
		}
		else if (accidentType == AccidentType.High)
		{
			tempAccidentList.accidentList = new List<string>(highAccidentList);
			
			for (int i = 0; i < numOfAccidents; i++)
			{
				random = UnityEngine.Random.Range(0, 99999);
				
				currentAccidentList.Add(tempAccidentList.accidentList[random%tempAccidentList.accidentList.Count]);
				
				tempAccidentList.accidentList.RemoveAt(random%tempAccidentList.accidentList.Count);
					
			}
		}
		
		// Clears the rows so the first-empty-slot assignment below fills rows 1, 2 and 3 in order.
		accidentText1.text = string.Empty;
		accidentCost1.text = "0";
		
		accidentText2.text = string.Empty;
		accidentCost2.text = "0";
		
		accidentText3.text = string.Empty;
		accidentCost3.text = "0";
		
		
		int accidentExpenses = 0;
		string tempString;
		
		if (accidentType == AccidentType.Low || accidentType == AccidentType.RIP)
		{
			foreach (string tempS in currentAccidentList)
			{
				// A draw of 237 loses its remainder 7 to become 230 and is stored as -230. If
				// rounding gives 0, that slot stays free and the next cost fills it instead.
				accidentExpenses = UnityEngine.Random.Range(lowMinExpense, lowMaxExpense);
				
				int newRandom = accidentExpenses % 10;
				
				accidentExpenses -= newRandom;
				
				// Descriptions written with a literal backslash-n are turned into real line
				// breaks.
				tempString = tempS.Replace("\\n","\n");
					
				if (accidentText1.text == string.Empty)
					accidentText1.text = tempString;
				else if (accidentText2.text == string.Empty)
					accidentText2.text = tempString;
				else if (accidentText3.text == string.Empty)
					accidentText3.text = tempString;
			
				if (accidentExpense1 == 0)
					accidentExpense1 = -accidentExpenses;
				else if (accidentExpense2 == 0)
					accidentExpense2 = -accidentExpenses;
				else if (accidentExpense3 == 0)
					accidentExpense3 = -accidentExpenses;
			}
		}
		else if (accidentType == AccidentType.Medium)
		{
			foreach (string tempS in currentAccidentList)
			{
				tempString = tempS.Replace("\\n","\n");
				
				accidentExpenses = UnityEngine.Random.Range(midMinExpense, midMaxExpense);
				
				int newRandom = accidentExpenses % 10;
				
				accidentExpenses -= newRandom;
				
				if (accidentText1.text == string.Empty)
					accidentText1.text = tempString;
				else if (accidentText2.text == string.Empty)
					accidentText2.text = tempString;
				else if (accidentText3.text == string.Empty)
					accidentText3.text = tempString;
			
				if (accidentExpense1 == 0)
					accidentExpense1 = -accidentExpenses;
				else if (accidentExpense2 == 0)
					accidentExpense2 = -accidentExpenses;
				else if (accidentExpense3 == 0)
					accidentExpense3 = -accidentExpenses;
			}
		} else if (accidentType == AccidentType.High)
		{
			foreach (string tempS in currentAccidentList)
			{
				tempString = tempS.Replace("\\n","\n");
				
				accidentExpenses = UnityEngine.Random.Range(highMinExpense, highMaxExpense);
				
				int newRandom = accidentExpenses % 10;
				
				accidentExpenses -= newRandom;
				
				if (accidentText1.text == string.Empty)
					accidentText1.text = tempString;
				else if (accidentText2.text == string.Empty)
					accidentText2.text = tempString;
				else if (accidentText3.text == string.Empty)
					accidentText3.text = tempString;
			
				if (accidentExpense1 == 0)
					accidentExpense1 = -accidentExpenses;
				else if (accidentExpense2 == 0)
					accidentExpense2 = -accidentExpenses;
				else if (accidentExpense3 == 0)
					accidentExpense3 = -accidentExpenses;
			}
			
		}
		else if (accidentType == AccidentType.TimeUp)
		{
			// TimeUp and Busted draw no entries, so their costs stay zero and only the first row
			// gets text.
			accidentText1.text = "Time Up";
		}
		else if (accidentType == AccidentType.Busted)
		{
			accidentText1.text = "Busted!";
		}
		
		
		// Both the label and the working total start from the saved gold.
		balance.text = PlayerProfile.profileInstance.LoadCurrentGold() + string.Empty;
		int new_balance = PlayerProfile.profileInstance.LoadCurrentGold();
		
		int newBonus = 0;
		// When the double flag is set, the marker is shown and session money is added a second
		// time as a bonus. The flag is then cleared, so it applies to one report only.
		if (PlayerPrefs.GetInt("isDouble") == 1)
		{
			doublyDouble.SetActive(true);
			disableTxt.text = string.Empty;
			newBonus = DropManager.dropInstance.SessionMoney();
			PlayerPrefs.SetInt("isDouble",0);
		}

		
		// Costs are negative, so adding them charges the player. For example, gold 1000 with costs
		// -230, -150 and -80 and no bonus gives 540. With insurance, the costs become zero and the
		// labels read "Insured", which Update checks to skip the countdown, and the insurance is
		// used up.
		if (!insurance)
			new_balance += accidentExpense1 + accidentExpense2 + accidentExpense3 + newBonus;
		else 
		{
			accidentExpense1 = accidentExpense2 = accidentExpense3 = 0;
			
			accidentCost1.text = "Insured";
			accidentCost2.text = "Insured";
			accidentCost3.text = "Insured";
			
			new_balance += newBonus;
			insurance = false;
			

		}
		
		// The saved gold never goes below zero.
		if (new_balance<=0)
			new_balance = 0;
		
		// With the double flag, the bonus makes the shown earnings twice the session money.
		earningsCounter = DropManager.dropInstance.SessionMoney() + newBonus;
		
		balanceCounter = new_balance;
		
		// The gold is saved before the animation runs, so a click changes only what is displayed.
		PlayerProfile.profileInstance.SaveCurrentGold(new_balance);
		
		// Starts the label chain in Update with the earnings stage.
		chingChingChing3 = 0;
		
		// The best score is stored per level name. When it is beaten, the new value is saved at
		// once and newHighScore is set for BestPopUp. Otherwise the report sound plays.
		int highSc = PlayerPrefs.GetInt("HighScore" + Application.loadedLevelName);
		
		bestScoreTxt.text = highSc+string.Empty;
		
		if (earningsCounter>highSc)
		{
			UIManager.manager.EnableHighEffect(true);
			newHighScore = true;
			PlayerPrefs.SetInt("HighScore"+Application.loadedLevelName,earningsCounter);
			bestScoreTxt.text = earningsCounter+string.Empty;
		}
		else SFXHandler.sfx.Play("medicalreport");

		UIManager.manager.InitAccidentPage();
	}
	
}
