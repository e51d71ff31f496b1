/*
 * Drives the combo multiplier display. ActivateCombo swaps the multiplier object, the
 * gratification sprite and the player's aura particle when a new multiplier string arrives, and
 * DeactivateCombo resets them all. The last string and the aura instance persist between calls, so
 * a repeat of the same string only advances ComboAnim's 10X sound countdown. Start publishes this
 * instance through the static comboManager.
 */
using UnityEngine;

public class ComboText : MonoBehaviour {

	public static ComboText comboManager;

	public ComboAnim comboGratAnim;
	public Animation comboMulAnim;

	public bool isAlreadyActive;

	public GameObject combo3x;
	public GameObject combo5x;
	public GameObject combo8x;
	public GameObject combo10x;

	string currentStr;

	GameObject streakParticle;

	void Start () {
		comboManager = this;
		streakParticle = null;
	}

	void OnDestroy(){
		Destroy(comboManager);
		comboManager = null;
	}

	public void ActivateCombo ( string comboMultiplier ) {

		//If combo is the same from last iteration power up to the next one
		if(currentStr == comboMultiplier){
			isAlreadyActive = true;
			comboGratAnim.Play10XGrat();
		}
		else{
			isAlreadyActive = false;
		}

		//Reset Previous Objects
		if(!isAlreadyActive){

			combo3x.SetActive(false);
			combo5x.SetActive(false);
			combo8x.SetActive(false);
			combo10x.SetActive(false);

			Destroy(streakParticle);
			streakParticle = null;

			currentStr = comboMultiplier;

			// Gives 0, 1 or 2, which is used as the index into every ComboAnim list, so each list
			// needs at least three entries.
			int rand = Random.Range(0,99999999) % 3;

			comboMulAnim.Play("ComboAnim");
			comboMulAnim.PlayQueued("ComboFlicker");
			comboGratAnim.SetGratification(comboMultiplier,rand);

			comboGratAnim.animation.Play("ComboTextAnim");
		}

		// Combo Multipliers 
		if(comboMultiplier.Contains("3") && !isAlreadyActive){
			combo3x.SetActive(true);

			streakParticle = Instantiate (Resources.Load ("player_streak1aura")) as GameObject;
			streakParticle.transform.parent = Player._playerManager.transform;
			// Parenting the aura to the player keeps it 4 units above the player's origin as the
			// player moves.
			streakParticle.transform.localPosition = Vector3.zero + new Vector3 (0.0f, 4.0f, 0.0f);

			isAlreadyActive = true;
			combo3x.SetActive(true);
		}
		else if(comboMultiplier.Contains("5") && !isAlreadyActive){
			combo5x.SetActive(true);

			streakParticle = Instantiate (Resources.Load ("player_streak2aura")) as GameObject;
			streakParticle.transform.parent = Player._playerManager.transform;
			streakParticle.transform.localPosition = Vector3.zero + new Vector3 (0.0f, 4.0f, 0.0f);

			isAlreadyActive = true;
		}
		else if(comboMultiplier.Contains("8") && !isAlreadyActive){
			combo8x.SetActive(true);
			
			streakParticle = Instantiate (Resources.Load ("player_streak2aura")) as GameObject;
			streakParticle.transform.parent = Player._playerManager.transform;
			streakParticle.transform.localPosition = Vector3.zero + new Vector3 (0.0f, 4.0f, 0.0f);

			isAlreadyActive = true;
		}
		else if(comboMultiplier.Contains("10") && !isAlreadyActive){
			combo10x.SetActive(true);

			streakParticle = Instantiate (Resources.Load ("player_streak3aura")) as GameObject;
			streakParticle.transform.parent = Player._playerManager.transform;
			streakParticle.transform.localRotation = Quaternion.identity;
			streakParticle.transform.localPosition = Vector3.zero + new Vector3 (0.0f, 4.0f, 0.0f);

			isAlreadyActive = true;
		}
		Player._playerManager.BoostWalkAnimSpeed();
	}

	//Cool down from gratification
	public void ComboEnding ( ) {
		// The IsPlaying check stops repeated calls from restarting the clip from its start.
		if(!comboMulAnim.IsPlaying("ComboAnimEnd")){
			comboMulAnim.Play("ComboAnimEnd");
		}
	}
	
	//Combo Break
	public void ComboBreak ( ) {
		if(!comboMulAnim.IsPlaying("ComboAnimDrop")){
			comboMulAnim.Play("ComboAnimDrop");
		}
	}
	
	// Default Everything
	public void DeactivateCombo ( bool isComboBreaker = false) {
		GridMove.gridManager.DisableTrail(true);
		PlayerItems.itemManager.GoNormalForm();
		//combo failure proof
		if(isComboBreaker){
			ComboBreak();
		}
		else{
			combo3x.SetActive(false);
			combo5x.SetActive(false);
			combo8x.SetActive(false);
			combo10x.SetActive(false);
			comboMulAnim.Stop();
		}

		Destroy(streakParticle);
		streakParticle = null;

		isAlreadyActive = false;
		// A null string makes the next ActivateCombo treat any multiplier as new, even the one
		// that was just cleared.
		currentStr = null;
		GridMove.gridManager.DefaultSpeed();
		Player._playerManager.BoostWalkAnimSpeed ();
	}
}
