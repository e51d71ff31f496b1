/*
 * Owns one pooled instance of each recurring particle effect and a static pManager handle for
 * other scripts. Awake instantiates every prefab from Resources once and deactivates it. A show
 * call activates the effect, usually parents it to the player, places it 30 units above pos and
 * loads its counter with the ParticleSystem duration. Update counts each active counter down and,
 * at zero, calls the same method with isReset true, which moves the effect to (0, -1000, 0),
 * deactivates it and unparents it. Coin pickup effects differ: they instantiate a fresh prefab
 * copy on every call and are never reset here.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so other scripts can reach the manager from their Start; cleared in OnDestroy.
    /// </summary>
    public static ParticleManager pManager;

    GameObject hitEffect;
    GameObject zapEffect;
    GameObject nearMissEffect;
    GameObject bulkEffect;
    GameObject ethrealEffect;
    GameObject ethrealEffectText;
    GameObject accidentParticleEffect;
    GameObject beggarStealEffect;
    GameObject timeSlowEffect;
    GameObject policeEffect;
    GameObject medKitEffect;
    GameObject sprayEffect;
	GameObject policeAttackEffect;

    Player playerRef;
    Vector3 defaultPos;

    /// <summary>
    /// Counters hold the seconds left for each shown effect; -1 means the effect is idle, so
    /// Update's &gt;= 0 check skips it.
    /// </summary>
    float particleCounter = -1;
    float zapCounter = -1;
    float sprayCounter = -1;
    float timeSlowCounter = -1;
    float beggarStealCounter = -1;
    float nearMissCounter = -1;
    float powerUpCounter = -1;
    float policeCounter = -1;
    float accidentCounter = -1;
	float medkitCounter = -1;
	float policeAttackCounter = -1;

    void Awake()
    {
        pManager = this;
        // Reset effects are moved here, 1000 units below the origin, as well as deactivated.
        defaultPos = new Vector3(0, -1000, 0);
        

        // Resources.Load returns null for a missing prefab, so each path must match an asset under
        // a Resources folder or Instantiate fails here in Awake.
        hitEffect = Instantiate(Resources.Load("AttackParticleEffect")) as GameObject;
        nearMissEffect = Instantiate(Resources.Load("Nearmisseffecttextparticle")) as GameObject;
        bulkEffect = Instantiate(Resources.Load("HulkPickupparticleeffect")) as GameObject;
        ethrealEffect = Instantiate(Resources.Load("EtherealPickupparticle")) as GameObject;
        accidentParticleEffect = Instantiate(Resources.Load("AccidentParticleEffect")) as GameObject;
        beggarStealEffect = Instantiate(Resources.Load("beggarstealingparticle")) as GameObject;
        timeSlowEffect = Instantiate(Resources.Load("TimeSlowPickUp")) as GameObject;
        policeEffect = Instantiate(Resources.Load("PolicePickupparticleeffect 1")) as GameObject;
        medKitEffect = Instantiate(Resources.Load("Healpickupparticleffect")) as GameObject;
        zapEffect = Instantiate(Resources.Load("shock particle")) as GameObject;
        sprayEffect = Instantiate(Resources.Load("pepper spray particle")) as GameObject;
		policeAttackEffect = Instantiate(Resources.Load("policeAttackParticleEffect")) as GameObject;

		// Every pooled effect starts hidden and appears only when its show method is called.
		policeAttackEffect.SetActive(false);
        hitEffect.SetActive(false);
        nearMissEffect.SetActive(false);
        bulkEffect.SetActive(false);
        ethrealEffect.SetActive(false);
        accidentParticleEffect.SetActive(false);
        beggarStealEffect.SetActive(false);
        timeSlowEffect.SetActive(false);
        policeEffect.SetActive(false);
        medKitEffect.SetActive(false);
        zapEffect.SetActive(false);
        sprayEffect.SetActive(false);
    }


    void OnDestroy()
    {
        Destroy(pManager);
        pManager = null;
    }

	// Use this for initialization
	void Start () {
        // Runs after all Awake calls, so the Player singleton is expected to be assigned by now.
        playerRef = Player._playerManager;
	}
	
	// Update is called once per frame
	void Update () {

        // Each block below follows the same pattern: subtract frame time, and when the counter
        // crosses zero set it to -1 and run the reset path. For example, a shown effect whose
        // system lasts 2 seconds is hidden on the first frame where 2 seconds of deltaTime have
        // accumulated.
        if (accidentCounter >= 0)
        {
            accidentCounter -= Time.deltaTime;
            if (accidentCounter <= 0)
            {
                accidentCounter = -1;
                AccidentEffect(defaultPos, true, false);
            }
        }

        
        if (beggarStealCounter >= 0)
        {
            beggarStealCounter -= Time.deltaTime;
            if (beggarStealCounter <= 0)
            {
                beggarStealCounter = -1;
                BeggarStealEffect(defaultPos, true);
            }
        }

		if (policeAttackCounter >= 0)
		{
			policeAttackCounter -= Time.deltaTime;
			if (policeAttackCounter <= 0)
			{
				policeAttackCounter = -1;
				PoliceHitEffect(defaultPos, true);
			}
		}

        if (particleCounter >= 0)
        {
            particleCounter -= Time.deltaTime;
            if (particleCounter <= 0)
            {
                particleCounter = -1;
                PowBow(defaultPos, true);
            }
        }

        if (zapCounter >= 0)
        {
            zapCounter -= Time.deltaTime;
            if (zapCounter <= 0)
            {
                zapCounter = -1;
                Electrocute(defaultPos, true);
            }
        }

        if (sprayCounter >= 0)
        {
            sprayCounter -= Time.deltaTime;
            if (sprayCounter <= 0)
            {
                sprayCounter = -1;
                PepperSpray(defaultPos, true);
            }
        }


        if (nearMissCounter >= 0)
        {
            nearMissCounter -= Time.deltaTime;
            if (nearMissCounter <= 0)
            {
                nearMissCounter = -1;
                NearMiss(defaultPos, true);
            }
        }

        if (timeSlowCounter >= 0)
        {
            timeSlowCounter -= Time.deltaTime;
            if (timeSlowCounter <= 0)
            {
                timeSlowCounter = -1;
                TimeSlowEffect(defaultPos, true);
            }
        }


        // powerUpCounter is shared by the Hulk and Ethereal effects, so its expiry hides both
        // through ResetPowerUp.
        if (powerUpCounter >= 0)
        {
            powerUpCounter -= Time.deltaTime;
            if (powerUpCounter <= 0)
            {
                powerUpCounter = -1;
                ResetPowerUp();
            }
        }


        if (policeCounter >= 0)
        {
            policeCounter -= Time.deltaTime;
            if (policeCounter <= 0)
            {
                policeCounter = -1;
                PoliceEffect(defaultPos, true);
            }
        }


        if (medkitCounter >= 0)
        {
            medkitCounter -= Time.deltaTime;
            if (medkitCounter <= 0)
            {
                medkitCounter = -1;
                MedKitEffect(defaultPos, true);
            }
        }
	}

    /// <summary>
    /// Spawns a new, unpooled copy of the same prefab SackPickUp uses, 30 units above pos.
    /// </summary>
    public void PowerUpCoinEffect(Vector3 pos, bool isReset = false)
    {
        GameObject pcoinEffect = Instantiate(Resources.Load("CoinPickupParticleEffect4")) as GameObject;
        pcoinEffect.transform.position = pos + new Vector3(0, 30, 0);
    }

    /// <summary>
    /// Calling again while shown moves the single shared instance and restarts its counter from the
    /// full duration, so only one time-slow effect exists at once. Position is set last and in
    /// world space, so pos (5, 0, 2) places it at (5, 30, 2) even after parenting to the player,
    /// which it then follows.
    /// </summary>
    public void TimeSlowEffect(Vector3 pos, bool isReset = false)
    {
        if (isReset)
        {
            timeSlowEffect.transform.position = pos;
            timeSlowEffect.SetActive(false);
            timeSlowEffect.transform.parent = null;
        }
        else
        {
            timeSlowEffect.SetActive(true);
            timeSlowEffect.transform.parent = Player._playerManager.transform;
            timeSlowCounter = timeSlowEffect.GetComponent<ParticleSystem>().duration;
            timeSlowEffect.transform.position = pos + new Vector3(0, 30, 0);
        }
    }

	/// <summary>
	/// Same show/reset pattern as TimeSlowEffect, timed by policeAttackCounter.
	/// </summary>
	public void PoliceHitEffect(Vector3 pos, bool isReset = false)
	{
		if (isReset)
		{
			policeAttackEffect.transform.position = pos;
			policeAttackEffect.SetActive(false);
			policeAttackEffect.transform.parent = null;
		}
		else
		{
			policeAttackEffect.SetActive(true);
			policeAttackEffect.transform.parent = Player._playerManager.transform;
			policeAttackCounter = policeAttackEffect.GetComponent<ParticleSystem>().duration;
			policeAttackEffect.transform.position = pos + new Vector3(0, 30, 0);
		}
	}

    /// <summary>
    /// Same show/reset pattern, timed by medkitCounter.
    /// </summary>
    public void MedKitEffect(Vector3 pos, bool isReset = false)
    {
        if (isReset)
        {
            medKitEffect.transform.position = pos;
            medKitEffect.SetActive(false);
            medKitEffect.transform.parent = null;
        }
        else
        {
            medKitEffect.SetActive(true);
            medKitEffect.transform.parent = Player._playerManager.transform;
            medkitCounter = medKitEffect.GetComponent<ParticleSystem>().duration;
            medKitEffect.transform.position = pos + new Vector3(0, 30, 0);
        }
    }

    /// <summary>
    /// Same pattern, timed by policeCounter.
    /// </summary>
    public void PoliceEffect(Vector3 pos, bool isReset = false)
    {
        if (isReset)
        {
            policeEffect.transform.position = pos;
            policeEffect.SetActive(false);
            policeEffect.transform.parent = null;
        }
        else
        {
            policeEffect.SetActive(true);
            policeEffect.transform.parent = Player._playerManager.transform;
            policeCounter = policeEffect.GetComponent<ParticleSystem>().duration;
            policeEffect.transform.position = pos + new Vector3(0, 30, 0);
        }
    }

    /// <summary>
    /// Same pattern, timed by beggarStealCounter.
    /// </summary>
    public void BeggarStealEffect(Vector3 pos, bool isReset = false)
    {
        if (isReset)
        {
            beggarStealEffect.transform.position = pos;
            beggarStealEffect.SetActive(false);
            beggarStealEffect.transform.parent = null;
        }
        else
        {
            beggarStealEffect.SetActive(true);
            beggarStealEffect.transform.parent = Player._playerManager.transform;
            beggarStealCounter = beggarStealEffect.GetComponent<ParticleSystem>().duration;
            beggarStealEffect.transform.position = pos + new Vector3(0, 30, 0);
        }
    }

    /// <summary>
    /// With isBully true the effect is not parented to the player, so it stays at the world
    /// position where it was shown; it keeps any parent left from an earlier call, since only the
    /// reset path clears the parent.
    /// </summary>
    public void AccidentEffect(Vector3 pos, bool isReset = false, bool isBully = false)
    {
        if (isReset)
        {
            accidentParticleEffect.transform.position = pos;
            accidentParticleEffect.SetActive(false);
            accidentParticleEffect.transform.parent = null;
        }
        else
        {
            accidentParticleEffect.SetActive(true);
            if (!isBully)
            {
                accidentParticleEffect.transform.parent = Player._playerManager.transform;
            }
            accidentCounter = accidentParticleEffect.GetComponent<ParticleSystem>().duration;
            accidentParticleEffect.transform.position = pos + new Vector3(0, 30, 0);
        }
    }

    /// <summary>
    /// isArrest works like isBully in AccidentEffect: the hit effect is not parented to the player
    /// and stays where it was placed; particleCounter times it.
    /// </summary>
    public void PowBow(Vector3 pos, bool isReset = false, bool isArrest = false )
    {
        if (isReset)
        {
            hitEffect.transform.position = pos;
            hitEffect.SetActive(false);
            hitEffect.transform.parent = null;
        }
        else
        {
            hitEffect.SetActive(true);
            if (!isArrest)
            {
                hitEffect.transform.parent = Player._playerManager.transform;
            }
            particleCounter = hitEffect.GetComponent<ParticleSystem>().duration;
            hitEffect.transform.position = pos + new Vector3(0, 30, 0);
        }
    }



    /// <summary>
    /// Pepper spray follows the same pattern, timed by sprayCounter.
    /// </summary>
    public void PepperSpray(Vector3 pos, bool isReset = false)
    {
        if (isReset)
        {
            sprayEffect.transform.position = pos;
            sprayEffect.SetActive(false);
            sprayEffect.transform.parent = null;
        }
        else
        {
            sprayEffect.SetActive(true);
            sprayEffect.transform.parent = Player._playerManager.transform;
            sprayCounter = sprayEffect.GetComponent<ParticleSystem>().duration;
            sprayEffect.transform.position = pos + new Vector3(0, 30, 0);
        }
    }


    /// <summary>
    /// Shock effect, same pattern, timed by zapCounter.
    /// </summary>
    public void Electrocute(Vector3 pos, bool isReset = false)
    {
        if (isReset)
        {
            zapEffect.transform.position = pos;
            zapEffect.SetActive(false);
            zapEffect.transform.parent = null;
        }
        else
        {
            zapEffect.SetActive(true);
            zapEffect.transform.parent = Player._playerManager.transform;
            zapCounter = zapEffect.GetComponent<ParticleSystem>().duration;
            zapEffect.transform.position = pos + new Vector3(0, 30, 0);
        }
    }


    /// <summary>
    /// Shows no particles: it records one closeCall session step when a profile exists and passes
    /// 50 to CashCounter with its second flag set.
    /// </summary>
    public void NearMiss(Vector3 pos, bool isReset = false)
    {
        if (PlayerProfile.profileInstance != null)
        {
            PlayerProfile.profileInstance.SetSessionProgress("closeCall", Application.loadedLevelName, 1);
        }
        DropManager.dropInstance.CashCounter(50, true);
    }

    /// <summary>
    /// Shows the Hulk pickup effect for its duration; it shares powerUpCounter with EtherealPickUp,
    /// so a later pickup of either restarts the timer for both, and both hide together.
    /// </summary>
    public void HulkPickUp(Vector3 pos)
    {
        bulkEffect.SetActive(true);
        powerUpCounter = bulkEffect.GetComponent<ParticleSystem>().duration;
        bulkEffect.transform.position = pos + new Vector3(0, 30, 0);
        bulkEffect.transform.parent = Player._playerManager.transform;
    }

    /// <summary>
    /// Ethereal counterpart of HulkPickUp, using the same shared timer.
    /// </summary>
    public void EtherealPickUp(Vector3 pos)
    {
        ethrealEffect.SetActive(true);
        powerUpCounter = ethrealEffect.GetComponent<ParticleSystem>().duration;
        ethrealEffect.transform.position = pos + new Vector3(0, 30, 0);
        ethrealEffect.transform.parent = Player._playerManager.transform;
    }
    /// <summary>
    /// Each coin pickup method spawns a new prefab copy 30 units above pos; this class keeps no
    /// reference to it and never hides or destroys it.
    /// </summary>
    public void SilverCoinPickUp(Vector3 pos)
    {
        GameObject scoinEffect = Instantiate(Resources.Load("CoinPickupParticleEffect")) as GameObject;
        scoinEffect.transform.position = pos + new Vector3(0, 30, 0);
    }
    public void CashPickUp(Vector3 pos)
    {
        GameObject pcoinEffect = Instantiate(Resources.Load("CoinPickupParticleEffect3")) as GameObject;
        pcoinEffect.transform.position = pos + new Vector3(0, 30, 0);
    }

    public void SackPickUp(Vector3 pos)
    {
        GameObject pcoinEffect = Instantiate(Resources.Load("CoinPickupParticleEffect4")) as GameObject;
        pcoinEffect.transform.position = pos + new Vector3(0, 30, 0);
    }

    /// <summary>
    /// Gold coin variant, using CoinPickupParticleEffect2.
    /// </summary>
    public void GoldCoinPickUp(Vector3 pos, bool isReset = false)
    {
        GameObject gcoinEffect = Instantiate(Resources.Load("CoinPickupParticleEffect2")) as GameObject;
        gcoinEffect.transform.position = pos + new Vector3(0, 30, 0);
    }

    /// <summary>
    /// Reset path for both powerUpCounter effects: move to defaultPos, hide and unparent, so
    /// neither is left following the player.
    /// </summary>
    public void ResetPowerUp()
    {
        bulkEffect.transform.position = defaultPos;
        ethrealEffect.transform.position = defaultPos;
        ethrealEffect.SetActive(false);
        bulkEffect.SetActive(false);
        ethrealEffect.transform.parent = null;
        bulkEffect.transform.parent = null;
    }
}
