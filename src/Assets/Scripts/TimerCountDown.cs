/*
 * Runs the round's countdown on a UILabel and ends the round when it reaches zero. Update drains
 * the timer at two seconds per real second, or one in bonus mode, shows its whole seconds, and in
 * the last 10 seconds plays a warning animation, tint and looping sound. BonusTime adds time on
 * pickups, and GameOver flags a TimeUp loss before showing times-up or calling EnableMagic8Ball.
 */
using UnityEngine;

/*
TimerCountDown – this will count down the timer per game
      
 * public methods
 * 
 GameOver
 * Updates the label of the time bar
 * 
*/
public class TimerCountDown : MonoBehaviour
{
	/// <summary>
	/// Starts at 61 and is capped there by BonusTime; ResetTimer restores it.
	/// </summary>
	private float timerCountDown = 61;
	public float achievementCounter = 0;
	private float timerMax;
	//create our singleton
	public static TimerCountDown timeKeeper;
	
    UILabel timerText;
    public Animation timerAnim;
    bool triggerAnim = false;

    public TweenColor timerColor;
    bool timeBenderUpgradedActivated = false;

    void Awake()
	{
		timeKeeper =this;
        timerText = GetComponent<UILabel>();
        timerColor.enabled = false;
    }
    void OnDestroy()
    {
        Destroy(timeKeeper);
        timeKeeper = null;
    }
    void Start () 
	{
		timerMax = timerCountDown;
        GameManager.isGamePaused = false;
    }

    public void SetTimeBender(bool isEnable)
    {
        timeBenderUpgradedActivated = isEnable;
    }
	
    public void ResetTimer()
    {
        timerCountDown = 61;
    }

	void Update () 
	{
		if (GameManager.isGamePaused || Player._playerManager.isAlive() == true)
		{
			return;
		}
		else
		{
			// Survival tracking for survive5: time accumulates only while HP is at least 4, and
			// once past 300 seconds the progress call repeats on every frame that reaches this
			// check.
			if (Player._playerManager.GetHP() >= 4)
			{
				achievementCounter += Time.deltaTime;
			}
			if (achievementCounter > 300)
			{
				if (PlayerProfile.profileInstance != null)
				{
					PlayerProfile.profileInstance.SetSessionProgress("survive5", string.Empty, 1);
				}
			}
            // With the time bender upgrade on, the timer neither drains nor warns.
            if (timeBenderUpgradedActivated)
            {
                return;
            }
            if (timerCountDown <= 10)
            {
                if (!timerAnim.IsPlaying("Timer"))
                {
                    triggerAnim = true;
                    timerAnim.Play("Timer");
                    timerColor.enabled = true;
                    SFXHandler.sfx.Play("TimeLeft", 1.0f, true, true);
                }
            }
            else if (triggerAnim)
            {
                triggerAnim = false;
                timerColor.enabled = false;
                timerColor.color = new Color(246 / 255f, 194 / 255f, 8 / 255f, 1);
                timerText.color = new Color(1, 1, 1, 1);
                timerAnim.Play("TimerStop");
                SFXHandler.sfx.StopChannel("TimeLeft");
            }
            // Outside bonus mode the timer falls twice as fast: from 61, the 10-second warning
            // starts after about 25.5 real seconds and zero arrives after 30.5.
            if (Player.bonusMode)
			{
				timerCountDown -= Time.deltaTime;
			}
			else
			{
				timerCountDown -= Time.deltaTime * 2;
			}
	 
			int timeToText = (int)timerCountDown;
			timerText.text = timeToText.ToString();
	 
			if (timerCountDown <= 0)
			{
                // Pausing first stops further Update ticks before GameOver runs.
                GameManager.isGamePaused = true;
				timerCountDown = 0;
                SFXHandler.sfx.StopChannel("TimeLeft");
				GameOver();
			}
		}
	}

	/// <summary>
	/// Adds 2 seconds capped at 61, so 60.3 becomes 61, and refreshes the label at once with the
	/// truncated whole number.
	/// </summary>
	public void BonusTime()
	{
		timerCountDown += 2;
		if (timerCountDown > 61)
		{
			timerCountDown = 61; 
		}
        
        int timeToText = (int)timerCountDown;
        timerText.text = timeToText.ToString();
	}

	public void GameOver()
	{
        Player._playerManager.SetGG(Player.GameOverType.TimeUp);
		UIManager.manager.DisablePowerUp(false);
		if (Player._playerManager.magic8Ball == false)
		{
			UIManager.manager.powerupEffect.TimesUp();
		}
		else
		{
			UIManager.manager.powerupEffect.EnableMagic8Ball();
		}
	}
}
