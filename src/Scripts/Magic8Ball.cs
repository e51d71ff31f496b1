/*
 * Runs a shake-to-answer minigame driven by the device accelerometer. Start blocks pausing and
 * hides the HUD, joystick and music, and OnDisable restores them. Each frame Update moves
 * ballState from None to Shake, Shaking and Stop, based on how hard the device is tilted or
 * shaken. The question text blinks while animTimer runs, and two seconds of stillness after
 * shaking leads to StopShake.
 */
using UnityEngine;

public class Magic8Ball : MonoBehaviour {
	public enum Magic8BallState{
		Shake,
		Shaking,
		Stop,
		None
	}
	
	public static Magic8Ball magicBall;
	
	public Magic8BallState	ballState = Magic8BallState.None;
	
	public float speed = 10;
	/// <summary>
	/// -1 means the blink timer is idle; any other value counts seconds toward the next blink.
	/// </summary>
	public float animTimer = -1;
	
	public float stopTimer = -1;
	
	public GameObject ballNormal;
	public GameObject shakeTxt;
	public GameObject questionTxt;
	public GameObject bg;
	public GameObject blueBG;
	public GameObject go;
	
	public BallDrop ball;
	
	public Vector3	dir;
	
	public UILabel	debugTxt;
	
	private void Awake() {
		magicBall = this;
	} 
	
	private void OnDestroy(){
		Destroy(magicBall);
		magicBall = null;
	}
	
	// Use this for initialization
	void Start () {
		UIManager.manager.StateChange(UIManager.GameState.DontPause);
		UIManager.manager.DisableHUD();
		UIManager.manager.DisableJoy();
		UIManager.manager.StopBG();
	}
	
	void OnDisable() {
		UIManager.manager.EnableHUD();
		UIManager.manager.EnableJoystick();
		UIManager.manager.EnableMagicEffect(false);
	}
	
	public void EnableBall(bool isEnable){
		ball.gameObject.SetActive(isEnable);
	}
	
	public void Effects8Ball(){
		this.animation.Play("8ballpred");
	}
	
	public void EnableMiscObjects()
	{
		bg.SetActive(true);
		go.SetActive(true);
		blueBG.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		// The tilt axes are swapped and x is negated. For example, acceleration (0.8, -0.8) gives
		// dir (0.8, 0.8) with sqrMagnitude 1.28, which passes the 1.25 threshold, while a device
		// lying flat gives about 0.
		dir.x = -Input.acceleration.y;
		dir.y = Input.acceleration.x;
		
		AnimateQuestion();
		
		
		if(ballState == Magic8BallState.None){
			if(dir.sqrMagnitude > 1.25f){
				animTimer = 0;
				ballState = Magic8BallState.Shake;
			}
		}
		else if(ballState == Magic8BallState.Shake){
			// The shake must still be past the threshold on a later frame before the shake
			// animation and looping roll sound start.
			if(dir.sqrMagnitude >= 1.25f)
				PlayShake();
		}
		else if(ballState == Magic8BallState.Shaking){
			// Once the shaking drops below the threshold, the 2-second stillness timer starts.
			if(dir.sqrMagnitude < 1.25f){
				questionTxt.SetActive(true);
				ballState = Magic8BallState.Stop;
				stopTimer = 0;
			}
		}
		else if(ballState == Magic8BallState.Stop){
			if(stopTimer != -1)
				stopTimer += Time.deltaTime;
			
			// Resetting the timer to -1 stops it, so StopShake runs only once. The state stays
			// Stop until Reset.
			if(stopTimer > 2f){
				stopTimer = -1;
				StopShake();
			}
		}
	}
	
	public void PlayShake() {
		this.animation.Play("8BallUp");
		SFXHandler.sfx.Play("8ballroll",0,true);
		ballState = Magic8BallState.Shaking;
	}
	
	public void StopShake() {
		stopTimer = -1;
		questionTxt.SetActive(false);
		ballState = Magic8BallState.Stop;
		EnableMiscObjects();
		this.animation.Play("8BallStop");
	}
	
	public void FullStop(){
		animTimer = -1;
		questionTxt.SetActive(false);
	}
	
	public void DropReward() {
		ball.Drop();
	}
	
	public void AnimateQuestion() {
		if(animTimer != -1)
			animTimer += Time.deltaTime;
		
		// Every 0.5 s the shake prompt is hidden and the question text is toggled, which makes it
		// blink.
		if(animTimer >0.5f) {
			shakeTxt.SetActive(false);
			questionTxt.SetActive(!questionTxt.activeInHierarchy);
			animTimer = 0;
		}
	}
	
	//Resets the ball shaking state for recall
	public void Reset() {
		// Returns to None with both timers idle, so the next shake starts a new round.
		ballState = Magic8BallState.None;
		animTimer = -1;
		stopTimer = -1;
		shakeTxt.SetActive(true);
		questionTxt.SetActive(false);
	}
}
