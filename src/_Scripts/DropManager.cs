/*
 * Tracks the coins earned in a session and spawns coin and powerup pickups. CashCounter adds each
 * pickup's value to sessionValue, multiplied by a combo counter that rises per pickup up to 10 and
 * drops to zero when dropCombotimer runs out, while Update rolls the HUD label up toward
 * sessionValue. DropStuff picks a coin pattern from LevelManager's cumulative percentage bands and
 * places it at a special location or at a pavement position taken from dropLocationList.
 * PowerUpDrop places a powerup at a pavement position once its timer runs out with no powerup
 * active. Reset moves the session total into prevSessionValue, which AddMoney adds to the saved
 * gold.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake and cleared in OnDestroy and OnDisable.
	/// </summary>
	public static DropManager dropInstance;
	public UILabel labelText;
	public Animation coinAnim;
	/// <summary>
	/// Pickups still expected from the last drop; SetDropCoinCount adds to it, and reaching exactly
	/// zero in DecreaseCoinCount triggers the next drop.
	/// </summary>
	public int dropCoinCount;
	
	/// <summary>
	/// Real total for the session; displayCounter is the number shown, which trails it.
	/// </summary>
	private int sessionValue;
	private int displayCounter;
	private int prevSessionValue;
	/// <summary>
	/// -1 means the label is not rolling; otherwise it holds seconds since the last step. The
	/// interval is far below one frame, so the label steps once per frame.
	/// </summary>
	private float chingChingChing=-1;
	private float chingChingChingTimer = 0.00025f;
	
	public float minWaitBeforeDrop = 5f;
	public float maxWaitBeforeDrop = 10f;
	private float currentWaitBeforeDrop;
	private float maxDrops = 5f;
	public float timer = 0f;
	/// <summary>
	/// Seconds left in the combo; each pickup adds 2, capped at 6.
	/// </summary>
	public float dropCombotimer = 0f;
	public int dropComboCounter = 0;
	
	public int suctionCounter = 0;
	
	/// <summary>
	/// The first powerup drop waits 30 seconds; later waits are random between the min and max
	/// below.
	/// </summary>
	public float powerUpWaitBeforeDrop = 30f;
	public float powerUpminWaitBeforeDrop = 5f;
	public float powerUpmaxWaitBeforeDrop = 10f;
	private float powerUptimer = 0f;
	private float powerDownWaitBeforeDrop = 30f;
	public float powerDowntimer = 0f;
	public float powerDownminWaitBeforeDrop = 5f;
	public float powerDownmaxWaitBeforeDrop = 10f;
	
    public GameObject[] pavementDropLocationList;
    public GameObject[] roadDropLocationList;
	public GameObject[] specialDropLocationList;
	
	/// <summary>
	/// Free pavement positions; GetDropPos removes the one it returns, and AddDropPos puts one
	/// back.
	/// </summary>
	public List<Vector3> dropLocationList;
	private int dropPos;
	public PoolingManager poolManagerCache;

	// Use this for initialization
	void Awake () {
		dropInstance = this;
		Init();
	}

	void Start () {
	}
	
	void OnDestroy() {
		Destroy(dropInstance);
		dropInstance = null;
	}
	
	/// <summary>
	/// Adds to the count rather than replacing it.
	/// </summary>
	public void SetDropCoinCount(int count){
		dropCoinCount += count;
	}
	
	public void DecreaseCoinCount(){
	
		dropCoinCount--;
		if(dropCoinCount == 0){
			dropCoinCount = 0;
			DropStuff();
		}
	}
	
	/// <summary>
	/// Takes 5 coins, never going below zero, and shows the new total at once.
	/// </summary>
	public void StealGold(){
		sessionValue -= 5;
		if(sessionValue <= 0){
			sessionValue = 0;
		}
		labelText.text = sessionValue + string.Empty;
	}
	
	public void Bonus(int val){
		sessionValue +=val;
	}
	
	/// <summary>
	/// Picks a random entry and removes it, so it is not handed out twice until it is returned. On
	/// an empty list the modulo divides by zero and throws.
	/// </summary>
	public Vector3 GetDropPos(){
		dropPos = Random.Range(0,9999999)% dropLocationList.Count;

		Vector3 retVal = dropLocationList[dropPos];
		dropLocationList.Remove(dropLocationList[dropPos]);
		return retVal;
	}
	
	public void AddDropPos(Vector3 go){
		dropLocationList.Add(go);
	}

	/// <summary>
	/// Collects every object tagged Pavement; this runs from Awake.
	/// </summary>
	public void Init( ) {
		dropLocationList = new List<Vector3>();
        pavementDropLocationList = GameObject.FindGameObjectsWithTag("Pavement");
		ResetLists();
	}
	
	/// <summary>
	/// Rebuilds the free list from the pavement objects' local positions, dropping any positions
	/// taken or added since.
	/// </summary>
	public void ResetLists() {
		dropLocationList.Clear();
		foreach(GameObject drops in pavementDropLocationList){
			dropLocationList.Add(drops.transform.localPosition);
		}
	}
	
	/// <summary>
	/// Bonus values skip the combo and suction logic and are added flat.
	/// </summary>
	public void CashCounter(int dValue, bool isBonus=false){
		chingChingChing=0;
		SFXHandler.sfx.Play("CoinCollect",0.2f);
		if(!SFXHandler.sfx.IsPlaying("coincounter")) {
			SFXHandler.sfx.Play("coincounter",0.2f,true);
		}
		coinAnim.Play("CoinHUD");
		if(isBonus)
		{
			sessionValue +=dValue;
			labelText.text = displayCounter + string.Empty;
			SFXHandler.sfx.Play("bought");
			return;
		}
		//calculate suctioncounter
		if(Player._playerManager.GetItem() == Player.ItemsInvent.Suction && Player._playerManager.powerUp == Player.PowerUp.None)
		{
			// Every 50th pickup made while holding suction with no powerup resets the count and
			// destroys the item.
			suctionCounter++;
			if(suctionCounter >= 50)
			{
				suctionCounter = 0;
				PlayerItems.itemManager.DestroySuction();
			}
		}

		dropComboCounter++;
		if(dropComboCounter >10)
		{
			dropComboCounter = 10;
		}
		// Each pickup also boosts movement speed and extends the combo window.
		GridMove.gridManager.BoostMoveSpeed(4f);
		dropCombotimer += 2f;
		if(dropCombotimer > 6f)
		{
			dropCombotimer = 6f;
		}
		// Combo text shows at 3, 5, 8 and 10; because the counter stays capped at 10, every later
		// pickup repeats the level-10 effects.
		if(dropComboCounter == 3)
		{
			ComboText.comboManager.ActivateCombo((dropComboCounter+"X"));
		}else if(dropComboCounter == 5)
		{
			ComboText.comboManager.ActivateCombo((dropComboCounter+"X"));
		}else if(dropComboCounter == 8)
		{
			ComboText.comboManager.ActivateCombo((dropComboCounter+"X"));
		}else if(dropComboCounter == 10)
		{
			GridMove.gridManager.EnableTrail();
			PlayerItems.itemManager.GoSuperSaiyan();
			ComboText.comboManager.ActivateCombo((dropComboCounter+"X"));
		}
		// Example: a value of 10 collected as the third pickup of a combo adds 30.
		if(dropComboCounter != 0)
		{
			sessionValue +=dValue*dropComboCounter;
		}else{
			sessionValue +=dValue;
		}
		// Only the displayed value is written here; Update rolls it up to the new total.
		labelText.text = displayCounter + string.Empty;
	}
	
	/// <summary>
	/// Ends the session: the total moves to prevSessionValue for SessionMoney and AddMoney.
	/// </summary>
	public void Reset(){
		prevSessionValue=sessionValue;
		sessionValue=0;
		labelText.text = prevSessionValue + string.Empty;
	}
	
	public int GetSessionValue() {
		return sessionValue;
	}
	
	public void BustedReset() {
		sessionValue = 0;
	}
	
	/// <summary>
	/// Must run after Reset, since it adds prevSessionValue; each call adds it again.
	/// </summary>
	public void AddMoney(){
		int val = PlayerProfile.profileInstance.LoadCurrentGold() + prevSessionValue;
		PlayerProfile.profileInstance.SaveCurrentGold(val);
	}
	
	public int SessionMoney() {
		return prevSessionValue;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(GameManager.isGamePaused)
			return;
		
		// Steps the label by 4 per tick. Example: showing 98 with a total of 100 shows 102 for one
		// tick, then the next tick sets it to 100 and stops the counter sound.
		if(chingChingChing!=-1) {
			chingChingChing+=Time.deltaTime;
				
			if(chingChingChing>chingChingChingTimer) {
				chingChingChing = 0;
				
				if(displayCounter < sessionValue) {
					displayCounter += 4;
					labelText.text = displayCounter + string.Empty;
				} 
				
				else if(displayCounter >= sessionValue) {
					SFXHandler.sfx.StopChannel("coincounter");
					displayCounter = sessionValue;
					labelText.text = displayCounter + string.Empty;
					chingChingChing = -1;
				}
			}
		}
		// With 1.5 seconds or less left on a combo of at least 3, ComboEnding is called every
		// frame; at zero the combo resets.
		dropCombotimer -= Time.deltaTime;
		if(dropCombotimer <=1.5 && dropCombotimer >0 && dropComboCounter >=3)
		{
			ComboText.comboManager.ComboEnding();
		}
		if(dropCombotimer <= 0)
		{
			dropCombotimer = 0;
			if(dropComboCounter != 0)
			{
				dropComboCounter = 0;
				ComboText.comboManager.DeactivateCombo(false);
			}
		}
		// The powerup timer only advances while no powerup is active.
		if(Player._playerManager.powerUp == Player.PowerUp.None)
		{
			powerUptimer += Time.deltaTime;
			if(powerUptimer > powerUpWaitBeforeDrop)
			{
				PowerUpDrop();
			}
		}
	}
	
	public void ResetCombo()
	{
		dropCombotimer = 0;
		dropComboCounter = 0;
		ComboText.comboManager.DeactivateCombo(true);
	}
	
	public bool isMaxCombo()
	{
		if(dropComboCounter == 10)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Does nothing while the player reports alive, without a LevelManager, or while pickups from
	/// the last drop remain.
	/// </summary>
	public void DropStuff()
	{
    	if(Player._playerManager.isAlive() || dropInstance == null 
		   ||LevelManager.levelManager == null || dropCoinCount>0)
			return;
		
		GameObject clone = null;
		// cc runs from 1 to 100 and is matched against cumulative bands, each running from the
		// previous threshold up to but not including the next; anything at or above
		// percentageOfWallet gives GoldCoinZingzag.
		int cc = Random.Range(1,99999999) % 100 + 1;
			if(cc >= 1 && cc <LevelManager.levelManager.percentageOfGold4square)
			{
				clone = poolManagerCache.Load("Gold4square");
			}else if(cc >= LevelManager.levelManager.percentageOfGold4square 
			         && cc <LevelManager.levelManager.percentageOfGoldCoin)
			{
				clone = poolManagerCache.Load("GoldCoin");
			
			}else if(cc >= LevelManager.levelManager.percentageOfGoldCoin 
			         && cc <LevelManager.levelManager.percentageOfCoinBag)
			{
				clone = poolManagerCache.Load("CoinBag");
			}else if(cc >= LevelManager.levelManager.percentageOfCoinBag 
			         && cc <LevelManager.levelManager.percentageOfGoldCoin3)
			{
				clone = poolManagerCache.Load("GoldCoin3");
			}else if(cc >= LevelManager.levelManager.percentageOfGoldCoin3 
			         && cc <LevelManager.levelManager.percentageOfGoldCoin4)
			{
				clone = poolManagerCache.Load("GoldCoin4");
			}else if(cc >= LevelManager.levelManager.percentageOfGoldCoin4 
			         && cc <LevelManager.levelManager.percentageOfMix4Square)
			{
				clone = poolManagerCache.Load("Mix4Square");
			}else if(cc >= LevelManager.levelManager.percentageOfMix4Square 
			         && cc <LevelManager.levelManager.percentageOfMixCoin4)
			{
				clone = poolManagerCache.Load("MixCoin4");
			}else if(cc >= LevelManager.levelManager.percentageOfMixCoin4 
			         && cc <LevelManager.levelManager.percentageOfMixZigzag)
			{
				clone = poolManagerCache.Load("MixZigzag");
			}else if(cc >= LevelManager.levelManager.percentageOfMixZigzag 
			         && cc <LevelManager.levelManager.percentageOfSilverCoin)
			{
				clone = poolManagerCache.Load("SilverCoin");
			}else if(cc >= LevelManager.levelManager.percentageOfSilverCoin 
			         && cc <LevelManager.levelManager.percentageOfSilverCoin3)
			{
				clone = poolManagerCache.Load("SilverCoin3");
			}else if(cc >= LevelManager.levelManager.percentageOfSilverCoin3 
			         && cc <LevelManager.levelManager.percentageOfSilverCoin4)
			{
				clone = poolManagerCache.Load("SilverCoin4");
			}else if(cc >= LevelManager.levelManager.percentageOfSilverCoin4 
			         && cc <LevelManager.levelManager.percentageOfSilverFoursquare)
			{
				clone = poolManagerCache.Load("SilverFoursquare");
			}else if(cc >= LevelManager.levelManager.percentageOfSilverFoursquare 
			         && cc <LevelManager.levelManager.percentageOfSilverZigZag)
			{
				clone = poolManagerCache.Load("SilverZigZag");
			}else if(cc >= LevelManager.levelManager.percentageOfSilverZigZag 
			         && cc <LevelManager.levelManager.percentageOfWallet)
			{
				clone = poolManagerCache.Load("Wallet");
			}else if(cc >= LevelManager.levelManager.percentageOfWallet)
			{
				clone = poolManagerCache.Load("GoldCoinZingzag");
			}else{
				Debug.LogError("Sorry");
				return;
			}
		
		// Multiples patterns go to a random special location, shifted left by 8 or 24 units (mv is
		// 1 or 3), 6 up and 20 forward.
		if(clone.tag == "Multiples")
		{
			int mv = Random.Range(0,9999999) % 2 + 1;
			if(mv == 2)
			{
				mv = 3;
			}
			int sLo = Random.Range(0,9999999) % specialDropLocationList.Length;
			clone.transform.localPosition = specialDropLocationList[sLo].transform.localPosition + new Vector3(-8*mv,3f*2f,20f);
		}else{
			int isSpecial = Random.Range(0,9999999) % specialDropLocationList.Length;
			int specialPercentage = Random.Range(0,9999999) % 100;
			// Other pickups use a special location for rolls 0 to 35, about 36% of the time,
			// shifted left by 20 or 60; otherwise they take a free pavement position raised 6
			// units.
			if(specialPercentage<=35)
			{
				int mv = Random.Range(0,9999999) % 2 + 1;
				if(mv == 2)
				{
					mv = 3;
				}
				clone.transform.localPosition = specialDropLocationList[isSpecial].transform.localPosition + new Vector3(-20*mv,3f*2f,20f);
			}else{
				clone.transform.localPosition = GetDropPos()+ new Vector3(0, 3f*2f, 0);
			}
		}
		
		currentWaitBeforeDrop = Random.Range(minWaitBeforeDrop,maxWaitBeforeDrop);
		timer = 0f;
		// Turning the pooled object off and on reruns its OnEnable even if it was already active.
		clone.SetActive(false);
		clone.SetActive(true);

	}
	
	/// <summary>
	/// Returns without resetting powerUptimer while the player reports alive, so Update retries
	/// each frame.
	/// </summary>
	public void PowerUpDrop()
	{
		GameObject clone = null;
		if(Player._playerManager.isAlive())
			return;
		// cc runs from 1 to powerUpPercentage; the Hulk band includes its upper bound, and a roll
		// outside every band only restarts the wait.
		int cc = Random.Range(1,99999999) % LevelManager.levelManager.powerUpPercentage + 1;

			if(cc >= 1 && cc <LevelManager.levelManager.percentageOfEnergyDrink)
			{
				clone = poolManagerCache.LoadPower("MedKit");
			}else if(cc >= LevelManager.levelManager.percentageOfEnergyDrink 
			         && cc <LevelManager.levelManager.percentageOfMaxPayne)
			{
				clone = poolManagerCache.LoadPower("MaxPayne");
			}else if(cc >= LevelManager.levelManager.percentageOfMaxPayne 
			         && cc <LevelManager.levelManager.percentageOfEtheral)
			{
				clone = poolManagerCache.LoadPower("Etheral");
			}else if(cc >= LevelManager.levelManager.percentageOfEtheral 
			         && cc <LevelManager.levelManager.percentageOfCop)
			{
				clone = poolManagerCache.LoadPower("Cop");
			}else if(cc >= LevelManager.levelManager.percentageOfCop
			         && cc <=LevelManager.levelManager.percentageOfBulk)
			{
				clone = poolManagerCache.LoadPower("Hulk");
			}else{
				powerUptimer = 0f;
				return;
			}

		// Takes a pavement position out of the free list and raises it 3 units.
		clone.transform.localPosition = GetDropPos()+ new Vector3(0, 3f, 0);
		powerUpWaitBeforeDrop = Random.Range(powerUpminWaitBeforeDrop,powerUpmaxWaitBeforeDrop);
		powerUptimer = 0f;

		clone.SetActive(false);
		clone.SetActive(true);


	}
	
	void OnDisable() {
		dropInstance = null;
	}
}
