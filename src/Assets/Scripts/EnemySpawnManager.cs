/*
 * Keeps one pooled instance of each enemy kind and acts on the instances as a group. Awake
 * publishes a singleton. InitEnemy activates an instance by name only when it is inactive, while
 * DestroyEnemy and ResetAll reset and deactivate them. PauseEnemy, SlowMo and ResumeEnemies
 * forward only to active instances. ReadyEnemy turns LevelManager's weight row for the current
 * level into cumulative spawn thresholds, and RespawnAI asks both zones for one new enemy each.
 */
using UnityEngine;
using System;

public class EnemySpawnManager : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Awake; other scripts reach this manager through it, so it is null before this
	/// object has woken.
	/// </summary>
	public static EnemySpawnManager enemyManager;
	/// <summary>
	/// Each field is the single instance of that kind, so at most one of each can be active at a
	/// time.
	/// </summary>
	public EnemyAI Beggar;
	public EnemyAI Bully;
	public EnemyAI Babe;
	public EnemyAI Police;
	public EnemyAI Spikey;
	public EnemyAI Skatey;
	public EnemyAI Gramps;

	public EnemyAI SuperMan;

	int currentIter;

    /// <summary>
    /// Cumulative thresholds filled by ReadyEnemy; a zero weight leaves the earlier value
    /// untouched.
    /// </summary>
    private int noSpawnProbability;
    private int beggarProbability;
    private int bullyProbability;
    private int babeProbability;
    private int policeProbability;
    private int spikeyProbability;
    private int skateyProbability;
    private int grampsProbability;
    private int supermanProbability;
	

	private Vector3 homeWorld = new Vector3(2000, 2000, 2000);

    public AIZone zone1;
    public AIZone zone2;

    void Awake()
	{
		enemyManager = this;
	}

    /// <summary>
    /// Reads the row for LevelManager's current level, which needs at least nine comma-separated
    /// integers; fewer entries or a non-integer throws. The level number must be 0 or more, so
    /// LevelManager must already have loaded a level. Returns early when no LevelManager exists.
    /// </summary>
    public void ReadyEnemy()
    {
        string enemyProbabilityString = string.Empty;

        if (LevelManager.levelManager != null)
        {
            enemyProbabilityString = LevelManager.levelManager.enemyTypeProbabilityList[LevelManager.levelManager.GetLevelNumber()];
        }
        else
            return;

        string[] tempArray = enemyProbabilityString.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

        int a = int.Parse(tempArray[0]);
        int b = int.Parse(tempArray[1]);
        int c = int.Parse(tempArray[2]);
        int d = int.Parse(tempArray[3]);
        int e = int.Parse(tempArray[4]);
        int f = int.Parse(tempArray[5]);
        int g = int.Parse(tempArray[6]);
        int h = int.Parse(tempArray[7]);
        int k = int.Parse(tempArray[8]);

        // Each threshold is the running sum up to its own weight. Example: a row starting
        // "10,20,0,30" gives beggar 30, leaves bully as it was, and gives babe 60.
        if (b != 0)
        {
            beggarProbability = a + b;
        }

        if (c != 0)
        {
            bullyProbability = a + b + c;
        }

        if (d != 0)
        {
            babeProbability = a + b + c + d;
        }

        if (e != 0)
        {
            policeProbability = a + b + c + d + e;
        }

        if (f != 0)
        {
            spikeyProbability = a + b + c + d + e + f;
        }

        if (g != 0)
        {
            skateyProbability = a + b + c + d + e + f + g;
        }

        if (h != 0)
        {
            grampsProbability = a + b + c + d + e + f + g + h;
        }

        if (k != 0)
        {
            supermanProbability = a + b + c + d + e + f + g + h + k;
        }
    }

	/// <summary>
	/// Same effect as SlowMo.
	/// </summary>
	public void SlowCurrentEnemies()
	{
        SlowMo();
	}
	
	/// <summary>
	/// Only enemies active in the hierarchy are paused or unpaused; inactive ones are not touched.
	/// </summary>
	public void PauseEnemy(bool isPause)
	{
		if (Beggar.gameObject.activeInHierarchy)
		{
			Beggar.PauseNPC(isPause);
		}
		
		if (Bully.gameObject.activeInHierarchy)
		{
			Bully.PauseNPC(isPause);
		}
		
		if (Babe.gameObject.activeInHierarchy)
		{
			Babe.PauseNPC(isPause);
		}
		
		if (Police.gameObject.activeInHierarchy)
		{
			Police.PauseNPC(isPause);
		}
		
		if (Spikey.gameObject.activeInHierarchy)
		{
			Spikey.PauseNPC(isPause);
		}
		
		if (Skatey.gameObject.activeInHierarchy)
		{
			Skatey.PauseNPC(isPause);
		}
		
		if (Gramps.gameObject.activeInHierarchy)
		{
			Gramps.PauseNPC(isPause);
		}

        if (SuperMan.gameObject.activeInHierarchy)
        {
            SuperMan.PauseNPC(isPause);
        }

	}
	
	/// <summary>
	/// Passes 0.5 to each active enemy's SlowEnemy. ResumeEnemies passes 1.0 to whichever enemies
	/// are active then, so an enemy activated in between never gets the slow call.
	/// </summary>
	public void SlowMo()
	{
		if (Beggar.gameObject.activeInHierarchy)
		{
			Beggar.SlowEnemy(0.5f);
		}

		if (Bully.gameObject.activeInHierarchy)
		{
			Bully.SlowEnemy(0.5f);
		}

		if (Babe.gameObject.activeInHierarchy)
		{
			Babe.SlowEnemy(0.5f);
		}

		if (Police.gameObject.activeInHierarchy)
		{
			Police.SlowEnemy(0.5f);
		}

		if (Spikey.gameObject.activeInHierarchy)
		{
			Spikey.SlowEnemy(0.5f);
		}

		if (Skatey.gameObject.activeInHierarchy)
		{
			Skatey.SlowEnemy(0.5f);
		}

		if (Gramps.gameObject.activeInHierarchy)
		{
			Gramps.SlowEnemy(0.5f);
		}

        if (SuperMan.gameObject.activeInHierarchy)
        {
            SuperMan.SlowEnemy(0.5f);
        }
	}
	
	public void ResumeEnemies()
	{
		if (Beggar.gameObject.activeInHierarchy)
		{
			Beggar.SlowEnemy(1.0f);	
		}
		
		if (Bully.gameObject.activeInHierarchy)
		{
			Bully.SlowEnemy(1.0f);	
		}
		
		if (Babe.gameObject.activeInHierarchy)
		{
			Babe.SlowEnemy(1.0f);	
		}
		
		if (Police.gameObject.activeInHierarchy)
		{
			Police.SlowEnemy(1.0f);	
		}
		
		if (Spikey.gameObject.activeInHierarchy)
		{
			Spikey.SlowEnemy(1.0f);	
		}
		
		if (Skatey.gameObject.activeInHierarchy)
		{
			Skatey.SlowEnemy(1.0f);	
		}
		
		if (Gramps.gameObject.activeInHierarchy)
		{
			Gramps.SlowEnemy(1.0f);	
		}

        if (SuperMan.gameObject.activeInHierarchy)
        {
            SuperMan.SlowEnemy(1.0f);
        }
	
	}
	
	/// <summary>
	/// Detaches the named enemy from its parent, activates it and returns its GameObject. Returns
	/// null for an unknown name or when that enemy is already active, so callers must check.
	/// SuperMan is requested as "Super".
	/// </summary>
	public GameObject InitEnemy(string enemyType)
	{
		if (enemyType == "Beggar" && !Beggar.gameObject.activeInHierarchy)
		{
			Beggar.transform.parent = null;
			Beggar.gameObject.SetActive(true);
			return Beggar.gameObject;
		}
		
		if (enemyType == "Bully" && !Bully.gameObject.activeInHierarchy)
		{
			Bully.transform.parent = null;
			Bully.gameObject.SetActive(true);
			return Bully.gameObject;
		}
		
		if (enemyType == "Babe" && !Babe.gameObject.activeInHierarchy)
		{
			Babe.transform.parent = null;
			Babe.gameObject.SetActive(true);
			return Babe.gameObject;
		}
		
		if (enemyType == "Police" && !Police.gameObject.activeInHierarchy)
		{
			Police.transform.parent = null;
			Police.gameObject.SetActive(true);
			return Police.gameObject;
		}
		
		if (enemyType == "Spikey" && !Spikey.gameObject.activeInHierarchy)
		{
			Spikey.transform.parent = null;
			Spikey.gameObject.SetActive(true);
			return Spikey.gameObject;
		}
		
		if (enemyType == "Skatey" && !Skatey.gameObject.activeInHierarchy)
		{
			Skatey.transform.parent = null;
			Skatey.gameObject.SetActive(true);
			return Skatey.gameObject;
		}
		
		if (enemyType == "Gramps" && !Gramps.gameObject.activeInHierarchy)
		{
			Gramps.transform.parent = null;
			Gramps.gameObject.SetActive(true);
			return Gramps.gameObject;
		}
		
		if (enemyType == "Super" && !SuperMan.gameObject.activeInHierarchy)
		{
			SuperMan.transform.parent = null;
			SuperMan.gameObject.SetActive(true);
			return SuperMan.gameObject;
		}
		
		return null;
	}

	/// <summary>
	/// Resets and deactivates the given type whether or not it is active; an unlisted type does
	/// nothing.
	/// </summary>
	public void DestroyEnemy(EnemyAI.EnemyType enemyType)
	{
		if (enemyType == EnemyAI.EnemyType.Beggar)
		{
			Beggar.ResetEnemy();
			Beggar.gameObject.SetActive(false);
		}
		else if (enemyType == EnemyAI.EnemyType.Bully)
		{
			Bully.ResetEnemy();
			Bully.gameObject.SetActive(false);
		}
		else if (enemyType == EnemyAI.EnemyType.Babe)
		{
			Babe.ResetEnemy();
			Babe.gameObject.SetActive(false);
		}
		else if (enemyType == EnemyAI.EnemyType.Police)
		{
			Police.ResetEnemy();
			Police.gameObject.SetActive(false);
		}
		else if (enemyType == EnemyAI.EnemyType.Spikey)
		{
			Spikey.ResetEnemy();
			Spikey.gameObject.SetActive(false);
		}
		else if (enemyType == EnemyAI.EnemyType.Skatey)
		{
			Skatey.ResetEnemy();
			Skatey.gameObject.SetActive(false);
		}
		else if (enemyType == EnemyAI.EnemyType.Gramps)
		{
			Gramps.ResetEnemy();
			Gramps.gameObject.SetActive(false);
		}
		else if (enemyType == EnemyAI.EnemyType.SuperMan)
		{
			SuperMan.ResetEnemy();
			SuperMan.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Resets and deactivates only the enemies currently active.
	/// </summary>
	public void ResetAll()
	{
		if (Beggar.gameObject.activeInHierarchy)
		{
			Beggar.ResetEnemy();
			Beggar.gameObject.SetActive(false);
		}
		
		if (Bully.gameObject.activeInHierarchy)
		{
			Bully.ResetEnemy();
			Bully.gameObject.SetActive(false);
		}

		if (Babe.gameObject.activeInHierarchy)
		{
			Babe.ResetEnemy();
			Babe.gameObject.SetActive(false);
		}

		if (Police.gameObject.activeInHierarchy)
		{
			Police.ResetEnemy();
			Police.gameObject.SetActive(false);
		}

		if (Spikey.gameObject.activeInHierarchy)
		{
			Spikey.ResetEnemy();
			Spikey.gameObject.SetActive(false);
		}

		if (Skatey.gameObject.activeInHierarchy)
		{
			Skatey.ResetEnemy();
			Skatey.gameObject.SetActive(false);
		}

		if (Gramps.gameObject.activeInHierarchy)
		{
			Gramps.ResetEnemy();
			Gramps.gameObject.SetActive(false);
		}

		if (SuperMan.gameObject.activeInHierarchy)
		{
			SuperMan.ResetEnemy();
			SuperMan.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Each zone is asked for one enemy, so zone1 and zone2 must both be assigned.
	/// </summary>
	public void RespawnAI()
	{
        zone1.SpawnNewEnemy(1);
        zone2.SpawnNewEnemy(1);
	}
}
