/*
 * Drives an overlay for power-up pickups and run endings. Each Enable*, Busted and TimesUp method
 * shows one mode object with its ribbons and text, hides the rest, and plays "NewPowerup" or
 * "EndGame". Other public methods with no callers in this class move the sequence along.
 * EnableBlackScreen positions the overlay and freezes the game. EndPowerUpPickUpEffect unfreezes
 * and may start the power-up timer. BustedEnable, Magic8BallTrigger and ScreenShake react to
 * whichever mode is active. ActivateChingChingChing starts a countdown of the session value that
 * Update runs frame by frame.
 */
using UnityEngine;

public class PowerUpEffect : MonoBehaviour {
	public GameObject bulkMode;
	public GameObject policeMode;
	public GameObject ghostMode;
	public GameObject payneMode;
	public GameObject bustedMode;
	public GameObject magic8Ball;
	public GameObject timeupGO;
	
	public UISprite blackBG;
	
	public GameObject bulkText;
	
	public GameObject policeText;
	
	public GameObject ghostText;
	
	public GameObject payneText;
	
	public GameObject magicballText;
	
	public UILabel chingLabel;
	
	public UILabel powerupLabel;
	
	/// <summary>
	/// -1 means the countdown is idle; any other value is time accumulated since the last countdown
	/// step.
	/// </summary>
	private float chingChingChing = -1;
	/// <summary>
	/// Set only by the bulk, ghost, bullet-time and police enables, and read once by
	/// EndPowerUpPickUpEffect.
	/// </summary>
	private bool isPowerUp;
	private int tempCounter;
	/// <summary>
	/// Amount removed from the displayed count per step; raised to 100 for large totals and not set
	/// back in this class.
	/// </summary>
	private int decrement = 10;
	
	public GameObject bustedTxt;
	public GameObject timeUpTxt;
	public GameObject scoreTxt;
	
	public GameObject bulkRibbon1;
	public GameObject bulkRibbon2;
	public GameObject spookyRibbon1;
	public GameObject spookyRibbon2;
	public GameObject endGameRibbon1;
	public GameObject endGameRibbon2;
	public GameObject timeupRibbon1;
	public GameObject timeupRibbon2;
	public GameObject spookyGlow;
	public GameObject notSpookyGlow1;
	public GameObject notSpookyGlow2;
	
	/// <summary>
	/// The position is first reset to the origin, then moved to level-specific coordinates only
	/// when bulkMode is assigned. The two named levels share one position, and every other level
	/// uses the second.
	/// </summary>
	public void EnableBlackScreen() {		
		transform.position = new Vector3(0f,0f,0f);
		
		if(bulkMode != null) {			
			if(Application.loadedLevelName == "LevelNeighbourhood2") {
				transform.position = new Vector3(4.583191f,0f,-28.59169f);
			}
			else if (Application.loadedLevelName == "LevelCityStreet2") {
				transform.position = new Vector3(4.583191f,0f,-28.59169f);
			}
			else {
				transform.position = new Vector3(24.53662f,0f,-10.09113f);
			}
		}
		
		UIManager.manager.DisableJoy();
		
		UIManager.manager.DisableHUD();
		
		UIManager.manager.FreezeGame();
	}
	
	private void Bang() {
		
		SFXHandler.sfx.Play("powerupbang_1", 0, false, false);
	}
	
	/// <summary>
	/// Undoes EnableBlackScreen and parks the overlay at z 10000. The power-up timer starts only if
	/// a timed power-up set isPowerUp, and the flag is cleared afterwards so a later magic 8 ball
	/// end does not start it.
	/// </summary>
	public void EndPowerUpPickUpEffect() {
		
		Player._playerManager.PlayAnimation("Transformation");
		
		UIManager.manager.UnFreezeGame();
		
		UIManager.manager.EnableJoystick();
		
		UIManager.manager.EnableHUD();
		
		transform.position = new Vector3(0f,0f,10000f);
		
		if(isPowerUp){
			Player._playerManager.StartPowerUpCounter();
		}
		isPowerUp = false;
		
		Player._playerManager.PlayPowerUpEmoticon();		
	}
	
	/// <summary>
	/// Busted takes precedence when both objects are active; if neither is active, nothing is
	/// reported.
	/// </summary>
	public void BustedEnable() {
		if(bustedMode.activeInHierarchy) {
			AccidentManager.accidentManager.EnemyAccidentList(AccidentManager.AccidentType.Busted);
		}	
		else if (timeupGO.activeInHierarchy) {
			AccidentManager.accidentManager.EnemyAccidentList(AccidentManager.AccidentType.TimeUp);
		}
	}
	
	public void Magic8BallTrigger() {
		if(magic8Ball.activeInHierarchy)
			UIManager.manager.EnableMagic8Ball(true);
	}
	
