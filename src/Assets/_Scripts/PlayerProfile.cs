/*
 * Keeps the player's gold, owned items and equipped items in PlayerPrefs, and keeps achievement
 * counters in a SimpleDictionary that is loaded from and saved under "rdx". Awake makes the first
 * instance a scene-persistent singleton and runs Init, which reads the stored values into fields.
 * Owned items are one concatenated string tested by substring, and equipment is a "head,skin"
 * pair. SetSessionProgress adds to several counters per event and calls SetAchievement once a
 * threshold is reached; SetAchievement records each achievement once and notifies UIManager and
 * SFXHandler. Analytics sessions start on Start and resume, and end on pause and quit.
 */
using UnityEngine;

public class PlayerProfile : MonoBehaviour {

	public static PlayerProfile profileInstance;
	/// <summary>
	/// Two comma-separated slots, head then skin; "0" marks an empty slot, and EquipItem needs both
	/// entries present.
	/// </summary>
	public string currentEquip = "0,0";
	
     private int gold;
	
	private float updateCounter = -1;	
	
	private float movementSpeedBonus;
	
	/// <summary>
	/// Item names appended with no separator, so any name found inside the string by Contains
	/// counts as owned.
	/// </summary>
	public string invent;
	
	/// <summary>
	/// Read only in Init: isReset wipes every PlayerPrefs key, and cheatGold then writes 100000
	/// gold before it is loaded.
	/// </summary>
	public bool isReset;
	public bool cheatGold;
	
	private int tempSilverCoinCount;
	private int tempGoldCoinCount;
	private int tempWalletCount;
	private int tempCoinBagCount;
	
	private string loadLevelName;
	
	/// <summary>
	/// Kept in memory and written to storage only on pause and quit.
	/// </summary>
	private SimpleDictionary achievements;
	
	/// <summary>
	/// Only the first instance runs Init and the setup below. Later copies destroy their GameObject
	/// and return early, so they never reload achievements or touch the frame-rate and touch
	/// settings.
	/// </summary>
	void Awake() {
		if(profileInstance == null) {
			profileInstance = this;
			Init();
        }
		else {
			Destroy(this.gameObject);
			return;
		}
		DontDestroyOnLoad(this.gameObject);
			Input.multiTouchEnabled = true;
			Application.targetFrameRate = 300;
		
		achievements = new SimpleDictionary();
		achievements.Load("rdx");
	}
	
	void Start() {
		StartFlurry();
	}
	
	private void StartFlurry() {
		FlurryAgent.Instance.onStartSession("YOUR_FLURRY_API_KEY");
	}

	private void EndFlurry() {
		FlurryAgent.Instance.onEndSession();
	}
	


	/// <summary>
	/// Because this object survives scene loads, the name stored here is still readable after the
	/// next level loads.
	/// </summary>
	public string GetLoadLevelName() {
		return loadLevelName;
	}
	
	public void SetLoadLevelName(string name) {
		loadLevelName = name;
	}
	
	/// <summary>
	/// Pausing ends the analytics session and saves achievements; resuming only restarts the
	/// session.
	/// </summary>
	void OnApplicationPause(bool isPause) {
		if (isPause)
		{
			EndFlurry();
			achievements.Save("rdx");
			
        }
        else
		{
			StartFlurry();
        }	    
	}
	
