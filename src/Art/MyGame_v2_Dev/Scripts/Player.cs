/*
 * Controls the player character: its health and injury props, its power-up and power-down states,
 * its choice of animation, its floating emoticon and its trigger-based movement limits. Awake
 * registers the instance in the static _playerManager and records the start position. Other
 * objects then drive the player through the public methods: ShoukenHit and HitByThrowable for
 * damage, the Enable methods to start a power-up, and Restart after a game over. Update advances
 * three timers that use -1 to mean off: the emoticon hide timer, the power-up countdown that ends
 * in DisablePowerUps, and the stun countdown. playerAnim is switched to the Animation of whichever
 * model (player, hulk, cop or ethereal) is made active, so later animation calls follow the
 * current form.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake and cleared in OnDestroy; other code, and EnableDeath here, reach
    /// the live player through it.
    /// </summary>
    public static Player _playerManager = null;
    private void Awake()
    {
        _playerManager = this;

        // Starts on the base model's animations; the power-up methods later repoint playerAnim at
        // the hulk, cop or ethereal model.
        playerAnim = player.animation;

        pTransform = this.transform;

        // The start position is level-specific: the first level keeps the scene placement,
        // "LevelCityStreet2" forces z to 54, and any other level forces z to 58. The transform is
        // moved to match.
        if (Application.loadedLevelName == "LevelNeighbourhood2")
        {
            defaultPosition = new Vector3(pTransform.position.x, pTransform.position.y, pTransform.position.z);
        }
        else if(Application.loadedLevelName == "LevelCityStreet2")
        {
            defaultPosition = new Vector3(pTransform.position.x, pTransform.position.y, 54f);
            pTransform.position = defaultPosition;
        }
        else
        {
            defaultPosition = new Vector3(pTransform.position.x, pTransform.position.y, 58f);
            pTransform.position = defaultPosition;
        }
        
        // Derived after any z adjustment, so topPosition sits 400 units above the final start
        // point with the same x and z.
        topPosition = new Vector3(pTransform.position.x, pTransform.position.y + 400f , pTransform.position.z);

        pCollider = GetComponent<BoxCollider>();
        // Re-equips whatever the profile records as currently equipped, so the item carries over
        // between scene loads.
        PlayerItems.itemManager.EnableItem(PlayerProfile.profileInstance.currentEquip);

        // Hides the emoticon quad from the first frame. When emoticonGo is assigned, this also
        // sets emoticonStr to empty, which the chatter check in PlayIdle relies on.
        DisableEmoticon();

        // Leap plays 50% faster than authored.
        playerAnim["Leap"].speed = 1.5f;
    }

    /// <summary>
    /// Only sets a flag; the actual move back to defaultPosition happens on the next PlayIdle call.
    /// </summary>
    public void ResetPos()
    {
        resetPos = true;
    }

    void OnDestroy()
    {
        Destroy(_playerManager);
        _playerManager = null;
    }
	
    public Animation playerAnim;

    /// <summary>
    /// Set while the player is inside a trigger named "forceRight" or "forceLeft" and cleared on
    /// exit.
    /// </summary>
    public bool forceRight;
    public bool forceLeft;

    /// <summary>
    /// Each flag is cleared on entering the matching boundary trigger ("Top", "Bot", "Right",
    /// "Left") and set again on leaving it.
    /// </summary>
    public bool canMoveTop = true;
    public bool canMoveBot = true;
    public bool canMoveRight = true;
    public bool canMoveLeft = true;

    /// <summary>
    /// gg holds one of these; SetGG is the entry point that also stops the countdown sounds.
    /// </summary>
    public enum GameOverType { None, TimeUp, Busted, Dead };
    public enum PowerUp { SlowMo, Ghost, Cop, Hulk, Haste, None };
    public enum PowerDown { Slip, Stun, Punched, None };
    public enum ItemsInvent { None, Biker, Gladiator, AntiSpray, AntiBully, Shockproof, Suction };

    private int playerHP = 4; // 4 - Full Health, 3 - Big Hurtling in Bandage, 2 - Crouching Ouchies, 1 = Wheelchair

    /// <summary>
    /// Set by Busted, TimesUp and EnableDeath, and cleared only by Restart. While true,
    /// DisablePlayerMove reports movement as blocked.
    /// </summary>
    private bool playerDead;

    /// <summary>
    /// Set by Enable8Ball. In EnableDeath, a fatal hit with this flag on shows the 8-ball effect
    /// instead of freezing the game.
    /// </summary>
    public bool magic8Ball;
    public bool defib;

    public PowerUp powerUp = PowerUp.None;

    public PowerDown powerDown = PowerDown.None;
    /// <summary>
    /// Seconds since the current power-up started; -1 means no countdown is running. Update
    /// compares it to powerUpTimer.
    /// </summary>
    private float powerUpCounter = -1f;

    public float shoukened = -1f;
    /// <summary>
    /// Seconds since a Stun hit, or -1 when not stunned. Update clears the Stun power-down once it
    /// passes 1.5.
    /// </summary>
    private float stunCounter = -1f;

    private Transform pTransform;

    /// <summary>
    /// Start point captured in Awake; Restart and a pending ResetPos put the player back here.
    /// </summary>
    public Vector3 defaultPosition;
    public Vector3 topPosition;

    public bool isAlive()
    {
        return playerDead;
    }

    public UIScrollBar powerUpBar;

    public ItemsInvent item = ItemsInvent.None;
    public GameOverType gg = GameOverType.None;

    /// <summary>
    /// Power-up length in seconds: 15 by default, raised to 30 by an upgraded pickup, and put back
    /// to 15 in DisablePowerUps.
    /// </summary>
    private int powerUpTimer = 15;

    private BoxCollider pCollider;

    /// <summary>
    /// Static, so it is shared by every Player and readable without an instance. The Top, Bot and
    /// SafeZone triggers clear it on enter and set it on exit.
    /// </summary>
    public static bool bonusMode = false;
    public Vector3 landTile;

    public GameObject legBandage;
    public GameObject handBandage;
    public GameObject headBandage;
    public GameObject cruches;
    public GameObject batton;
    public GameObject wheelChair;

    /// <summary>
    /// Set on entering a CloseCall trigger and cleared when a leap is used or the trigger is left;
    /// PlayAnimation checks it so a walk can turn into a leap.
    /// </summary>
    private bool isCloseCall;
    /// <summary>
    /// Set inside a Multiples trigger while DropManager reports max combo; PlayAnimation then swaps
    /// walking for "Slide".
    /// </summary>
    private bool isSlide;
    public GameOverType GetGG()
    {
        return gg;
    }

    /// <summary>
    /// Stops the three looping countdown and counter sounds on every call, whatever the game-over
    /// type. Only TimeUp also marks the player dead here; the Busted branch does nothing.
    /// </summary>
    public void SetGG(GameOverType _gg)
    {
        gg = _gg;
        if (gg == GameOverType.Busted)
        {
        }
        else if (gg == GameOverType.TimeUp)
        {
            TimesUp();
        }
        SFXHandler.sfx.StopChannel("PowerLeft");
        SFXHandler.sfx.StopChannel("TimeLeft");
        SFXHandler.sfx.StopChannel("coincounter");
    }

    public ItemsInvent GetItem()
    {
        return item;
    }

    /// <summary>
    /// Passing None means the equipped item was lost to a hit. The first comma-separated entry of
    /// the profile's currentEquip is treated as the consumable to reset, item visuals are disabled,
    /// and any power-down is cleared.
    /// </summary>
    public void SetItem(ItemsInvent it)
    {
        item = it;
        if (it == ItemsInvent.None)
        {
            SFXHandler.sfx.Play("playerhit");
            string[] val = PlayerProfile.profileInstance.currentEquip.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            PlayerProfile.profileInstance.ResetComsumable(val[0]);
            UIManager.manager.CamScreenShake();
            PlayerItems.itemManager.DisableItems();
            ParticleManager.pManager.PoliceEffect(pTransform.position, false);
            powerDown = PowerDown.None;
        }
    }

    public int GetHP()
    {
        return playerHP;
    }

    public GameObject player;
    public GameObject hulk;
    public GameObject ethereal;
    public GameObject cop;
    
    /// <summary>
    /// Scales the four walk clips by GridMove speed in steps. For example, a speed of 170 fails the
    /// &gt;190 test and passes &gt;165, so every walk clip plays at 1.5. Each state is checked for
    /// null because a model may not have all four clips.
    /// </summary>
    public void BoostWalkAnimSpeed()
    {
        if (GridMove.gridManager.moveSpeed > 190f)
        {
            if(playerAnim["Walk1"] != null)
                playerAnim["Walk1"].speed = 2f;
            if (playerAnim["Walk2"] != null)
                playerAnim["Walk2"].speed = 2f;
            if (playerAnim["Walk3"] != null)
                playerAnim["Walk3"].speed = 2f;
            if (playerAnim["Walk4"] != null)
                playerAnim["Walk4"].speed = 2f;
        }
        else if (GridMove.gridManager.moveSpeed > 165)
        {
            if (playerAnim["Walk1"] != null)
                playerAnim["Walk1"].speed = 1.5f;
            if (playerAnim["Walk2"] != null)
                playerAnim["Walk2"].speed = 1.5f;
            if (playerAnim["Walk3"] != null)
                playerAnim["Walk3"].speed = 1.5f;
            if (playerAnim["Walk4"] != null)
                playerAnim["Walk4"].speed = 1.5f;
        }
        else if (GridMove.gridManager.moveSpeed > 140)
        {
            if (playerAnim["Walk1"] != null)
                playerAnim["Walk1"].speed = 1.25f;
            if (playerAnim["Walk2"] != null)
                playerAnim["Walk2"].speed = 1.25f;
            if (playerAnim["Walk3"] != null)
                playerAnim["Walk3"].speed = 1.25f;
            if (playerAnim["Walk4"] != null)
                playerAnim["Walk4"].speed = 1.25f;
        }
        else
        {
            if (playerAnim["Walk1"] != null)
                playerAnim["Walk1"].speed = 1f;
            if (playerAnim["Walk2"] != null)
                playerAnim["Walk2"].speed = 1f;
            if (playerAnim["Walk3"] != null)
                playerAnim["Walk3"].speed = 1f;
            if (playerAnim["Walk4"] != null)
                playerAnim["Walk4"].speed = 1f;
        }
    }
    public GameObject emoticonGo;
    /// <summary>
    /// Last name passed to InitEmoticon; empty means no emoticon is showing.
    /// </summary>
    string emoticonStr;
    /// <summary>
    /// Seconds the current emoticon has been visible, or -1 when none is timed. Update hides it
    /// after 1.5 seconds.
    /// </summary>
    float disableEmoticon = -1f;
    /// <summary>
    /// The emoticon material is a 4x4 atlas. A scale of 0.25 shows one cell, and the offset picks
    /// the column (x) and row (y) in steps of 0.25; "ouch" at (0.25, 0.25) is the second cell along
    /// both axes. An empty name hides the quad by setting the scale to zero. A name not listed
    /// below still starts the timer but keeps the previous offset.
    /// </summary>
    public void InitEmoticon(string emoticon)
    {
        if(emoticonGo == null)
            return;

        emoticonStr = emoticon;
        if(emoticon == string.Empty)
        {
            emoticonGo.renderer.material.mainTextureScale = new Vector2(0, 0);
            emoticonGo.renderer.material.mainTextureOffset = new Vector2(0, 0);
            return;
        }
        
        emoticonGo.renderer.material.mainTextureScale = new Vector2(0.25f, 0.25f);
        // Starts the 1.5-second auto-hide that Update runs.
        disableEmoticon = 0f;
        if (emoticon == "woops")
        {
            emoticonGo.renderer.material.mainTextureOffset = new Vector2(0, 0);
        }
        else if (emoticon == "miss")
        {
            emoticonGo.renderer.material.mainTextureOffset = new Vector2(0.25f, 0);
        }
        else if (emoticon == "boo")
        {
            emoticonGo.renderer.material.mainTextureOffset = new Vector2(0.5f, 0);
        }
        else if (emoticon == "time")
        {
            emoticonGo.renderer.material.mainTextureOffset = new Vector2(0.75f, 0);
        }
        else if (emoticon == "oww")
        {
            emoticonGo.renderer.material.mainTextureOffset = new Vector2(0, 0.25f);
        }
        else if(emoticon == "ouch")
        {
            emoticonGo.renderer.material.mainTextureOffset = new Vector2(0.25f, 0.25f);
        }
        else if (emoticon == "law")
        {
            emoticonGo.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.25f);
        }
        else if (emoticon == "back")
        {
            emoticonGo.renderer.material.mainTextureOffset = new Vector2(0.75f, 0.25f);
        }
        else if (emoticon == "tada")
        {
            emoticonGo.renderer.material.mainTextureOffset = new Vector2(0, 0.5f);
        }
        else if (emoticon == "slam")
        {
            emoticonGo.renderer.material.mainTextureOffset = new Vector2(0.25f, 0.5f);
        }
        else if (emoticon == "groar")
        {
            emoticonGo.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.5f);
        }
        else if (emoticon == "power")
        {
            emoticonGo.renderer.material.mainTextureOffset = new Vector2(0.75f, 0.5f);
        }
        else if (emoticon == "busy")
        {
            emoticonGo.renderer.material.mainTextureOffset = new Vector2(0f, 0.75f);
        }
        else if (emoticon == "clock")
        {
            emoticonGo.renderer.material.mainTextureOffset = new Vector2(0.25f, 0.75f);
        }
        else if (emoticon == "quick")
        {
            emoticonGo.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.75f);
        }
        else if (emoticon == "crush")
        {
            SFXHandler.sfx.Play("playerwhistle");
            emoticonGo.renderer.material.mainTextureOffset = new Vector2(0.75f, 0.75f);
        }
    }

    /// <summary>
    /// Each hit removes one point of health and picks an emoticon from the new value: 4 to 3 shows
    /// "oww", lower values show "ouch". When health reaches 0 the game is set to Dead and the death
    /// sequence runs before the props switch.
    /// </summary>
    public void DamagePlayer()
    {
        PlayerProfile.profileInstance.FailSurvive();

        playerHP--;
        if (playerHP > 2)
            InitEmoticon("oww");
        else
            InitEmoticon("ouch");
        // The zero direction is passed on to EnableDeath, which does not read it.
        if (playerHP <= 0)
        {
            Vector2 dir = new Vector2(0, 0);
            SetGG(GameOverType.Dead);
            EnableDeath(dir);
        }

        switch (playerHP)
        {
            case 3:
                break;
            // At 2 health the bandages and crutches appear. The head bandage also depends on a
            // profile item check.
            case 2:
                legBandage.SetActive(true);
                handBandage.SetActive(true);
                if (!PlayerProfile.profileInstance.IsWearingItem(string.Empty))
                    headBandage.SetActive(true);
                cruches.SetActive(true);
                break;
            // The wheelchair is only shown here; it starts rolling through EnableWheelChair when
            // PlayAnimation plays a walk at 1 health.
            case 1:
                wheelChair.SetActive(true);
                break;
            default:

                break;
        }
    }

    /// <summary>
    /// Fills the bar in reverse: at 12.75 of 15 seconds the size is 1 - 0.85 = 0.15. Below 0.15 the
    /// looping "PowerLeft" warning starts once, and the ending animation is requested on every
    /// call.
    /// </summary>
    public void SetTime(float currentTime, float maxTime)
    {
        powerUpBar.barSize = 1f - (currentTime / maxTime);
        if (powerUpBar.barSize < 0.15f)
        {
            if (!SFXHandler.sfx.IsPlaying("PowerLeft"))
                SFXHandler.sfx.Play("PowerLeft", 1f, true, true);
            UIManager.manager.PlayPowerUpEndingAnimation();
        }
    }

    /// <summary>
    /// Runs the wheel loop only while the wheelchair is shown and the loop is not already playing,
    /// so repeated walk calls do not restart it.
    /// </summary>
    public void EnableWheelChair()
    {
        if (wheelChair.activeInHierarchy)
        {
            if (!wheelChair.animation.IsPlaying("WheelAnim"))
            {
                wheelChair.animation.Play("WheelAnim");
            }
        }
    }

    /// <summary>
    /// The screen-shake clip depends on the loaded level. The type string selects the reaction:
    /// Hit, Shock, Spray and Shove each cost one health through DamagePlayer, while Arrest ends the
    /// run through Busted and costs no health.
    /// </summary>
    public void ShoukenHit(Vector3 dir, string type)
    {
        if (Application.loadedLevelName == "LevelCityStreet2")
            UIManager.manager.gameCam.Play("ScreenShake City");
        else if (Application.loadedLevelName == "Highway")
            UIManager.manager.gameCam.Play("ScreenShakeHighway");
        else
            UIManager.manager.gameCam.Play("ScreenShake");
        if (type == "Hit")
        {
            SFXHandler.sfx.Play("playerhit");
            PlayAnimation("FlailFall");
            ParticleManager.pManager.PowBow(pTransform.position, false);

            // The second argument differs by type: 0 here and for Arrest, -1 for Spray.
            GridMove.gridManager.ShorukenHit(dir, 0);
            DamagePlayer();
        }
        else if (type == "Shock")
        {
            SFXHandler.sfx.Play("electric");
            ParticleManager.pManager.Electrocute(pTransform.position, false);
            PlayAnimation("Shock");
            DamagePlayer();
        }
        else if (type == "Spray")
        {
            SFXHandler.sfx.Play("spray");
            ParticleManager.pManager.PepperSpray(pTransform.position, false);
            PlayAnimation("PepperSpray");
            GridMove.gridManager.ShorukenHit(dir, -1);
            DamagePlayer();
        }
        else if (type == "Shove")
        {
            ParticleManager.pManager.PowBow(pTransform.position, false);
            PlayAnimation("FlailFall");
            DamagePlayer();
        }
        else if(type == "Arrest")
        {
            Busted();
            SFXHandler.sfx.Play("playerhit");
            PlayAnimation("FlailFall");
            ParticleManager.pManager.PowBow(pTransform.position, false, true);
            GridMove.gridManager.ShorukenHit(dir, 0);
        }
    }

    /// <summary>
    /// Slip pushes the grid movement back by a fixed small vector. Stun starts stunCounter, and
    /// Update clears the power-down after 1.5 seconds; until then DisablePlayerMove returns true.
    /// </summary>
    public void HitByThrowable(string objType)
    {
        if (objType == "Slip")
        {
            powerDown = PowerDown.Slip;
            Vector2 dir = new Vector2(0f, -0.015f);
            GridMove.gridManager.PushBack(dir);
        }
        else if (objType == "Stun")
        {
            powerDown = PowerDown.Stun;
            stunCounter = 0f;
        }
    }
    public void Busted()
    {
        playerDead = true;
        SFXHandler.sfx.Play("busted");
    }

    public void TimesUp()
    {
        playerDead = true;
    }

    /// <summary>
    /// Movement is blocked while the game is paused, while any fall, fly or get-up clip plays,
    /// while Punched or Stun is active, and once playerDead is set.
    /// </summary>
    public bool DisablePlayerMove()
    {
        if (GameManager.isGamePaused || playerAnim.IsPlaying("FlailFall") || playerAnim.IsPlaying("FlyDown") || playerAnim.IsPlaying("FlyUp") ||
            playerAnim.IsPlaying("GetUp") || playerAnim.IsPlaying("Fall") ||
            playerAnim.IsPlaying("Fall2") || powerDown == PowerDown.Punched || playerDead ||  powerDown == PowerDown.Stun)
            return true;
        return false;
    }
    /// <summary>
    /// Handles the fatal case first. Without the 8-ball the game freezes and an RIP accident is
    /// raised; with it the 8-ball effect is enabled. After that, in every case, the player is
    /// marked dead, the accident effect plays, session progress is reset, and the power-up UI is
    /// closed.
    /// </summary>
    public void EnableDeath(Vector2 fallDirection)
    {
        UIManager.manager.StopCloseCall();
        if (playerHP <= 0)
        {
            if (!_playerManager.magic8Ball)
            {
                UIManager.manager.FreezeGame();
                AccidentManager.accidentManager.EnemyAccidentList(AccidentManager.AccidentType.RIP);
            }
            else if (_playerManager.magic8Ball)
            {
                UIManager.manager.powerupEffect.EnableMagic8Ball();
            }
        }
        
        playerDead = true;
        ParticleManager.pManager.AccidentEffect(pTransform.position, false);
        // The Die clip is skipped while a power-up is active.
        if (powerUp == PowerUp.None)
        {
            playerAnim.Play("Die");
        }
        PlayerProfile.profileInstance.ResetSessionProgress();
        UIManager.manager.DisablePowerUp(false);
        UIManager.manager.StateChange(UIManager.GameState.DontPause);
        isCloseCall = false;
    }

    /// <summary>
    /// Returns the game to a fresh run: the timer, background, enemies, speed and UI state are
    /// reset, and the player is put back at defaultPosition facing forward in idle. Health is
    /// refilled to 4 with all injury props hidden, and enemies are respawned last.
    /// </summary>
    public void Restart()
    {
        gg = GameOverType.None;
        TimerCountDown.timeKeeper.ResetTimer();
        //ResetUI
        UIManager.manager.ResumeBG();
        pTransform.position = defaultPosition;
        playerDead = false;
        EnemySpawnManager.enemyManager.ResetAll();
        GridMove.gridManager.DefaultSpeed();
        UIManager.manager.UnFreezeGame();

        pTransform.rotation = Quaternion.identity;

        UIManager.manager.StateChange(UIManager.GameState.Game);

        // playerDead was cleared above, and the position is already reset, so PlayIdle has no
        // pending ResetPos to apply.
        PlayIdle();
        UIManager.manager.PlayGameStart();

        GridMove.gridManager.ResetDead();
        playerHP = 4;
        legBandage.SetActive(false);
        handBandage.SetActive(false);
        headBandage.SetActive(false);
        cruches.SetActive(false);
        wheelChair.SetActive(false);

        EnemySpawnManager.enemyManager.RespawnAI();
    }

    //Power Ups
    public void EnableSlowMo()
    {
        SFXHandler.sfx.Play("specialpowerup");
        UIManager.manager.powerupEffect.EnableBulletTime();
        UIManager.manager.EnableTimeSlow(true);
        powerDown = PowerDown.None;
        if (PlayerProfile.profileInstance.IsPowerUpUpgraded("TimeSlow"))
        {
            powerUpTimer = 30;
        }
        // A second upgrade also turns on the timer's time-bender mode; DisablePowerUps turns it
        // off again.
        if (PlayerProfile.profileInstance.IsPowerUpUpgraded("slow+"))
        {
            TimerCountDown.timeKeeper.SetTimeBender(true);
        }

        EnemySpawnManager.enemyManager.SlowCurrentEnemies();
        ParticleManager.pManager.TimeSlowEffect(pTransform.position, false);

        powerUp = PowerUp.SlowMo;
        CarGarage.carGarage.SlowMo();
        CarGarage.carGarage.SlowCurrentCars();
    }

    /// <summary>
    /// Ghost swaps to the ethereal model and plays FlyUp. While powerUp is Ghost, PlayAnimation
    /// ignores requests and CanPlayIdle returns false.
    /// </summary>
    public void EnableGhostProtocol()
    {
        SFXHandler.sfx.Play("specialpowerup");
        powerDown = PowerDown.None;
        UIManager.manager.EnableSpookyEffect(true);
        UIManager.manager.powerupEffect.EnableGhost();
        if (PlayerProfile.profileInstance.IsPowerUpUpgraded("Ghost"))
        {
            powerUpTimer = 30;
        }
        // Suction started by this upgrade is destroyed in DisablePowerUps unless the held item is
        // Suction itself.
        if (PlayerProfile.profileInstance.IsPowerUpUpgraded("etheral+"))
        {
            PlayerItems.itemManager.InitSuction();
        }
        ParticleManager.pManager.EtherealPickUp(pTransform.position);
        playerAnim = ethereal.animation;
        ethereal.SetActive(true);
        hulk.SetActive(false);
        cop.SetActive(false);
        player.SetActive(false);
        playerAnim.CrossFade("FlyUp");
        
        powerUp = PowerUp.Ghost;
    }

    /// <summary>
    /// Resets the countdown to 0 so Update starts timing, and points powerUpBar at the UI bar for
    /// the current power-up. powerUp must be set before this call. With None, the previous bar
    /// reference is kept.
    /// </summary>
    public void StartPowerUpCounter()
    {
        powerUpCounter = 0f;
        UIManager.manager.EnablePowerUp();
        if (powerUp == Player.PowerUp.Cop)
        {
            powerUpBar = GameObject.Find("PowerUp Bar_Cop").GetComponent<UIScrollBar>();

        }
        else if (powerUp == Player.PowerUp.Ghost)
        {
            powerUpBar = GameObject.Find("PowerUp Bar_Spooky").GetComponent<UIScrollBar>();
        }
        else if (powerUp == Player.PowerUp.Haste)
        {
            powerUpBar = GameObject.Find("PowerUp Bar_Adrenaline").GetComponent<UIScrollBar>();
        }
        else if (powerUp == Player.PowerUp.Hulk)
        {
            powerUpBar = GameObject.Find("PowerUp Bar_Bulk").GetComponent<UIScrollBar>();
        }
        else if (powerUp == Player.PowerUp.SlowMo)
        {
            powerUpBar = GameObject.Find("PowerUp Bar_Time").GetComponent<UIScrollBar>();
        }
    }
    /// <summary>
    /// Swaps to the cop model and its animations. PlayIdle and PlayAnimation then use the CopIdle
    /// and CopRun clips.
    /// </summary>
    public void EnableCopMode()
    {
        SFXHandler.sfx.Play("specialpowerup");
        powerDown = PowerDown.None;
        UIManager.manager.powerupEffect.EnablePoliceTime();
        UIManager.manager.EnableCopEffect(true);
        if (PlayerProfile.profileInstance.IsPowerUpUpgraded("Cop"))
        {
            powerUpTimer = 30;
        }
        if (PlayerProfile.profileInstance.IsPowerUpUpgraded("police+"))
        {
            CarGarage.carGarage.SetCopModeActive(true);
        }

        ParticleManager.pManager.PoliceEffect(pTransform.position, false);
        hulk.SetActive(false);
        cop.SetActive(true);
        ethereal.SetActive(false);
        player.SetActive(false);

        playerAnim = cop.animation;
        powerUp = PowerUp.Cop;
    }

    /// <summary>
    /// Hulk also heals fully and clears all injury props before swapping to the hulk model. The
    /// transformation clip is queued behind whatever the hulk model is already playing.
    /// </summary>
    public void EnableHulkMode()
    {
        playerHP = 4;
        legBandage.SetActive(false);
        handBandage.SetActive(false);
        wheelChair.SetActive(false);
        headBandage.SetActive(false);
        cruches.SetActive(false);
        SFXHandler.sfx.Play("specialpowerup");
        powerDown = PowerDown.None;
        UIManager.manager.powerupEffect.EnableBulk();
        UIManager.manager.EnableHulkEffect(true);
        if (PlayerProfile.profileInstance.IsPowerUpUpgraded("Bulk"))
        {
            powerUpTimer = 30;
        }
        if (PlayerProfile.profileInstance.IsPowerUpUpgraded("hulk+"))
        {
            CarGarage.carGarage.SetBulkModeActive(true);
        }

        ParticleManager.pManager.HulkPickUp(pTransform.position);
        hulk.SetActive(true);
        cop.SetActive(false);
        ethereal.SetActive(false);
        player.SetActive(false);

        playerAnim = hulk.animation;
        QueAnimation("Transformation");
        SFXHandler.sfx.Play("hulkgrowl");

        powerUp = PowerUp.Hulk;
    }

    /// <summary>
    /// Unlike the other power-up methods, this one starts its own countdown. It heals to 4, speeds
    /// up grid movement through Haste, and clears the injury props. playerHP is already 4 when the
    /// emoticon is picked, so "power" is shown.
    /// </summary>
    public void EnableMedkit()
    {
        SFXHandler.sfx.Play("powerup");
        powerDown = PowerDown.None;
        if (PlayerProfile.profileInstance.IsPowerUpUpgraded("Adrenaline"))
        {
            powerUpTimer = 30;
        }
        powerUp = PowerUp.Haste;
        playerHP = 4;
        GridMove.gridManager.Haste(true);
        ParticleManager.pManager.MedKitEffect(pTransform.position, false);

        legBandage.SetActive(false);
        handBandage.SetActive(false);
        wheelChair.SetActive(false);
        headBandage.SetActive(false);
        cruches.SetActive(false);

        StartPowerUpCounter();
        if (PlayerProfile.profileInstance != null)
        {
            PlayerProfile.profileInstance.SetSessionProgress("medKits", Application.loadedLevelName, 1);
        }
        if (playerHP > 2)
            InitEmoticon("power");
        else
            InitEmoticon("back");
    }

    /// <summary>
    /// Only sets the flag and plays feedback; the flag is read in EnableDeath when health reaches
    /// zero.
    /// </summary>
    public void Enable8Ball()
    {
        SFXHandler.sfx.Play("specialpowerup");
        magic8Ball = true;
        ParticleManager.pManager.PoliceEffect(pTransform.position, false);
    }

    public void EnableDefib()
    {
        defib = true;
    }
    /// <summary>
    /// Brings back the base model after a ghost ending. DisablePowerUps leaves the ethereal model
    /// active so that FlyDown can play on it first.
    /// </summary>
    public void DisableGhostProtocol()
    {
        playerAnim = player.animation;
        ethereal.SetActive(false);
        player.SetActive(true);
    }

    /// <summary>
    /// Ends whichever power-up is active. Effects, sounds and UI are turned off, the base model is
    /// restored for every power-up except Ghost, and car and enemy speeds are resumed. powerUpTimer
    /// goes back to 15 and powerUp to None, so later pickups start from the default length.
    /// </summary>
    public void DisablePowerUps()
    {
        SFXHandler.sfx.Play("powerup");
        if (powerUp == PowerUp.Cop)
        {
            ParticleManager.pManager.PoliceEffect(pTransform.position, false);
            
        }
        else if (powerUp == PowerUp.SlowMo)
        {
            ParticleManager.pManager.TimeSlowEffect(pTransform.position, false);
        }
        else if (powerUp == PowerUp.Hulk)
        {
            ParticleManager.pManager.HulkPickUp(pTransform.position);
        }

        SFXHandler.sfx.StopChannel("PowerLeft");
        

        UIManager.manager.EnableTimeSlow(false);
        UIManager.manager.EnableCopEffect(false);
        UIManager.manager.EnableHulkEffect(false);
        UIManager.manager.EnableSpookyEffect(false);
        // Ghost keeps the ethereal model and playerAnim here so that FlyDown below plays on it.
        if(powerUp != PowerUp.Ghost)
        {
            playerAnim = player.animation;
            hulk.SetActive(false);
            ethereal.SetActive(false);
            player.SetActive(true);
            cop.SetActive(false);
        }

        if (powerUp == PowerUp.Ghost)
        {
            playerAnim.CrossFade("FlyDown");
            ParticleManager.pManager.EtherealPickUp(pTransform.position);
        }
        else if (powerUp == PowerUp.Haste)
        {
            GridMove.gridManager.Haste(false);
            ParticleManager.pManager.MedKitEffect(pTransform.position, false);
        }
        TimerCountDown.timeKeeper.SetTimeBender(false);
        CarGarage.carGarage.SetBulkModeActive(false);
        CarGarage.carGarage.SetCopModeActive(false);

        powerUpTimer = 15;
        powerUp = PowerUp.None;
        CarGarage.carGarage.ResumeCars();
        EnemySpawnManager.enemyManager.ResumeEnemies();

        if (item != ItemsInvent.Suction)
            PlayerItems.itemManager.DestroySuction();
        UIManager.manager.DisablePowerUp(true);

        CarGarage.carGarage.ZoomCars();
    }

    public void DisableEmoticon()
    {
        InitEmoticon(string.Empty);
    }

    /// <summary>
    /// All three timers stop while the game is paused because of this early return, so pausing does
    /// not use up the power-up, stun or emoticon time.
    /// </summary>
    void Update()
    {
        if (GameManager.isGamePaused)
            return;

        if (disableEmoticon >= 0f)
        {
            disableEmoticon += Time.deltaTime;
        }

        // At more than 1.5 seconds, the timer is reset to -1 before hiding. PlayIdle only starts
        // new chatter while the timer reads exactly -1.
        if (disableEmoticon > 1.5f)
        {
            disableEmoticon = -1f;
            DisableEmoticon();
        }

        if (powerUpCounter >= 0f)
        {
            powerUpCounter += Time.deltaTime;
            SetTime(powerUpCounter, powerUpTimer);
            // powerUpTimer is an int compared to a float, so a 15-second power-up ends on the
            // first frame past 15.0.
            if (powerUpCounter > powerUpTimer)
            {
                powerUpCounter = -1f;
                DisablePowerUps();
                
            }
        }
        if (stunCounter >= 0f)
        {
            stunCounter += Time.deltaTime;
            if (stunCounter > 1.5f)
            {
                stunCounter = -1f;
                powerDown = PowerDown.None;
                
            }
        }
    }

    /// <summary>
    /// Boundary triggers are matched by object name, and CloseCall and Multiples by tag, so several
    /// checks can match one collider. Every check is tested independently.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Bot")
        {
            bonusMode = false;
            canMoveBot = false;
        }

        if (other.gameObject.name == "Top")
        {
            bonusMode = false;
            canMoveTop = false;
        }

        if (other.gameObject.name == "Right")
        {
            canMoveRight = false;
        }

        if (other.gameObject.name == "Left")
        {
            canMoveLeft = false;
        }

        if(other.gameObject.name == "forceRight")
        {
            forceRight = true;
        }

        if (other.gameObject.name == "forceLeft")
        {
            forceLeft = true;
        }

        if (other.gameObject.name == "SafeZone")
        {
            bonusMode = false;
        }

        if (other.gameObject.tag == "CloseCall")
        {
            isCloseCall = true;
            // This test passes whenever Leap is not playing, or a walk clip is playing. Together
            // with the checks below, a near miss only grants an immediate leap boost with no
            // power-up, no item, while alive and while GridMove reports input.
            if (playerAnim.IsPlaying("Walk1") || playerAnim.IsPlaying("Walk2") || 
                playerAnim.IsPlaying("Walk3") || playerAnim.IsPlaying("Walk4") ||
                !playerAnim.IsPlaying("Leap"))
            {
                if (powerUp == PowerUp.None && !playerDead && item == ItemsInvent.None
                     && GridMove.gridManager.CheckingInput())
                {
                    GridMove.gridManager.LeapBoost(true);
                    playerAnim.CrossFade("Leap");
                }

            }
        }

        if (other.gameObject.tag == "Multiples")
        {
            if (DropManager.dropInstance.isMaxCombo())
                isSlide = true;

        }
    }

    /// <summary>
    /// Has an empty body; calls have no effect.
    /// </summary>
    public void PlayPotHoleAnim(bool goInside, Vector3 pos)
    {
    }

    /// <summary>
    /// Queues the clip behind the current one on the active model instead of cutting it off.
    /// </summary>
    public void QueAnimation(string anim)
    {
        playerAnim.CrossFadeQueued(anim);
    }

    public void PlayPowerUpEmoticon()
    {
        if (powerUp == PowerUp.Hulk)
        {
            InitEmoticon("groar");
        }
        else if (powerUp == PowerUp.Ghost)
        {
            InitEmoticon("boo");
        }
        else if (powerUp == PowerUp.Cop)
        {
            InitEmoticon("law");
        }
        else if (powerUp == PowerUp.SlowMo)
        {
            InitEmoticon("time");
        }
    }

    /// <summary>
    /// Requests are dropped during PotHoleAnimDrop, Leap, Fall2 or GetUp, during Ghost, and at zero
    /// health. "Walk" is turned into a health-specific clip, for example "Walk3" at 3 health, or
    /// CopRun in cop mode. "Idle" goes through PlayIdle, and any other name is cross-faded
    /// directly.
    /// </summary>
    public void PlayAnimation(string anim)
    {
        if (playerAnim.IsPlaying("PotHoleAnimDrop") || 
            playerAnim.IsPlaying("Leap") || playerAnim.IsPlaying("Fall2") ||
            playerAnim.IsPlaying("GetUp") || powerUp == PowerUp.Ghost || playerHP <= 0)
            return;

        // Transformation only plays while in Hulk mode.
        if (anim == "Transformation")
        {
            if (powerUp == PowerUp.Hulk)
                playerAnim.CrossFade(anim);
        }
        else if (playerAnim.IsPlaying("Leap"))
        {
            if (anim == "Walk")
            {
                if (powerUp == Player.PowerUp.Cop)
                    playerAnim.CrossFade("CopRun");
                else if (powerUp != PowerUp.None)
                    playerAnim.CrossFade("Walk4");
                else
                    playerAnim.CrossFade(anim + playerHP);
            }
            else
                playerAnim.CrossFadeQueued(anim);
        }
        else if (anim == "Walk")
        {
            if (powerUp == Player.PowerUp.Cop)
            {
                if (anim == "Run" || anim == "Walk")
                    playerAnim.CrossFade("CopRun");
            }
            else if(playerAnim[anim + playerHP])
                playerAnim.CrossFade(anim + playerHP);

            // A close call flagged on trigger entry but not used there can still turn the next
            // walk into a leap, and it is used up once.
            if(isCloseCall &&  powerUp == Player.PowerUp.None &&
                !playerDead && GridMove.gridManager.CheckingInput())
            {
                GridMove.gridManager.LeapBoost(true);
                playerAnim.CrossFade("Leap");
                isCloseCall = false;
            }

            if (isSlide && powerUp == Player.PowerUp.None &&
                !playerDead && DropManager.dropInstance.isMaxCombo())
                playerAnim.CrossFade("Slide");

            if (playerHP == 1)
                EnableWheelChair();
        }
        else if (anim == "Idle")
        {
            PlayIdle();
        }
        else
            playerAnim.CrossFade(anim);
    }

    private bool resetPos = false;

    /// <summary>
    /// First applies any pending ResetPos. Idle is skipped entirely while Punched. The modulo gives
    /// a number from 1 to 5: Cop always uses CopIdle, and Hulk maps 4 and 5 to 1, so BulkIdle1 is
    /// picked about three times in five.
    /// </summary>
    public void PlayIdle()
    {
        if (resetPos)
        {
            resetPos = false;
            pTransform.position = defaultPosition;
        }
            
        if (powerDown != PowerDown.Punched)
        {
            int idleSelect = UnityEngine.Random.Range(0, 99999999) % 5 + 1;
            if (powerUp == PowerUp.Cop)
            {
                playerAnim.CrossFade("CopIdle");
            }
            else if (powerUp == PowerUp.Hulk)
            {
                if (idleSelect > 3) idleSelect = 1;
                playerAnim.CrossFade("BulkIdle" + idleSelect);
            }
            else
            {
                if (powerUp != PowerUp.None)
                {
                    if (playerAnim["Idle4"])
                    {
                        playerAnim.CrossFade("Idle4");
                    }
                }
                else
                    playerAnim.CrossFade("Idle" + idleSelect);

                // Gives a value from 1 to 100, so about half of the calls show chatter. Chatter
                // needs no timed emoticon and none visible: idles 2 and 3 show "busy", idles 4 and
                // 5 show "clock", and idle 1 shows nothing.
                int chatterBoxRand = UnityEngine.Random.Range(0, 99999999) % 100 + 1;
                if (chatterBoxRand > 50 && disableEmoticon == -1f)
                {
                    if (idleSelect == 2 || idleSelect == 3)
                    {
                        if(emoticonStr == string.Empty)
                            InitEmoticon("busy");
                    }
                    else if (idleSelect == 4 || idleSelect == 5)
                    {
                        if(emoticonStr == string.Empty)
                            InitEmoticon("clock");
                    }
                }
            }

            // Called on the Swipe singleton every time an idle is chosen, unless the player is
            // Punched.
            Swipe._swipe.ResetJoys();
        }
        
    }
    /// <summary>
    /// Queues rather than cross-fades, so the current clip finishes first. Nothing is queued once a
    /// game-over type is set.
    /// </summary>
    public void PlayDefaultIdle()
    {
        if(gg == GameOverType.None)
            playerAnim.CrossFadeQueued("Idle1");
    }

    /// <summary>
    /// True only when alive, not in Ghost mode, and when none of the get-up, leap, fall, pothole,
    /// flail or fly-down clips are playing.
    /// </summary>
    public bool CanPlayIdle()
    {
        if (!playerDead && powerUp != PowerUp.Ghost &&
            !playerAnim.IsPlaying("GetUp") && !playerAnim.IsPlaying("Leap") &&
            !playerAnim.IsPlaying("Fall") && !playerAnim.IsPlaying("PotHoleAnimDrop") &&
            !playerAnim.IsPlaying("Fall2") && !playerAnim.IsPlaying("FlailFall") && !playerAnim.IsPlaying("FlyDown"))
            return true;
        return false;
    }

    public void DisableSlide()
    {
        isSlide = false;
    }

    /// <summary>
    /// Mirrors OnTriggerEnter: boundary flags are restored and bonusMode is set again on leaving
    /// Top, Bot or SafeZone. Leaving a CloseCall without using it rewards the near miss.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "CloseCall")
        {
            if (!playerDead && powerUp == PowerUp.None)
            {
                // Gives 1 to 5: 1 and 2 show "miss", 3 and 4 show "woops", and 5 shows "quick".
                int randomEmo = Random.Range(0, 99999999) % 5 + 1;
                if (randomEmo >= 0 && randomEmo <= 2)
                {
                    InitEmoticon("miss");
                }
                else if (randomEmo >= 3 && randomEmo <= 4)
                {
                    InitEmoticon("woops");
                }
                else
                {
                    InitEmoticon("quick");
                }
                UIManager.manager.PlayCloseCall();
                // The near-miss effect is raised 9 units above the player position.
                ParticleManager.pManager.NearMiss(pTransform.position + new Vector3(0, 9, 0), false);
                isCloseCall = false;
            }
        }

        if (other.gameObject.tag == "Multiples")
        {
            isSlide = false;
        }

        if (other.gameObject.name == "Bot")
        {
            bonusMode = true;
            canMoveBot = true;
        }

        if (other.gameObject.name == "Top")
        {
            bonusMode = true;
            canMoveTop = true;
        }

        if (other.gameObject.name == "Right")
        {
            canMoveRight = true;
        }

        if (other.gameObject.name == "Left")
        {
            canMoveLeft = true;
        }

        if (other.gameObject.name == "SafeZone")
        {
            bonusMode = true;
        }

        if (other.gameObject.name == "forceRight")
        {
            forceRight = false;
        }

        if (other.gameObject.name == "forceLeft")
        {
            forceLeft = false;
        }
    }

}