	public void ScreenShake() {
		Bang();
		
		UIManager.manager.CamScreenShake();
	}
	
	/// <summary>
	/// Uses the bulk ribbons; magic 8 ball, bullet time and police reuse the same ribbons.
	/// </summary>
	public void EnableBulk() {		
		bulkRibbon1.SetActive(true);
		bulkRibbon2.SetActive(true);
		spookyRibbon1.SetActive(false);
		spookyRibbon2.SetActive(false);
		spookyGlow.SetActive(false);
		endGameRibbon1.SetActive(false);
		endGameRibbon2.SetActive(false);
		timeupRibbon1.SetActive(false);
		timeupRibbon2.SetActive(false);
		
		bustedMode.SetActive(false);
		bulkMode.SetActive(true);
		policeMode.SetActive(false);
		ghostMode.SetActive(false);
		payneMode.SetActive(false);
		magic8Ball.SetActive(false);
		timeupGO.SetActive(false);
		
		powerupLabel.text = "";
		
		bulkText.SetActive(true);
		policeText.SetActive(false);
		ghostText.SetActive(false);
		payneText.SetActive(false);
		magicballText.SetActive(false);
		
		animation.Play("NewPowerup");
		isPowerUp = true;
	}
	
	/// <summary>
	/// Switches to the DontPause state and hides the HUD before the end animation; the score text
	/// stays hidden, unlike in Busted.
	/// </summary>
	public void TimesUp() {
		
		
		bulkRibbon1.SetActive(false);
		bulkRibbon2.SetActive(false);
		spookyRibbon1.SetActive(false);
		spookyRibbon2.SetActive(false);
		spookyGlow.SetActive(false);
		endGameRibbon1.SetActive(false);
		endGameRibbon2.SetActive(false);
		timeupRibbon1.SetActive(true);
		timeupRibbon2.SetActive(true);
		
		bustedTxt.SetActive(false);
		timeUpTxt.SetActive(true);
		scoreTxt.SetActive(false);
		
		SFXHandler.sfx.Play("timesup", 0, false, false);
		UIManager.manager.StateChange(UIManager.GameState.DontPause);
		
		UIManager.manager.DisableHUD();
		
		bustedMode.SetActive(false);
		bulkMode.SetActive(false);
		policeMode.SetActive(false);
		ghostMode.SetActive(false);
		payneMode.SetActive(false);
		magic8Ball.SetActive(false);
		timeupGO.SetActive(true);	
		
		powerupLabel.text = "Time's up!!";
		
		animation.Play("EndGame");	
	}
	
	/// <summary>
	/// Unlike the other power-ups, this does not set isPowerUp, so no power-up timer is started at
	/// the end.
	/// </summary>
	public void EnableMagic8Ball() {
		
		bulkRibbon1.SetActive(true);
		bulkRibbon2.SetActive(true);
		spookyRibbon1.SetActive(false);
		spookyRibbon2.SetActive(false);
		spookyGlow.SetActive(false);
		endGameRibbon1.SetActive(false);
		endGameRibbon2.SetActive(false);
		timeupRibbon1.SetActive(false);
		timeupRibbon2.SetActive(false);
		
		bustedMode.SetActive(false);
		bulkMode.SetActive(false);
		policeMode.SetActive(false);
		ghostMode.SetActive(false);
		payneMode.SetActive(false);
		magic8Ball.SetActive(true);
		timeupGO.SetActive(false);
		
		powerupLabel.text = "";
		
		bulkText.SetActive(false);
		policeText.SetActive(false);
		ghostText.SetActive(false);
		payneText.SetActive(false);
		magicballText.SetActive(true);
		
		animation.Play("NewPowerup");
	}
	
	/// <summary>
	/// The only mode that hides the two notSpookyGlow objects and shows the spooky ribbons and
	/// glow.
	/// </summary>
	public void EnableGhost() {
		
		notSpookyGlow1.SetActive(false);
		notSpookyGlow2.SetActive(false);
		
		bulkRibbon1.SetActive(false);
		bulkRibbon2.SetActive(false);
		spookyRibbon1.SetActive(true);
		spookyRibbon2.SetActive(true);
		spookyGlow.SetActive(true);
		endGameRibbon1.SetActive(false);
		endGameRibbon2.SetActive(false);
		timeupRibbon1.SetActive(false);
		timeupRibbon2.SetActive(false);
		
		bustedMode.SetActive(false);
		bulkMode.SetActive(false);
		policeMode.SetActive(false);
		ghostMode.SetActive(true);
		payneMode.SetActive(false);
		magic8Ball.SetActive(false);
		timeupGO.SetActive(false);
		
		powerupLabel.text = "";
		
		bulkText.SetActive(false);
		policeText.SetActive(false);
		ghostText.SetActive(true);
		payneText.SetActive(false);
		magicballText.SetActive(false);
		
		animation.Play("NewPowerup");
		isPowerUp = true;
	}
	