	/// <summary>
	/// Gives a free head item and equips it. Random.Range(0,9999999)%100+1 yields 1..100, so the
	/// first five items each take 18 values and the last takes 10. For example, 12345 gives 45+1 =
	/// 46, which picks "cyclops" and returns "Anti-Spray Googles". If the picked item is already
	/// owned, nothing is rerolled and an empty string is returned. The returned names contain the
	/// words PopUpText.InitPopUp matches.
	/// </summary>
	public string ItemDrop()
	{
		int randomDrop = (Random.Range(0,9999999))%100+1;
		if(randomDrop > 0 && randomDrop <=18)
		{
			if(!invent.Contains("bikerhelm")){
					BuyItem("bikerhelm", 0);
					EquipItem("bikerhelm");
				return "Voltron";
			}
		}
		else if(randomDrop > 18 && randomDrop <=36)
		{
			if(!invent.Contains("gladitor")){
					BuyItem("gladitor", 0);
					EquipItem("gladitor");
			return "Gladitor";
			}
		}
		else if(randomDrop > 36 && randomDrop <=54)
		{
			if(!invent.Contains("cyclops")){
					BuyItem("cyclops", 0);
					EquipItem("cyclops");
			return "Anti-Spray Googles";
			}
		}
		else if(randomDrop > 54 && randomDrop <=72)
		{
			if(!invent.Contains("n7")){
					BuyItem("n7", 0);
					EquipItem("n7");
			return "Antonio Bandana";
			}
		}
		else if(randomDrop > 72 && randomDrop <=90)
		{
			if(!invent.Contains("bucket")){
					BuyItem("bucket", 0);
					EquipItem("bucket");
			return "Shock Proof Jacket";
			}
		}
		else
		{
			if(!invent.Contains("sucker")){
					BuyItem("sucker", 0);
					EquipItem("sucker");
			return "Suction X 9000";
			}
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Order matters: the wipe runs before the cheat write, and both run before gold is loaded, so
	/// the loaded value reflects them. PlayerPrefs returns "" for missing string keys, hence the
	/// "0,0" default.
	/// </summary>
	private void Init(){
		if(isReset) {
			PlayerPrefs.DeleteAll();
		}
		
		if(cheatGold) {
			SaveCurrentGold( 100000);
		}
		
		gold = LoadCurrentGold();
		
		currentEquip = PlayerPrefs.GetString("Equips");
		
		if(currentEquip == string.Empty) {
			currentEquip = "0,0";
		}
		
    	movementSpeedBonus = 0;
	
		invent = PlayerPrefs.GetString("Inventory");
	}
	
	/// <summary>
	/// Names containing "skin" replace the second slot and everything else replaces the head. For
	/// example, "0,0" with "bikerhelm" becomes "bikerhelm,0", which is persisted immediately.
	/// </summary>
	public void EquipItem(string itemName) {
		string[] str = currentEquip.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
		string tempHead = str[0];
		string tempSkin = str[1];
		
		if(itemName.Contains("skin")) {
			tempSkin = itemName;
		}
		else {
			tempHead = itemName;
		}
		
		currentEquip = tempHead + "," + tempSkin;
		PlayerPrefs.SetString("Equips", currentEquip);
		
	}
	
	/// <summary>
	/// Checks only the head slot. With no argument, it reports whether anything other than "0" is
	/// worn there.
	/// </summary>
	public bool IsWearingItem(string itemName = ""){
		
		string[] str = currentEquip.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
		string tempHead = str[0];
		
		if(itemName == string.Empty) {
			if(tempHead != "0"){
				return true;
			}
			return false;
		}
		
		if(tempHead == itemName){
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Gold is reloaded from PlayerPrefs rather than taken from the cached field, then reduced by
	/// cost and written with SetInt directly, so SaveCurrentGold's zero floor does not apply here.
	/// A cost of 0 (as in ItemDrop) just grants the item.
	/// </summary>
	public void BuyItem(string itemName, int cost) {		
			invent += itemName; 
			
			gold = LoadCurrentGold() - cost;
			PlayerPrefs.SetInt("Gold",gold);
			
			PlayerPrefs.SetString("Inventory", invent);
			UIManager.manager.LoadGold();
	}
	
	public bool IsPowerUpUpgraded(string powerName) {
		
		if(invent.Contains(powerName)){
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Replace swaps every occurrence of the name for "0", so later Contains checks fail. The item
	/// is unequipped whether or not it was owned.
	/// </summary>
	public void ResetComsumable(string itemName){
		if(invent.Contains(itemName)){			
			invent = invent.Replace(itemName, "0");			
			PlayerPrefs.SetString("Inventory", invent);
		}
		
		UnEquipItem(itemName);
		
	}
	
	/// <summary>
	/// Replacing with "0" rather than removing keeps the two-slot shape, for example "bikerhelm,0"
	/// becomes "0,0".
	/// </summary>
	public void UnEquipItem(string itemName) {
		if(currentEquip.Contains(itemName)) {
			currentEquip = currentEquip.Replace(itemName, "0");
			PlayerPrefs.SetString("Equips", currentEquip);
			
		}
	}
	
	/// <summary>
	/// Negative or zero amounts are stored as 0; the cached gold field is not updated here.
	/// </summary>
	public void SaveCurrentGold( int curGold){
		if(curGold <= 0) {
			curGold = 0;
		}
		PlayerPrefs.SetInt("Gold", curGold);
	}
	
	public int LoadCurrentGold(){
		gold = PlayerPrefs.GetInt("Gold");
		return gold;
	}
	
	/// <summary>
	/// Clears PlayerPrefs only; in-memory fields and the achievements dictionary are left as they
	/// are.
	/// </summary>
	public void ResetProfile() {
		PlayerPrefs.DeleteAll();
	}
	
	/// <summary>
	/// The save happens before NewAchievementCount is cleared, so the cleared value is not written
	/// by this call. The singleton reference is then released.
	/// </summary>
	void OnApplicationQuit() {
		EndFlurry();
		achievements.Save("rdx");		
		achievements.Set("NewAchievementCount","");		
		Destroy(this.gameObject);
		profileInstance = null;
	}
	
	/// <summary>
	/// Fires at most once per type+levelName key, because the key is set to "1" and GetAchievement
	/// then returns non-zero. It increments AchievementCount and appends the key to
	/// NewAchievementCount with no separator. For example, bashCar with "SR" stores key
	/// "bashCarSR".
	/// </summary>
	private void SetAchievement(string type,string levelName,string milestoneName, int milestoneCategory) {
		if(GetAchievement(type,levelName)==0) {
			achievements.Set(type + levelName,"1");
			int tempCount;
			if(achievements.Get("AchievementCount")== string.Empty) {
				tempCount = 0;
			}
			else {
				tempCount = int.Parse(achievements.Get("AchievementCount"));
			}
			
			tempCount++;
			achievements.Set("AchievementCount",tempCount + "");	
			
			string milestoneCode = achievements.Get("NewAchievementCount");
			milestoneCode = milestoneCode + type + levelName;
			achievements.Set("NewAchievementCount",milestoneCode + "");
			
			UIManager.manager.TriggerAchievement(milestoneName,milestoneCategory);
			
			SFXHandler.sfx.Play("achievement", 0f, false, false);
		}
	}
	
	public int GetAchievementCount() {
		if(achievements.Get("AchievementCount")== string.Empty) {
				return 0;
			}
		
		return int.Parse(achievements.Get("AchievementCount"));
	}
	
	/// <summary>
	/// Each call adds val to three counters: "session"+type+levelName (level-specific thresholds),
	/// "session"+type (run-independent totals), and "session"+type+"SR" (reset per run). Each
	/// else-if chain can award at most one achievement per call. Example: silverCoins on "Highway"
	/// at 96 plus 5 gives 101, which is ≥100 and awards "Deep Pockets".
	/// </summary>
	public void SetSessionProgress(string type, string levelName, int val) {
		int tempCount;
		if(achievements.Get("session" + type + levelName)== string.Empty) {
			tempCount = val;
		}
		else {
			tempCount = int.Parse(achievements.Get("session" + type + levelName)) + val;
		}
		achievements.Set("session" + type + levelName,tempCount + "");
		
		if(levelName == "LevelNeighbourhood2") {			
			if(type == "closeCall" && tempCount >= 5) {
				SetAchievement(type,levelName,"Nick of time", 1);
			}
			else if(type == "bashCar" && tempCount >= 25) {				
				SetAchievement(type,levelName,"Bulk smash!", 1);
			}
			else if(type == "silverCoins" && tempCount >= 50) {				
				SetAchievement(type,levelName,"Oh so shiny!", 1);
			}
			else if(type == "goldCoins" && tempCount >= 50) {				
				SetAchievement(type,levelName,"All that glitters", 1);
			}
			else if(type == "coinBags" && tempCount >= 10) {				
				SetAchievement(type,levelName,"Walter Bag'gins", 1);
			}
			else if(type == "wallet" && tempCount >= 15) {				
				SetAchievement(type,levelName,"Big bucks", 1);
			}
			else if(type == "killBully" && tempCount >= 1000) {	
			}
		}
		else if(levelName == "LevelCityStreet2") {			
			if(type == "closeCall" && tempCount >= 15) {
				SetAchievement(type,levelName,"Close call!", 2);
			}
			else if(type == "bashCar" && tempCount >= 35) {				
				SetAchievement(type,levelName,"Fly away", 2);
			}
			else if(type == "silverCoins" && tempCount >= 75) {				
				SetAchievement(type,levelName,"Pretty penny", 2);
			}
			else if(type == "goldCoins" && tempCount >= 75) {				
				SetAchievement(type,levelName,"Gold digger", 2);
			}
			else if(type == "coinBags" && tempCount >= 20) {				
				SetAchievement(type,levelName,"Stashed", 2);
			}
			else if(type == "wallet" && tempCount >= 30) {				
				SetAchievement(type,levelName,"Bundle of Joy", 2);
			}
			else if(type == "killBully" && tempCount >= 10) {				
				SetAchievement(type,levelName,"Bully patrol", 2);
			}
		}
		else if(levelName == "Highway") {			
			if(type == "closeCall" && tempCount >= 25) {
				SetAchievement(type,levelName,"Slipster", 3);
			}
			else if(type == "bashCar" && tempCount >= 50) {				
				SetAchievement(type,levelName,"The Beast!!", 3);
			}
			else if(type == "silverCoins" && tempCount >= 100) {				
				SetAchievement(type,levelName,"Deep Pockets", 3);
			}
			else if(type == "goldCoins" && tempCount >= 100) {				
				SetAchievement(type,levelName,"El dorado", 3);
			}
			else if(type == "coinBags" && tempCount >= 30) {				
				SetAchievement(type,levelName,"Hot streak", 3);
			}
			else if(type == "wallet" && tempCount >= 50) {				
				SetAchievement(type,levelName,"High stakes", 3);
			}
			else if(type == "killBully" && tempCount >= 15) {				
				SetAchievement(type,levelName,"Get even", 3);
			}
		}
		
		// Counter without a level name; its achievements use an empty levelName, so their keys are
		// the bare type.
		if(achievements.Get("session" + type)== string.Empty) {
			tempCount = val;
		}
		else {
			tempCount = int.Parse(achievements.Get("session" + type)) + val;
		}
		achievements.Set("session" + type,tempCount + "");
		
		if(type == "silverCoins" && tempCount >= 1000) {
			SetAchievement(type,string.Empty,"Silver surge", 3);
		}
		else if(type == "goldCoins" && tempCount >= 500)  {
			SetAchievement(type,string.Empty,"Gold mongerer", 3);
		}
		else if(type == "coinBags"&& tempCount >= 100)  {
			SetAchievement(type,string.Empty,"Robbin' hood", 3);
		}
		else if(type == "wallet" && tempCount >= 200)  {
			SetAchievement(type,string.Empty,"Show me the money", 3);
		}
		else if(type == "salute" && tempCount >= 1)  {
			SetAchievement(type,string.Empty,"Bad to the bone", 3);
		}
		else if(type == "tankBully" && tempCount >= 1)  {
			SetAchievement(type,string.Empty,"Tough luck", 3);
		}
		else if(type == "smooch" && tempCount >= 1)  {
			SetAchievement(type,string.Empty,"Mr. Lova lova", 3);
		}
		else if(type == "tankCar" && tempCount >= 1)  {
			SetAchievement(type,string.Empty,"Headstrong", 3);
		}
		else if(type == "beggarGift" && tempCount >= 1)  {
			SetAchievement(type,string.Empty,"Breaking bad", 3);
		}
		else if(type == "fatman" && tempCount >= 1)  {
			SetAchievement(type,string.Empty,"Clash of heroes!", 3);
		}
		else if(type == "batcar" && tempCount >= 1)  {
			SetAchievement(type,string.Empty,"Ta na na na...", 3);
		}
		
		// A second chain for types that ResetSessionProgress zeroes each run, plus survive5, which
		// FailSurvive zeroes.
		if(type == "medKits" && tempCount >= 10) {
			SetAchievement(type,string.Empty,"The Medic", 3);
		}
		else if(type == "tiredBully" && tempCount >= 5)  {
			SetAchievement(type,string.Empty,"Escape Artist", 3);
		}
		else if(type == "evadeBeggar" && tempCount >= 5)  {
			SetAchievement(type,string.Empty,"Dodger", 3);
		}
		else if(type == "survive5" && tempCount >= 1)  {
			SetAchievement(type,string.Empty,"Survivor", 3);
		}
		
		// The "SR" counter is zeroed by ResetSessionProgress, so these thresholds must be reached
		// within one run.
		if(achievements.Get("session" + type + "SR")== string.Empty) {
			tempCount = val;
		}
		else {
			tempCount = int.Parse(achievements.Get("session" + type + "SR")) + val;
		}
		achievements.Set("session" + type + "SR",tempCount + "");
		
		if(type == "bashCar" && tempCount >= 30) {
			SetAchievement(type,"SR","The Great Bash",3);
		}
		else if(type == "silverCoins" && tempCount >= 100)  {
			SetAchievement(type,"SR","Silver lining",3);
		}
		else if(type == "goldCoins" && tempCount >= 100)  {
			SetAchievement(type,"SR","Golden God",3);
		}
	}
	
	public void FailSurvive(){
		achievements.Set("sessionsurvive5" , "" + 0);
	}
	
	/// <summary>
	/// Only the listed keys restart; closeCall is reset just for the currently loaded level, and
	/// other per-level counters keep accumulating.
	/// </summary>
	public void ResetSessionProgress() {
		achievements.Set("sessioncloseCall"+ Application.loadedLevelName ,"" + 0);
		achievements.Set("sessionmedKits" , "" + 0);
		achievements.Set("sessiontp" , "" + 0);
		achievements.Set("sessionevadeBeggar" , "" + 0);
		achievements.Set("sessiontiredBully" , "" + 0);
		
		achievements.Set("sessionbashCarSR" , "" + 0);
		achievements.Set("sessionsilverCoinsSR" , "" + 0);
		achievements.Set("sessiongoldCoinsSR" , "" + 0);
	}
	
	/// <summary>
	/// Returns 0 when the key is absent, otherwise the stored number, which SetAchievement sets to
	/// 1.
	/// </summary>
	public int GetAchievement(string type,string levelName) {
		string milestoneCode = type + levelName;
		int tempCount;
		if(achievements.Get(milestoneCode) == string.Empty) {
			tempCount = 0;
		}
		else {
			tempCount = int.Parse(achievements.Get(milestoneCode));
		}
		return tempCount;
	}
	
	/// <summary>
	/// Takes a full dictionary key, for example "sessionbashCarSR", and reads an absent key as 0.
	/// </summary>
	public int GetMilestoneProgress(string milestoneCode) {
		if(achievements.Get(milestoneCode) == string.Empty) {
			return 0;
		}
		return int.Parse(achievements.Get(milestoneCode));
	}
	
	/// <summary>
	/// Returns the raw stored string, for example the concatenated codes under NewAchievementCount.
	/// </summary>
	public string GetMilestone(string milestoneCode) {
		return achievements.Get(milestoneCode);
	}

}
