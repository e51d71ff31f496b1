/*
 * Moves one reusable car along its forward axis: most calls set the Rigidbody velocity to
 * transform.forward times carSpeed, and carState (Stop, Running, Halt) decides which of the pause,
 * slow, resume, zoom and halt calls take effect. CarGarage launches the car with StartEngine and
 * frees it with StopCar. Accident starts a timer that Update turns into EndGame about 1.75 seconds
 * later. A Honk coroutine polls the player distance until the horn plays once per launch.
 */
using UnityEngine;
using System.Collections;

public class Car : MonoBehaviour {
	
	private GameObject car;
	private Rigidbody carRigidBody;
	private float carSpeed;
	/// <summary>
	/// Stop marks the car free for CarGarage.InitCar to reuse; Halt is a kinematic stop that only
	/// ZoomCar leaves.
	/// </summary>
	public CarState carState = CarState.Stop;
	
	public Transform carAnim;
	
	public enum CarType { Low = 0, Medium, Heavy, None };
	public CarType carType;
	
	public enum CarDirection { Left = 0, Right, None };
	public CarDirection _direction = CarDirection.None;
	public float throwTimer = -1;
	public float throwCap = -1;
	
	private float zoomSpeed;
	/// <summary>
	/// -1 means no crash is pending; Accident sets it to 0 and Update counts it up.
	/// </summary>
	private float accidentTimer = -1;
	private float hornTimer = 0.3f;
	
	public GameObject shadowLeft;
	public GameObject shadowRight;
	
	/// <summary>
	/// True once the horn has played, which ends the Honk polling; StartEngine clears it.
	/// </summary>
	private bool honky = false;
	private AudioSource honk;
	private Transform pTransform;
	
	/// <summary>
	/// Limits the cop-mode halt bonus to one per launch.
	/// </summary>
	private bool stopBonus;
	
	public enum CarState {Stop = 0, Running , Halt};
		
	void Awake() {
		car = gameObject;
		carRigidBody = gameObject.rigidbody;
		carAnim = transform.Find("Vehicle").transform;
		// Requires Player._playerManager to be assigned before this Awake runs.
		pTransform = Player._playerManager.transform;
		
		honk = GetComponent<AudioSource>();
	}
	
	public float GetCarSpeed(){
		return carSpeed;
	}
	
	public void SetCarSpeed(float speed) {
		carSpeed = speed;
		carRigidBody.velocity = transform.forward * carSpeed;
	}
	
	public void SetZoomSpeed(float speed) {
		zoomSpeed = speed;
	}
	
	public void Accident() {
		carAnim.animation.Play("VehicleCrash");
		UIManager.manager.CamScreenShake();
		AccidentManager.accidentManager.AccidentReported(carType,carSpeed);
		accidentTimer = 0;
	}
	
	public void EndGame() {
		if(!Player._playerManager.magic8Ball)
		{	
			UIManager.manager.FreezeGame();
			AccidentManager.accidentManager.GetCarDamage ();
		}else{
			UIManager.manager.powerupEffect.EnableMagic8Ball();
		}
	}

	void Start () {
	}
	
	/// <summary>
	/// Waits hornTimer, then honks if the player is within 50 units and not in the Ghost powerup;
	/// otherwise it starts a new copy of itself, so it checks every 0.3 s until the honk plays.
	/// </summary>
	IEnumerator Honk()
	{
		yield return new WaitForSeconds(hornTimer);
		float dist = Vector3.Distance(pTransform.position,car.transform.position);
		
		if(dist <= 50f && !honky && Player._playerManager.powerUp != Player.PowerUp.Ghost)
		{
			honk.Play();
			honky = true;
		}
		
		if(!honky) {
			StartCoroutine(Honk());
		}
	}
	
	void Update()
	{
		// Example: an Accident at t=0 triggers EndGame on the first frame after t=1.75, then the
		// timer goes back to idle.
		if(accidentTimer>=0)
		{
			accidentTimer+=Time.deltaTime;
			if(accidentTimer >1.75f)
			{
				EndGame();
				accidentTimer=-1;
			}
		}
	}

	/// <summary>
	/// Only zeroes the velocity; the state stays Running so ResumeCar or SlowCar can restart the
	/// car.
	/// </summary>
	public void PauseCar(){
		if(carState == CarState.Running)
		{
			carRigidBody.velocity = Vector3.zero;
		}
	}