	/// <summary>
	/// Shows payneMode and payneText.
	/// </summary>
	public void EnableBulletTime() {
		bulkRibbon1.SetActive(true);
		bulkRibbon2.SetActive(true);
		spookyRibbon1.SetActive(false);
		spookyRibbon2.SetActive(false);
		spookyGlow.SetActive(false);
		endGameRibbon1.SetActive(false);
		endGameRibbon2.SetActive(false);
		timeupRibbon1.SetActive(false);
		timeupRibbon2.SetActive(false);
		
		bustedMode.SetActive(false);
		bulkMode.SetActive(false);
		policeMode.SetActive(false);
		ghostMode.SetActive(false);
		payneMode.SetActive(true);
		magic8Ball.SetActive(false);
		timeupGO.SetActive(false);
		
		powerupLabel.text = "";
		
		bulkText.SetActive(false);
		policeText.SetActive(false);
		ghostText.SetActive(false);
		payneText.SetActive(true);
		magicballText.SetActive(false);
		
		animation.Play("NewPowerup");
		isPowerUp = true;
	}
	
	/// <summary>
	/// Shows the score text alongside the Busted banner, because ActivateChingChingChing counts it
	/// down in this mode.
	/// </summary>
	public void Busted() {
		bulkRibbon1.SetActive(false);
		bulkRibbon2.SetActive(false);
		spookyRibbon1.SetActive(false);
		spookyRibbon2.SetActive(false);
		spookyGlow.SetActive(false);
		endGameRibbon1.SetActive(true);
		endGameRibbon2.SetActive(true);
		timeupRibbon1.SetActive(false);
		timeupRibbon2.SetActive(false);
		
		bustedTxt.SetActive(true);
		timeUpTxt.SetActive(false);
		scoreTxt.SetActive(true);
		
		bustedMode.SetActive(true);
		bulkMode.SetActive(false);
		policeMode.SetActive(false);
		ghostMode.SetActive(false);
		payneMode.SetActive(false);
		magic8Ball.SetActive(false);
		timeupGO.SetActive(false);	
		
		powerupLabel.text = "Busted!";
		
		animation.Play("EndGame");
	}
	
	/// <summary>
	/// When Busted is showing, the session value is captured before BustedReset clears it, and the
	/// countdown starts. Otherwise the value is shown at once with no countdown. Example: 2350
	/// exceeds 1000, so steps are 100 and the label reaches 50 after 23 steps, then 0.
	/// </summary>
	public void ActivateChingChingChing() {
		if(bustedMode.activeInHierarchy) {
			chingChingChing = 0f;
			tempCounter = DropManager.dropInstance.GetSessionValue();
			
			if(tempCounter > 1000) {
				decrement = 100;
			}
			
			DropManager.dropInstance.BustedReset();
		}
		else {
			
			chingLabel.text = "" + DropManager.dropInstance.GetSessionValue();
		}
	}
	
	/// <summary>
	/// The 0.000002 s threshold is below any realistic frame time, so in practice one step runs per
	/// frame. A negative result is clamped to 0, and the following frame writes "0" and returns to
	/// idle.
	/// </summary>
	void Update() {
		if(chingChingChing != -1) {
			chingChingChing += Time.deltaTime;
			
			if(chingChingChing > 0.000002f) {
				chingChingChing = 0f;
				
				if(tempCounter > 0) {				
					tempCounter-=decrement;
					if(tempCounter < 0) tempCounter = 0;
				
					chingLabel.text = ""+ tempCounter;
				}
				else {
					chingLabel.text = "0";					
					chingChingChing = -1f;
				}
			}
		}
		
	}	
	
	/// <summary>
	/// Shows policeMode and policeText and flags a timed power-up.
	/// </summary>
	public void EnablePoliceTime() {
		bulkRibbon1.SetActive(true);
		bulkRibbon2.SetActive(true);
		spookyRibbon1.SetActive(false);
		spookyRibbon2.SetActive(false);
		spookyGlow.SetActive(false);
		endGameRibbon1.SetActive(false);
		endGameRibbon2.SetActive(false);
		timeupRibbon1.SetActive(false);
		timeupRibbon2.SetActive(false);
		
		bustedMode.SetActive(false);
		bulkMode.SetActive(false);
		policeMode.SetActive(true);
		ghostMode.SetActive(false);
		timeupGO.SetActive(false);
		payneMode.SetActive(false);
		magic8Ball.SetActive(false);
		
		powerupLabel.text = "";
		
		bulkText.SetActive(false);
		policeText.SetActive(true);
		ghostText.SetActive(false);
		payneText.SetActive(false);
		magicballText.SetActive(false);
		
		animation.Play("NewPowerup");
		isPowerUp = true;
	}
}
