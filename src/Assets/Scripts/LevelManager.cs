/*
 * Raises difficulty over a run from comma-separated tables. Awake spawns the player model for the
 * equipped outfit, sets the enemy and power-up percentages from the unlocked levels, seeds Unity's
 * random generator and publishes the singleton. Start loads level 0 and builds enemy, power-up and
 * coin thresholds. Update then raises the level every carDifficultyScale seconds and rebuilds the
 * enemy and coin thresholds on their own timers, all frozen while the game is paused. Each row
 * becomes running sums, so a random roll can be compared against them to pick a kind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static LevelManager levelManager;

    /// <summary>
    /// Rows of "min,max" car speeds; LoadLevelStats clamps the level to 9, so ten rows are needed.
    /// </summary>
    public List <string> carMinMaxList;

    public List <string> carTypeProbabilityList;

    /// <summary>
    /// Enemy rows hold nine weights indexed by the current level. Coin rows hold fifteen weights
    /// and are indexed up to 4. The power-up string is a single row of five.
    /// </summary>
    public List<string> enemyTypeProbabilityList;
    public List<string> coinProbabilityList;
    public string powerUpProbabilityList;

    private int currentMaxSpeed;
    private int currentMinSpeed;

    /// <summary>
    /// Stays -1 until LoadLevelStats runs; tables indexed by it throw while it is -1.
    /// </summary>
    private int currentLevel = -1;

    /// <summary>
    /// Seconds between level, enemy-table and coin-table updates in Update.
    /// </summary>
    public int carDifficultyScale;
    public int enemiesDifficultyScale;
    public int coinsScale;

    public int noSpawnProbability;
    
    public int beggarProbability;
    public int bullyProbability;
    public int babeProbability;
    public int policeProbability;
    public int spikeyProbability;
    public int skateyProbability;
    public int grampsProbability;
    public int supermanProbability;

    /// <summary>
    /// Cumulative power-up thresholds from PowerUpProbability.
    /// </summary>
    public int percentageOfEnergyDrink;
    public int percentageOfMaxPayne;
    public int percentageOfEtheral;
    public int percentageOfCop;
    public int percentageOfBulk;

    /// <summary>
    /// Cumulative coin thresholds from CoinProbability, one per coin pattern.
    /// </summary>
    public float percentageOfGold4square;
    public float percentageOfGoldCoin;
    public float percentageOfCoinBag;
    public float percentageOfGoldCoin3;
    public float percentageOfGoldCoin4;
    public float percentageOfMix4Square;
    public float percentageOfMixCoin4;
    public float percentageOfMixZigzag;
    public float percentageOfSilverCoin;
    public float percentageOfSilverCoin3;
    public float percentageOfSilverCoin4;
    public float percentageOfSilverFoursquare;
    public float percentageOfSilverZigZag;
    public float percentageOfWallet;
    public float percentageOfGoldCoinZingzag;


    float carDifficultyScaleTimer;
    float enemiesDifficultyScaleTimer;
    float coinScaleTimer;

    /// <summary>
    /// Set in Awake to 100, 200 or 300 by how many of the two extra levels are unlocked.
    /// </summary>
    public int enemyPercentage;
    public int powerUpPercentage;

    /// <summary>
    /// Outside the main menu, instantiates one player prefab. The first outfit name found in
    /// currentEquip wins, so the order of checks matters, and anything unmatched gets Champ. The
    /// zombie and spartan models also hide the hair.
    /// </summary>
    void Awake()
	{
		if (Application.loadedLevelName != "MainMenu")
		{
			if (PlayerProfile.profileInstance.currentEquip.Contains("Tuxedo"))
			{
				GameObject player = Instantiate(Resources.Load("Tuxedo")) as GameObject;

			}
			else if (PlayerProfile.profileInstance.currentEquip.Contains("sachin"))
			{
				GameObject player = Instantiate(Resources.Load("Batsman")) as GameObject;
			}
			else if (PlayerProfile.profileInstance.currentEquip.Contains("terminator"))
			{
				GameObject player = Instantiate(Resources.Load("Terminator")) as GameObject;
			}
			else if (PlayerProfile.profileInstance.currentEquip.Contains("tonyStark"))
			{
				GameObject player = Instantiate(Resources.Load("Marine")) as GameObject;
			}
			else if (PlayerProfile.profileInstance.currentEquip.Contains("mario"))
			{
				GameObject player = Instantiate(Resources.Load("Mario")) as GameObject;
			}
			else if (PlayerProfile.profileInstance.currentEquip.Contains("zombie"))
			{
				GameObject player = Instantiate(Resources.Load("Jombie")) as GameObject;
				PlayerItems.itemManager.DisableHair();
			}
			else if (PlayerProfile.profileInstance.currentEquip.Contains("spartan"))
			{
				GameObject player = Instantiate(Resources.Load("Sparta")) as GameObject;
				PlayerItems.itemManager.DisableHair();
			}
			else
			{
				GameObject player = Instantiate(Resources.Load("Champ")) as GameObject;
			}
		}

        enemyPercentage = 100;
        powerUpPercentage = 100;

        // Exactly one of the two levels unlocked gives 200; both unlocked gives 300 in the next
        // check; neither keeps 100.
        if (PlayerPrefs.GetInt("LevelCityStreet2") == 1 && PlayerPrefs.GetInt("Highway") != 1 || (PlayerPrefs.GetInt("LevelCityStreet2") != 1 && PlayerPrefs.GetInt("Highway") == 1))
        {
            enemyPercentage = 200;
            powerUpPercentage = 200;
        }
        if (PlayerPrefs.GetInt("LevelCityStreet2") == 1 && PlayerPrefs.GetInt("Highway") == 1)
        {
            enemyPercentage = 300;
            powerUpPercentage = 300;
        }

        // Seeds Unity's generator with the system tick count so rolls differ between runs. The
        // singleton is published only after this, so a script reading it earlier in its own Awake
        // sees null.
        int tick = Environment.TickCount;
        UnityEngine.Random.seed = tick;
        levelManager = this;
    }

	void Start()
    {
        Init();
    }

    public int getCurrentMinSpeed()
    {
        return currentMinSpeed;
    }

    public int getCurrentMaxSpeed()
    {
        return currentMaxSpeed;
    }

    public int GetLevelNumber()
    {
        return currentLevel;
    }

    /// <summary>
    /// LoadLevelStats(0) must run first so currentLevel is 0 before EnemyProbability indexes the
    /// enemy table.
    /// </summary>
    public void Init()
    {
        LoadLevelStats(0);
        EnemyProbability();
		PowerUpProbability();
        CoinProbability();
    }

    /// <summary>
    /// Timers advance only while unpaused. Each carDifficultyScale seconds the level rises by one,
    /// but LoadLevelStats caps it at 9, so it stays there. The enemy and coin tables are re-read on
    /// their own intervals.
    /// </summary>
    void Update()
    {
        if (GameManager.isGamePaused)
            return;

        enemiesDifficultyScaleTimer += Time.deltaTime;

        carDifficultyScaleTimer += Time.deltaTime;
        coinScaleTimer += Time.deltaTime;

        if (carDifficultyScaleTimer > carDifficultyScale)
        {
            currentLevel++;
            LoadLevelStats(currentLevel);
            carDifficultyScaleTimer = 0;
        }

        if (enemiesDifficultyScaleTimer > enemiesDifficultyScale)
        {
            EnemyProbability();
            enemiesDifficultyScaleTimer = 0;
        }

        if (coinScaleTimer > coinsScale)
        {
            CoinProbability();
            coinScaleTimer = 0;
        }

    }

	/// <summary>
	/// Parses five weights into running sums for energy drink, MaxPayne, Etheral, Cop and Bulk.
	/// Example: "20,20,20,20,20" gives 20, 40, 60, 80 and 100. The third and fourth are set only
	/// when LevelCityStreet2 is unlocked, and the fifth only when Highway is. A zero weight or a
	/// locked level leaves the field as it was.
	/// </summary>
	public void PowerUpProbability()
	{		
		string [] tempArray = powerUpProbabilityList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

		int a = int.Parse(tempArray[0]);
		int b = int.Parse(tempArray[1]);
		int c = int.Parse(tempArray[2]);
		int d = int.Parse(tempArray[3]);
		int e = int.Parse(tempArray[4]);
		
		if(a != 0)
		{
			percentageOfEnergyDrink = a;
		}
		
		if(b != 0)
		{
			percentageOfMaxPayne = a + b;
		}

        if (PlayerPrefs.GetInt("LevelCityStreet2") == 1)
        {
            if (c != 0)
            {
                percentageOfEtheral = a + b + c;
            }

            if (d != 0)
            {
                percentageOfCop = a + b + c + d;
            }
        }

        if (PlayerPrefs.GetInt("Highway") == 1 && e != 0)
        {
            percentageOfBulk = a + b + c + d + e;
        }
	}

    /// <summary>
    /// Reads the current level's row of nine integers in this order: no spawn, gramps, babe,
    /// beggar, spikey, skatey, bully, police, superman. Spikey and skatey need LevelCityStreet2,
    /// and the last three need Highway. Each sum still includes the earlier weights, even those of
    /// locked kinds.
    /// </summary>
    public void EnemyProbability()
    {
        // An empty table leaves all thresholds unchanged.
        if (enemyTypeProbabilityList.Count <= 0)
            return;

        string line = enemyTypeProbabilityList[currentLevel];
        string[] tempArray = line.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

        int a = int.Parse(tempArray[0]);
        int b = int.Parse(tempArray[1]);
        int c = int.Parse(tempArray[2]);
        int d = int.Parse(tempArray[3]);
        int e = int.Parse(tempArray[4]);
        int f = int.Parse(tempArray[5]);
        int g = int.Parse(tempArray[6]);
        int h = int.Parse(tempArray[7]);
        int k = int.Parse(tempArray[8]);

        if (a != 0)
        {
            noSpawnProbability = a;
        }

        if (b != 0)
        {
            grampsProbability = a + b;
        }

        if (c != 0)
        {
            babeProbability = a + b + c;
        }

        if (d != 0)
        {
            beggarProbability = a + b + c + d;
        }

        if (PlayerPrefs.GetInt("LevelCityStreet2") == 1)
        {
            if (e != 0)
            {
                spikeyProbability = a + b + c + d + e;
            }

            if (f != 0)
            {
                skateyProbability = a + b + c + d + e + f;
            }
        }

        if (PlayerPrefs.GetInt("Highway") == 1)
        {
            if (g != 0)
            {
                bullyProbability = a + b + c + d + e + f + g;
            }

            if (h != 0)
            {
                policeProbability = a + b + c + d + e + f + g + h;
            }

            if (k != 0)
            {
                supermanProbability = a + b + c + d + e + f + g + h + k;
            }
        }
    }

    /// <summary>
    /// Uses the same running-sum scheme over fifteen weights, one per coin field in declaration
    /// order. The level is capped at 4, so later levels reuse row 4. Example: a row starting
    /// "10,5,0,20" gives gold four-square 10 and gold coin 15, leaves coin bag unchanged, and sets
    /// gold coin 3 to 35.
    /// </summary>
    public void CoinProbability()
    {
        if (coinProbabilityList.Count <= 0)
            return;

        int coinLevel = currentLevel;
        if (coinLevel > 4)
            coinLevel = 4;

        string line = coinProbabilityList[coinLevel];
        string[] tempArray = line.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

        int a = int.Parse(tempArray[0]);
        int b = int.Parse(tempArray[1]);
        int c = int.Parse(tempArray[2]);
        int d = int.Parse(tempArray[3]);
        int e = int.Parse(tempArray[4]);
        int f = int.Parse(tempArray[5]);
        int g = int.Parse(tempArray[6]);
        int h = int.Parse(tempArray[7]);
        int k = int.Parse(tempArray[8]);
        int l = int.Parse(tempArray[9]);
        int m = int.Parse(tempArray[10]);
        int n = int.Parse(tempArray[11]);
        int o = int.Parse(tempArray[12]);
        int p = int.Parse(tempArray[13]);
        int q = int.Parse(tempArray[14]);


        if (a != 0)
        {
            percentageOfGold4square = a;
        }

        if (b != 0)
        {
            percentageOfGoldCoin = a + b;
        }

        if (c != 0)
        {
            percentageOfCoinBag = a + b + c;
        }

        if (d != 0)
        {
            percentageOfGoldCoin3 = a + b + c + d;
        }

        if (e != 0)
        {
            percentageOfGoldCoin4 = a + b + c + d + e;
        }

        if (f != 0)
        {
            percentageOfMix4Square = a + b + c + d + e + f;
        }

        if (g != 0)
        {
            percentageOfMixCoin4 = a + b + c + d + e + f + g;
        }

        if (h != 0)
        {
            percentageOfMixZigzag = a + b + c + d + e + f + g + h;
        }

        if (k != 0)
        {
            percentageOfSilverCoin = a + b + c + d + e + f + g + h + k;
        }

        if (l != 0)
        {
            percentageOfSilverCoin3 = a + b + c + d + e + f + g + h + k + l;
        }

        if (m != 0)
        {
            percentageOfSilverCoin4 = a + b + c + d + e + f + g + h + k + l + m;
        }

        if (n != 0)
        {
            percentageOfSilverFoursquare = a + b + c + d + e + f + g + h + k + l + m + n;
        }

        if (o != 0)
        {
            percentageOfSilverZigZag = a + b + c + d + e + f + g + h + k + l + m + n + o;
        }

        if (p != 0)
        {
            percentageOfWallet = a + b + c + d + e + f + g + h + k + l + m + n + o + p;
        }

        if (q != 0)
        {
            percentageOfGoldCoinZingzag = a + b + c + d + e + f + g + h + k + l + m + n + o + p + q;
        }

    }    

    /// <summary>
    /// Clamps the level to 9 and reads min and max speed from that row, which needs at least two
    /// integers. It calls CarGarage.ReadyGarage only after both speeds are stored.
    /// </summary>
    public void LoadLevelStats(int curLvl)
    {
        currentLevel = curLvl;

        if (currentLevel >= 9)
            currentLevel = 9;

        string line = carMinMaxList[currentLevel];

        string[] tempArray = line.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

        currentMinSpeed = int.Parse(tempArray[0]);
        currentMaxSpeed = int.Parse(tempArray[1]);

        CarGarage.carGarage.ReadyGarage();
    }

    /// <summary>
    /// Returns the same value as getCurrentMaxSpeed.
    /// </summary>
    public int GetMaxSpeed()
    {
        return currentMaxSpeed;
    }

    public int GetMinSpeed()
    {
        return currentMinSpeed;
    }
}