	/// <summary>
	/// Only a halted car restarts, with a random speed between the level's min and max.
	/// </summary>
	public void ZoomCar(){
		if(carState == CarState.Halt)
		{
			
			carRigidBody.isKinematic = false;
			carState = CarState.Running;
			carAnim.animation["VehicleNew"].speed = 1;
			carAnim.animation.Play("VehicleNew");
			carSpeed = Random.Range(LevelManager.levelManager.GetMinSpeed(),LevelManager.levelManager.GetMaxSpeed());
			carRigidBody.velocity = transform.forward * carSpeed;
		}
	}
	
	/// <summary>
	/// Only affects Running cars, so halted or stopped cars stay still.
	/// </summary>
	public void ResumeCar() {
		if(carState == CarState.Running) {
			carRigidBody.isKinematic = false;
			carState = CarState.Running;
			carAnim.animation["VehicleNew"].speed = 1;
			carAnim.animation.Play("VehicleNew");
			carSpeed = Random.Range(LevelManager.levelManager.GetMinSpeed(),LevelManager.levelManager.GetMaxSpeed());
			carRigidBody.velocity = transform.forward * carSpeed;
		}
	}
	
	public void SlowCar(){
		if(carState == CarState.Running) {
			
			// Without a powerup the car crawls at 20% of the minimum speed with a half-speed
			// animation; with a powerup it keeps its current speed.
			if(Player._playerManager.powerUp == Player.PowerUp.None)
			{
				carAnim.animation["VehicleNew"].speed = 0.5f;
				carSpeed = LevelManager.levelManager.GetMinSpeed () * 0.2f;
			}
			carRigidBody.velocity = transform.forward * carSpeed;
		}
	}

	public void StartEngine(Vector3 direction){
		stopBonus = false;
		// x is compared exactly to -1 and 1; any other value keeps the previous direction and
		// shadows.
		if(direction.x==-1){
			_direction = CarDirection.Left;
			shadowLeft.SetActive(true);
			shadowRight.SetActive(false);
		}else if(direction.x==1){
			_direction = CarDirection.Right;
			shadowLeft.SetActive(false);
			shadowRight.SetActive(true);
		}
		
		carRigidBody.isKinematic = false;
		carState = CarState.Running;
		
		// Example: with a min speed of 10 and no powerup the car starts at 2; with a powerup it
		// gets a random speed from 10 up to the max.
		if(Player._playerManager == null || Player._playerManager.powerUp == Player.PowerUp.None)
		{
			carSpeed = LevelManager.levelManager.GetMinSpeed () * 0.2f;
			
		}else{
			carSpeed = Random.Range(LevelManager.levelManager.GetMinSpeed(),LevelManager.levelManager.GetMaxSpeed());
		}
		carRigidBody.velocity = transform.forward * carSpeed;

		honky = false;
		StartCoroutine(Honk());
	}

	public void HaltCar(){
		// The state check keeps repeated halts from replaying sounds or paying the bonus again.
		if(carState != CarState.Halt) {
			SFXHandler.sfx.Play("police whistle");
			
			if(CarGarage.carGarage.IsCopModeActive() && !stopBonus){
				stopBonus = true;
				ParticleManager.pManager.PowerUpCoinEffect(carAnim.position, false);
				DropManager.dropInstance.CashCounter(50, true);
			}
			
			SFXHandler.sfx.Play("tires",1f,false,true);
			carSpeed = 0;
			// Velocity is written only while the body is still dynamic, before it is made
			// kinematic below.
			if(!carRigidBody.isKinematic) {
				carRigidBody.velocity = transform.forward * carSpeed;
			}
			carAnim.animation.Play("VehicleStop");
			// The stop clip plays first, then the drive clip is queued behind it.
			carAnim.animation.PlayQueued("VehicleNew");
			carState = CarState.Halt;
			carRigidBody.isKinematic = true;
		}
	}

	/// <summary>
	/// Resets the Vehicle child's local pose left by crash or flight clips, and marks the car Stop
	/// so InitCar can reuse it.
	/// </summary>
	public void StopCar() {
			carAnim.animation.Play("VehicleStop");
			carAnim.transform.localPosition = new Vector3(0,0,0);
			carAnim.transform.localRotation = Quaternion.identity; 
			carState = CarState.Stop;
			carRigidBody.isKinematic = true;
	}
	
	
}
