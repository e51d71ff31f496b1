/*
 * Moves the player one grid step at a time from swipes and runs knock-backs, death flights and
 * sideways launches. While the player may move and no step is running, Update reads the swipe,
 * keeps its stronger axis, sets the facing, cancels moves the bounds forbid and starts the move
 * coroutine. move computes an end point from pMode, lerps there at moveSpeed, then resets pMode to
 * Walk and clears isMoving. Trigger contacts with obstacles and cars call PushBack, Death or car
 * effects, each replacing any running step. Haste and leap calls change moveSpeed once per state
 * change.
 */
using UnityEngine;
using System.Collections;
using System;

class GridMove : MonoBehaviour {
	/// <summary>
	/// Static handle set in Awake so other scripts reach this mover, and cleared on destroy.
	/// </summary>
	public static GridMove gridManager;
	/// <summary>
	/// Selects how move computes its end point; move resets it to Walk when each step finishes.
	/// </summary>
	public playerMode pMode = playerMode.Walk;
	public enum playerMode{
		Dead,
		PushBack,
		ShorukenLeft,
		ShorukenRight,
		DeathLeft,
		DeathRight,
		Walk
	}

	private enum Orientation {
		Horizontal,
		Vertical
	}
	/// <summary>
	/// Horizontal steps move on x and z, Vertical on x and y; nothing here changes it from
	/// Horizontal.
	/// </summary>
	private Orientation gridOrientation = Orientation.Horizontal;
	/// <summary>
	/// With diagonals off, Update zeroes the weaker input axis, so the diagonal speed factor stays
	/// 1.
	/// </summary>
	private bool allowDiagonals = false;
	private bool correctDiagonalSpeed = true;

	/// <summary>
	/// Direction of the current step; Walk uses only the sign of each axis, and zero means no step.
	/// </summary>
	private Vector2 input;
	/// <summary>
	/// True while a move coroutine runs; Update reads no new input until it is false again.
	/// </summary>
	private bool isMoving = false;
	private Vector3 startPosition;
	private Vector3 endPosition;
	private Vector2 touchStartPosition; //Treat a tap as if it were a Vector2
	private Vector2 touchEndPosition; //Treat a tap as if it were a Vector2
	/// <summary>
	/// Lerp progress of the running step, from 0 up to 1 or slightly past it.
	/// </summary>
	private float t;
	private float factor;
	private float startTime;

	public float moveSpeed = 3;
	public float gridSize = 1f;
	/// <summary>
	/// Added to moveSpeed by LeapBoost(true) and taken off by LeapBoost(false).
	/// </summary>
	private float leapBoost = 120;
	private Vector3 lookAtDir;
	/// <summary>
	/// Position before the last Walk or horizontal Shoruken step; a push-back returns the player
	/// here.
	/// </summary>
	private Vector3 prevPos;

	/// <summary>
	/// Lets StopMotion request idle once per finished step; StopMotion clears it and move sets it
	/// again.
	/// </summary>
	private bool playerIdleFlag = true;

	private Player playerRef;
	/// <summary>
	/// Guards against applying the haste bonus twice; didLeap does the same for the leap bonus.
	/// </summary>
	private bool hasteMode = false;
	private bool didLeap = false;
	public TrailRenderer trail;
	/// <summary>
	/// Set at the start of a Car1 hit and cleared by every outcome the player survives. While it is
	/// true, CarSide contacts are ignored until ResetDead.
	/// </summary>
	private bool isDead = false;

	/// <summary>
	/// Player._playerManager must already be set when this Awake runs, since it is cached only
	/// here. The trail starts off and the speed starts at 160.
	/// </summary>
	void Awake () {
		gridManager = this;
		playerRef = Player._playerManager;
		prevPos = transform.position;
		if(trail.enabled)
			trail.enabled = false;
		DefaultSpeed();
	}
	
	void OnDestroy() {
		Destroy(gridManager);
		gridManager = null;
	}

	public void Start () {
		lookAtDir = new Vector3();
	}
	
	/// <summary>
	/// True only for vertical input; horizontal input alone returns false.
	/// </summary>
	public bool CheckingInput () {
		if(input.y != 0){
			return true;
		}
		return false;
	}
	
