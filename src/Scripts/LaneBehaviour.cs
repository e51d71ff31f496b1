/*
 * Spawns cars along one lane at random intervals that shrink over time. Each unpaused frame
 * advances two timers: one asks the shared car garage for a car at lanePos heading along
 * laneDirectionX, and the other moves up one level every minMaxScaleDelay seconds and loads that
 * level's spawn range from laneMinMaxList.
 */
using UnityEngine;
using System.Collections.Generic;

public class LaneBehaviour : MonoBehaviour {

	public int laneNumber;
	public Vector3 lanePos = new Vector3(388.7723f,0,168.7807f);
	public float laneDirectionX = -1;
	
	private float timer = 0.0f;

	public List<string> laneMinMaxList;
	void Start()
	{
		this.LoadLaneStats(0);
		timeBetweenSpawns = Random.Range(timeBetweenSpawnMin, timeBetweenSpawnMax);
	}	
	
	private float timeBetweenSpawnMin = 0.5f;
	private float timeBetweenSpawnMax = 4.0f;
	private float timeBetweenSpawns = 2;
	private float laneScaleTimer = 0.0f;
	private int currentLevel;
	public int minMaxScaleDelay = 4;
	void Update()
	{
		if(GameManager.isGamePaused)
		{
			return;
		}
		timer += Time.deltaTime; 
        laneScaleTimer += Time.deltaTime;

        if (laneScaleTimer > minMaxScaleDelay) {
			//Increase car frequency
			this.currentLevel++;
			this.LoadLaneStats(this.currentLevel);
			laneScaleTimer = 0.0f;
		}
		
		if (timer >= this.timeBetweenSpawns)
		{
			this.timeBetweenSpawns = Random.Range(timeBetweenSpawnMin, timeBetweenSpawnMax);
			CarGarage.carGarage.InitCar(this.lanePos,new Vector3(this.laneDirectionX,0,0), this.laneNumber);
			timer = 0.0f;
		}
	}

	/// <summary>
	/// Reads a "min,max" entry at currentLevel, capped at 9, so the list needs ten entries; e.g.
	/// "0.5,4" gives gaps between 0.5 and 4 seconds. Empty pieces are dropped, so "1,,3" still
	/// reads as 1 and 3.
	/// </summary>
	public void LoadLaneStats (int curLvl) {
		if (this.currentLevel >= 9) {
			currentLevel = 9;
		}

		string minMaxspawn = this.laneMinMaxList[currentLevel];
		
		string[] temp = minMaxspawn.Split(new char[] {','},System.StringSplitOptions.RemoveEmptyEntries);
		
		this.timeBetweenSpawnMin = float.Parse(temp[0]);
		this.timeBetweenSpawnMax = float.Parse(temp[1]);		
	}

	
}