	public bool isNoInput () {
		if(input == Vector2.zero)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public void DefaultSpeed () {
		this.moveSpeed = 160;
	}
	
	public void ResetDead () {
		isDead = false;
	}
	
	/// <summary>
	/// Adds boostSpeed, then caps at 210 in haste mode or 200 otherwise; e.g. 160 plus 50 gives 200
	/// without haste. No floor is applied here.
	/// </summary>
	public void BoostMoveSpeed (float boostSpeed) {
		this.moveSpeed += boostSpeed;
		if(this.moveSpeed > 210 && hasteMode == true) {
			this.moveSpeed = 210;
		} else if(this.moveSpeed > 200 && hasteMode == false){
			this.moveSpeed = 200;
		}	
	}
	
	/// <summary>
	/// A max combo keeps the trail on unless isReset forces it off.
	/// </summary>
	public void DisableTrail (bool isReset = false) {
		if(!DropManager.dropInstance.isMaxCombo() || isReset) {
			trail.enabled = false;
		}
	}
	
	public void EnableTrail () {
		trail.enabled = true;
	}
	
	/// <summary>
	/// Acts only when the haste state changes, so repeated calls add or remove the 10 once. e.g.
	/// 205 rises to 210 on entry, and 165 drops to 160 on exit. Leaving haste also turns the trail
	/// off unless a max combo keeps it.
	/// </summary>
	public void Haste (bool isHaste) {
		if(isHaste == true && hasteMode == false) {
			hasteMode = true;
			moveSpeed += 10;
			if(moveSpeed > 210) {
				moveSpeed = 210;
			}
			trail.enabled = true;
		} else if(hasteMode == true && isHaste == false) {
			hasteMode = false;
			moveSpeed -= 10;
			if(moveSpeed <= 160) {
				moveSpeed = 160;
			}
			DisableTrail();
		}
	}
	
	/// <summary>
	/// Same one-shot pattern with the 120 leap bonus; e.g. 160 becomes 280, which no cap here
	/// limits, and returns to 160 on release.
	/// </summary>
	public void LeapBoost (bool isBoost) {
		if(isBoost == true && didLeap == false) {
			didLeap  = true;
			this.moveSpeed += leapBoost;
		} else if (didLeap == true && isBoost == false){
			didLeap = false;
			moveSpeed -= leapBoost;
			if(moveSpeed <= 160) {
				moveSpeed = 160;
			}
		}
	}
	
	public void UpdatePrevPos(Vector3 tempVect) {
		prevPos = tempVect;
	}

	public void Update () {
		// Nothing happens while the player forbids movement or a step is still running.
		if(playerRef.DisablePlayerMove()){
			return;
		}
		if(isMoving == false)
		{
			//Player controlled movement using pre-determined Swipe class. Default movement is controlled using touch.
			input = new Vector2(Swipe._swipe.touchPos.x, Swipe._swipe.touchPos.y);
			
			// Keeps only the larger swipe axis, and on a tie drops x; e.g. (-5,2) becomes (-5,0)
			// and (3,3) becomes (0,3).
			if(allowDiagonals == false)
			{
				if(Mathf.Abs(input.x) > Mathf.Abs(input.y))
				{
					input.y = 0;
				}
				else
				{
					input.x = 0;
				}
			}
			// Facing is set before the zero check, so a blocked direction turns the player without
			// starting a step.
			RotateAndBounds();
			if(input != Vector2.zero){
				StartCoroutine(move(transform));
			}else if(playerIdleFlag == true) {
					StopMotion();
			}
		}
	}
	
	/// <summary>
	/// Plays the hit sound and sets input to (1,1), so move's signs are positive. A push with
	/// negative x gives DeathLeft and positive x gives DeathRight, both at speed 30. A zero x
	/// leaves pMode and speed as they were.
	/// </summary>
	public void Death (Vector2 pushBackForce) {
		SFXHandler.sfx.Play("HitByCar", 0, false, false);
		input = new Vector2(Vector3.one.x,Vector3.one.y);
		trail.enabled = true;
		
		if(pushBackForce.x < 0) {
			pMode = playerMode.DeathLeft;
			moveSpeed = 30;
		} else if(pushBackForce.x > 0) {
			pMode = playerMode.DeathRight;
			moveSpeed = 30;
		}
		// Stopping any running step first leaves the new move coroutine as the only one driving
		// the transform.
		StopAllCoroutines();
		StartCoroutine(move(transform));
	}
	
	public void PushBack (Vector2 pushBackForce) {
		// The force is stored only as non-zero input; in PushBack mode move ignores it and returns
		// to prevPos.
		input = pushBackForce;
		pMode = playerMode.PushBack;
		StopAllCoroutines();
		StartCoroutine(move(transform));
	}
	
	/// <summary>
	/// Launches the player two cells sideways. A forced side on the player wins over the
	/// direction's sign, and a zero direction with no force keeps the current pMode. A non-zero dir
	/// sets the look offset to dir times 90 on x.
	/// </summary>
	public void ShorukenHit (Vector3 direction, int dir = 0) {
		input = new Vector2(Vector3.one.x,Vector3.one.y);
		if(playerRef.forceLeft) {
			pMode = playerMode.ShorukenLeft;
		} else if(playerRef.forceRight) {
			pMode = playerMode.ShorukenRight;
		} else if(direction.x < 0) {
			pMode = playerMode.ShorukenLeft;
		} else if(direction.x > 0) {
			pMode = playerMode.ShorukenRight;
		}

		if(dir != 0){
			lookAtDir = (new Vector3((dir*90),0,0));
		}
		StopAllCoroutines();
		StartCoroutine(move(transform));
	}

	//if input, set the look direction for the movement and block it at the bounds.
	private void RotateAndBounds () {
		// Vertical input is checked before horizontal, and a blocked side zeroes input so Update
		// starts no step.
		if(input != Vector2.zero)
		{
			if(input.y < 0)
			{
				lookAtDir = new Vector3 (0, 0, -90);
				if(playerRef.canMoveBot == false) {
					input = Vector2.zero;
				}
			}
			else if(input.y > 0)
			{
				lookAtDir = new Vector3 (0, 0, 90);
				if(playerRef.canMoveTop == false) {
					input = Vector2.zero;
				}
			}
			else if(input.x > 0)
			{
				lookAtDir = new Vector3 (90, 0, 0);
				if(playerRef.canMoveRight == false) {
					input = Vector2.zero;
				}
			}
			else if(input.x < 0)
			{
				lookAtDir = new Vector3(-90, 0, 0);
				if(playerRef.canMoveLeft == false) {
					input = Vector2.zero;
				}
			}
		}
	}

	/// <summary>
	/// Each frame t grows by deltaTime times moveSpeed over gridSize times factor. e.g. at speed
	/// 160, gridSize 1 and a 1/60 s frame, t reaches about 2.7 on the first frame, so a Walk step
	/// ends in one frame. Vector3.Lerp clamps t past 1 to the end point.
	/// </summary>
	public IEnumerator move(Transform transform)
	{
		if(pMode == playerMode.Walk) {
			playerRef.PlayAnimation("Walk");
		}

		isMoving = true;
		startPosition = transform.position;
		t = 0;
		if(pMode == playerMode.Walk) {			
			if(gridOrientation == Orientation.Horizontal)
			{
				// Walk moves one gridSize per non-zero axis by its sign, along x and z here.
				endPosition = new Vector3(startPosition.x + System.Math.Sign(input.x) * gridSize, 
				                          startPosition.y, startPosition.z + System.Math.Sign(input.y) * gridSize);
				
				prevPos = transform.position;
			}
			else
			{
				endPosition = new Vector3(startPosition.x + System.Math.Sign(input.x) * gridSize, 
				                          startPosition.y + System.Math.Sign(input.y) * gridSize, 
				                          startPosition.z);
			}
		}else if(pMode == playerMode.ShorukenRight) {
			if(gridOrientation == Orientation.Horizontal)
			{
				// ShorukenHit sets input.x to 1, so this lands two cells to the right, and the
				// Left branch mirrors it.
				endPosition = new Vector3(startPosition.x + System.Math.Sign(input.x) * gridSize * 2, 
				                          startPosition.y, startPosition.z);
				
				prevPos = transform.position;
			}
			else
			{
				endPosition = new Vector3(startPosition.x + System.Math.Sign(input.x) * gridSize, 
				                          startPosition.y + System.Math.Sign(input.y) * gridSize, 
				                          startPosition.z);
			}
			transform.LookAt(endPosition + lookAtDir);
		}else if(pMode == playerMode.ShorukenLeft) {
			if(gridOrientation == Orientation.Horizontal)
			{
				endPosition = new Vector3(startPosition.x - System.Math.Sign(input.x) * gridSize * 2, 
				                          startPosition.y, startPosition.z);
				
				prevPos = transform.position;
			}
			else
			{
				endPosition = new Vector3(startPosition.x + System.Math.Sign(input.x) * gridSize, 
				                          startPosition.y + System.Math.Sign(input.y) * gridSize, 
				                          startPosition.z);
			}
			transform.LookAt(endPosition + lookAtDir);
		}else if(pMode == playerMode.DeathRight) {
			if(gridOrientation == Orientation.Horizontal)
			{
				// With input.x set to 1 by Death, the player flies 20 cells right and 10 up, and
				// DeathLeft mirrors the x. Only the horizontal layout sets an end point for these
				// modes.
				endPosition = new Vector3(startPosition.x + System.Math.Sign(input.x) * gridSize * 20,
				                          startPosition.y + System.Math.Sign(input.x) * gridSize * 10, 
				                          startPosition.z);
			}
		}else if(pMode == playerMode.DeathLeft) {
			if(gridOrientation == Orientation.Horizontal)
			{
				endPosition = new Vector3(startPosition.x - System.Math.Sign(input.x) * gridSize * 20, 
				                          startPosition.y + System.Math.Sign(input.x) * gridSize * 10, 
				                          startPosition.z);
			}
		}else if(pMode == playerMode.PushBack) {
			// Push-back returns to the position saved before the last step.
			endPosition = prevPos;
			playerRef.PlayIdle();
		}
		
		if(pMode == playerMode.Walk) {
			// Walk faces its end point shifted by lookAtDir; e.g. a step up with (0,0,90) looks 90
			// units further along z.
			transform.LookAt(endPosition + lookAtDir);
		}

		//Treats diagonal distance as if it were a single line for consistency 
		if(allowDiagonals == true && correctDiagonalSpeed == true && input.x != 0 && input.y != 0)
		{
			// 0.7071 is about 1/√2, so a step spanning both axes keeps the same speed per unit
			// distance as a straight one.
			factor = 0.7071f;
		}
		else
		{
			factor = 1f;
		}
		
		while(t < 1f)
		{
			if(pMode == playerMode.DeathLeft || pMode == playerMode.DeathRight) {
				// Death flights gain 1 speed per frame, e.g. 30, 31, 32, and the raised speed
				// remains after the flight ends.
				this.moveSpeed += 1;
			}
			t += Time.deltaTime * (moveSpeed / gridSize) * factor;			
			transform.position = Vector3.Lerp(startPosition, endPosition, t);
			yield return null;
		}
		isMoving = false;

		if(playerRef.playerAnim.IsPlaying("Fall")){
			playerRef.PlayAnimation("Fall2");
		}
		// Unless Haste is the active power-up, any leap bonus is removed once the step lands.
		if(playerRef.powerUp != Player.PowerUp.Haste) {
			LeapBoost(false);
		}
		pMode = playerMode.Walk;
		playerIdleFlag = true;
		yield return 0;
	}
	
	private void StopMotion () {
		// Idle plays only in Walk mode and when the player allows it; otherwise the flag stays set
		// and Update asks again next frame.
		if(pMode == playerMode.Walk && playerRef.CanPlayIdle()) {
			playerRef.PlayIdle();
			playerIdleFlag = false;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// All contacts are ignored while the Ghost power-up is active or while isAlive() returns
		// true.
		if(playerRef.powerUp == Player.PowerUp.Ghost || playerRef.isAlive()) {
			return;
		}
		
		if(other.gameObject.tag == "Obstacle" && playerRef.powerDown == Player.PowerDown.None) {
			SFXHandler.sfx.Play("pushback",1, false);
			// Only PushBack mode matters for this force, because move sends the player to prevPos.
			Vector2 temp = new Vector2 (0, -0.015f);
			PushBack(temp);
		}else if(other.gameObject.tag == "KnockBack" && playerRef.powerDown == Player.PowerDown.None) {
			SFXHandler.sfx.Play("pushback",1, false);
			// The sound always plays, but the push-back happens only while input is non-zero.
			if(input != Vector2.zero) {
				Vector2 temp = new Vector2 (0, -0.015f);
				PushBack(temp);
			}
		}else if(other.gameObject.tag == "Car1") {
			isDead = true;
			Car carRef = other.transform.parent.GetComponent<Car>();
			// Hitting a car whose object name contains "Bat" records batcar session progress,
			// whatever happens next.
			if(carRef.gameObject.name.Contains("Bat")){
				if(PlayerProfile.profileInstance != null)
				PlayerProfile.profileInstance.SetSessionProgress("batcar", string.Empty ,1);
			}
			// Cop ignores the car entirely; nothing further runs.
			if(playerRef.powerUp == Player.PowerUp.Cop) {
				isDead = false;
				return;
			} else if (playerRef.powerUp != Player.PowerUp.Hulk){
				DropManager.dropInstance.ResetCombo();
				// Biker absorbs only Heavy cars, and Gladiator absorbs any car. Either item is
				// used up and counted as tankCar progress, though the combo has already been
				// reset.
				if(carRef.carType == Car.CarType.Heavy && playerRef.GetItem() == Player.ItemsInvent.Biker) {
					if(PlayerProfile.profileInstance != null) {
						PlayerProfile.profileInstance.SetSessionProgress("tankCar", string.Empty, 1);
					}
					playerRef.SetItem(Player.ItemsInvent.None);
					isDead = false;
					return;
				} else if(playerRef.GetItem() == Player.ItemsInvent.Gladiator) {
					if(PlayerProfile.profileInstance != null) {
						PlayerProfile.profileInstance.SetSessionProgress("tankCar", string.Empty, 1);
					}
					playerRef.SetItem(Player.ItemsInvent.None);
					isDead = false;
					return;
				}
				playerRef.transform.LookAt(other.transform.position);
				Vector2 temp = new Vector2(0,0);
				// The death flight follows the car's direction. A car with neither direction still
				// gets Accident but no flight, and isDead stays true.
				if(carRef._direction == Car.CarDirection.Left) {
					temp = new Vector2 (-1, 0);
					playerRef.EnableDeath (temp);
					Death(temp);
				} else if(carRef._direction == Car.CarDirection.Right) {
					temp = new Vector2 (1, 0);
					playerRef.EnableDeath (temp);
					Death(temp);
				}
				carRef.Accident();
			} else if(playerRef.powerUp == Player.PowerUp.Hulk) {
				isDead = false;
				if(carRef._direction == Car.CarDirection.Left) {
					ParticleManager.pManager.AccidentEffect(transform.position);
					UIManager.manager.CamScreenShake();
					CarGarage.carGarage.FlyCarFly(other.transform.parent.gameObject, "Right");
				} else if(carRef._direction == Car.CarDirection.Right) {	
					ParticleManager.pManager.AccidentEffect(transform.position);
					UIManager.manager.CamScreenShake();
					CarGarage.carGarage.FlyCarFly(other.transform.parent.gameObject, "Left");
				}
			}
		}  else if(other.gameObject.tag == "CarSide" && isDead == false) {
			// Side contacts are fatal to no one: Hulk throws the car, and anything else resets the
			// combo and pushes back.
			if(playerRef.powerUp == Player.PowerUp.Hulk){
				Car carSide = other.transform.parent.GetComponent<Car>();
				if(carSide._direction == Car.CarDirection.Left) {
					CarGarage.carGarage.FlyCarFly(other.transform.parent.gameObject, "Right");
				} else if(carSide._direction == Car.CarDirection.Right) {
					CarGarage.carGarage.FlyCarFly(other.transform.parent.gameObject, "Left");
				}
			} else {
				DropManager.dropInstance.ResetCombo();
				Vector2 temp = new Vector2 (0, -0.015f);
				PushBack(temp);	
				return;
			}
		}
	}

}
