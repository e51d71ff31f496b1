/*
 * Drives the menus and in-game UI and acts as the hub other scripts reach through the static
 * manager field. Main-menu navigation is tracked in mainState and gated by canClick. In-game
 * pausing, restart and quit confirmation run on gameState and, on pause or resume, set
 * GameManager.isGamePaused and pause or resume cars and enemies. It also toggles sound through
 * SFXHandler, shows the power-up bar for the player's current power-up, and switches screen
 * effects on or off. Scene changes go through the "Loading" scene after the target name is stored
 * in PlayerProfile.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIManager : MonoBehaviour {
	public static UIManager manager;
	
	/// <summary>
	/// Only Game, Restart and MainMenu let InitPauseMenu open the pause menu. Confirm and Restart
	/// tell ConfirmYes whether the dialog means quit or restart.
	/// </summary>
	public enum GameState
	{
		Game = 0,
		Pause,
		Restart,
		DontPause,
		MainMenu,
		Confirm,
	}
	
	/// <summary>
	/// State of the UI
	/// </summary>
	public enum MainMenuState
	{
		/// <summary>
		/// CloseLevelSelection does nothing while in Transition or PopUp.
		/// </summary>
		TouchScreen = 0,
		MainMenu,
		LevelSelection,
		Transition,
		Store,
		MileStone,
		Level1,
		Level2,
		Level3,
		PopUp,
		Credits,
	}
	
	public GameObject	levelSelection;
	
	public GameObject	mainMenu;	
	public UILabel		goldSaved;
	public GameObject	goldCoin;
	public GameObject 	milestone;
	public GameObject 	milestonesNode;
	public GameObject 	store;
	public GameObject	iStore;
	public Animation[]	buttonAnims;
	public GameObject	smokeEffect;
	public GameObject	pauseMenu;
	
	public GameObject	confirmQuit;
	public GameObject	accidentReport;
	
	public UILabel		timerText;
	
	public GameObject	magic8ballScreen;
	
	public GameObject	powerUpBG;	
	
	public MainMenuState	mainState;
	
	// Power up power bar object
	public PowerUpEffect 	powerupEffect;
	
	public List<UIItem>		itemEquipButtons;
	public List<UIItem>		skinsEquipButtons;
	
	public MilestoneUnlock	triggerAchievemnt;

	public Animation		gameCam;

	public GameObject	joystickRight;
	public GameObject	joystickLeft;
	public GameObject	pacmanToggle;
	
	public GameObject[]	disableHUDlist;
	
	public MilestoneObject[] milestoneList;

	public UnlockLevel[] Levels;
	
	/// <summary>
	/// Starts true so tap-to-start is blocked until SetCanTouch clears it; the next mouse press
	/// then calls StartGame once.
	/// </summary>
	private bool isTouched = true;
	
	/// <summary>
	/// Starts in DontPause, so Escape and app pause do nothing until StateChange, ClosePauseMenu or
	/// UnFreezeGame moves it to another state.
	/// </summary>
	private GameState	gameState = GameState.DontPause;
	
	public GameObject timeSlowScreenEffect;
	public GameObject spookyScreenEffect;
	public GameObject magic8BallScreenEffect;
	public GameObject hulkScreenEffect;
	public GameObject policeScreenEffect;
	public GameObject GameStartObj;
	
	public GameObject powerUpBarAdrenaline;
	public GameObject powerUpBarSpooky;
	public GameObject powerUpBarTimeBender;
	public GameObject powerUpBarBulk;
	public GameObject powerUpBarCop;
	
	public GameObject exitPanel;
	public GameObject rightPanel;
	
	public AudioSource levelBG;
	public TweenVolume bgFadein;

	public GameObject sfxOn;
	public GameObject sfxOff;
	
	public GameObject highScoreEffect;
	
	public Credits creditsAnim;
	public CreditsButton creditsButtonAnim;
	public CreditsBackButton creditsBackButtonAnim;
	
	
	private void Awake() {
		manager = this;
	}
	
	private void OnDestroy() {
		// Clears the restart flag that Restart and RestartConfirm set.
		PlayerPrefs.SetInt("restartGame",0);
		Destroy(manager);
		manager = null;
	}
	
	public Animation storeBackButton;
    public CloseCallAnim closeCall;

	
	public void StopBG()
	{
		// Lowers the music to 0.1 and stops the named sound channels. ResumeBG raises the music
		// back to 0.5.
		levelBG.volume = 0.1f;	
		SFXHandler.sfx.StopChannel("PowerLeft");
		SFXHandler.sfx.StopChannel("TimeLeft");
		SFXHandler.sfx.StopChannel("coincounter");
	}
	
	public void PlayCloseCall()
	{
		closeCall.PlayCloseCall();

	}

	public void StopCloseCall()
	{
		closeCall.StopCloseCall();
	}
	
	public void ResumeBG()
	{
		levelBG.volume = 0.5f;	
	}
	
	
	/// <summary>
	/// Gates every menu button handler; it stays false until EnableClick(true) is called.
	/// </summary>
	private bool canClick = false;
	
	public void EnableClick(bool click)
	{
		canClick = click;
	}
	
	public void NavigateToCredits()
	{
		// Credits can only be opened from the main menu state.
		if(mainState == MainMenuState.MainMenu && canClick)
		{
			UIPopUp.popUp.DontBuy();
			mainState = MainMenuState.Credits;
			mainMenu.animation.Play("ButtonClick");
		}
	}
	
	public void EnterCreditButton()
	{
		creditsButtonAnim.CreditsButtonEnter();
	}
	
	public void ExitCreditButton()
	{
		creditsButtonAnim.CreditsButtonExit();
	}
	
	public void CloseRightPanel()
	{
			
	}
	
	public void OpenCreditsScreen()
	{
		rightPanel.SetActive(false);
		creditsAnim.CreditsEnter();			
		creditsBackButtonAnim.CreditsButtonEnter();
	}	
	
	public void CloseCreditsScreen()
	{
		if(canClick)
		{
			// Reverses OpenCreditsScreen and returns the state to MainMenu so other buttons work
			// again.
			rightPanel.SetActive(true);
			
			creditsAnim.CreditsExit();			
			creditsBackButtonAnim.CreditsButtonExit();
			mainMenu.animation.Play("CameraZoomNoFlash");
			mainState = MainMenuState.MainMenu;
		}
	}	
	
	public void FadeIn()
	{
		levelBG.Play();
		// Enabling the TweenVolume component starts the fade on the music that was just started.
		bgFadein.enabled = true;
	}
	
	public void PlayGameStart()
	{
		GameStartObj.animation.Play("GameStart");
	}
	
	public void EnableMagicEffect(bool isEnable)
	{
		magic8BallScreenEffect.SetActive(isEnable);	
	}
	
	public void EnableHulkEffect(bool isEnable)
	{
		hulkScreenEffect.SetActive(isEnable);	
	}
	
	public void EnableCopEffect(bool isEnable)
	{
		policeScreenEffect.SetActive(isEnable);
	}
	
	public void EnableTimeSlow(bool isEnable)
	{
		timeSlowScreenEffect.SetActive(isEnable);
	}
	
	public void EnableSpookyEffect(bool isEnable)
	{
		spookyScreenEffect.SetActive(isEnable);
	}
	
	public void EnableHighEffect(bool isEnable)
	{
		highScoreEffect.SetActive(isEnable);
	}
	
	public void EnableJoystick(){
		pacmanToggle.SetActive(true);
	}
	
	public void DisableJoy(){
		pacmanToggle.SetActive(false);
		// Hiding the toggle also resets the joysticks through Swipe.
		Swipe._swipe.ResetJoys();
	}
	
	public void Swap(){
	}
	
	// Use this for initialization
	void Start () {
		// Takes the animation component from the main camera for CamScreenShake.
		gameCam = Camera.mainCamera.animation;
		
		// Syncs the sound icons with the saved mute flag; this needs SFXHandler.sfx to exist
		// already.
		if(SFXHandler.sfx.isGameMute())
		{
			SFXOff();
		}
		else
		{
			SFXOn();
		}
	}
	
	public void EnableMagic8Ball(bool enable){
		magic8ballScreen.SetActive(enable);
	}
	
	public void DisableHUD(){
		foreach(GameObject g in disableHUDlist){
			g.SetActive(false);
		}
	}
	
	public void EnableHUD(){
		foreach(GameObject g in disableHUDlist){
			g.SetActive(true);
		}
	}
	
	public void CamScreenShake(){
		// Each scene has its own shake clip; any scene not listed uses "ScreenShake".
		if(Application.loadedLevelName == "LevelCityStreet2") {			
			gameCam.Play("ScreenShake City");
		}
		else if(Application.loadedLevelName == "Highway") {
			gameCam.Play("ScreenShakeHighway");
		}
		else{
			gameCam.Play("ScreenShake");
		}
	}
	
	public void ButtonAnim()
	{
		levelSelection.animation.Play("LevelBack");
		
		foreach(Animation button in buttonAnims)
		{
			button.Play("LevelButtonBack");
		}
	}	
	
	public void TriggerAchievement(string txt, int type){
		triggerAchievemnt.Unlock(txt, type);
	}
	
	/// <summary>
	/// Simple touch for start game
	/// </summary>
	private void StartGame()
	{
		// Runs only in the MainMenu scene when clicks are allowed. It shows the gold counter,
		// fills it through LoadGold, zooms the camera out and moves to the MainMenu state.
		if(Application.loadedLevelName == "MainMenu" && canClick)
		{
			// Enable gold UI
			goldSaved.enabled = true;
			goldCoin.SetActive(true);
			
			SFXHandler.sfx.Play("logoImpact");
		
			// Load Gold	
			LoadGold();
		
			// Initiate camera zoom animation		
			mainMenu.animation.Play("CameraZoomOut");
			mainState = MainMenuState.MainMenu;
		}
	}
	
	/// <summary>
	/// Set main menu can touch state for starting the game
	/// </summary>
	public void SetCanTouch()
	{
		isTouched = false;
	}
	
	public void SFXOn()
	{
		// Updates both icons and the handler's mute state, which is also saved.
		sfxOff.SetActive(false);	
		sfxOn.SetActive(true);

		SFXHandler.sfx.ResumeSFX();
	}
	
	public void SFXOff()
	{
		sfxOff.SetActive(true);	
		sfxOn.SetActive(false);
		
		SFXHandler.sfx.PauseSFX();
	}
	
	
	// Update is called once per frame
	void Update () {
		// isTouched is set before StartGame, so holding or repeating taps cannot start the game
		// twice.
		if(Input.GetMouseButtonDown(0) && isTouched == false)
		{
			isTouched = true;
			StartGame();
			if(smokeEffect)
			{
				smokeEffect.SetActive(false);
			}
		}
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// In the main menu, Escape asks to quit from the MainMenu state and closes level
			// selection from LevelSelection; other states ignore it. In any other scene it tries
			// to open the pause menu.
			if(Application.loadedLevelName == "MainMenu")
			{
				// Let create a quit confirmation box
				if(mainState == MainMenuState.MainMenu)
				{
					// Quit confirmation
					UIPopUp.popUp.QuitConfirmation();
				}
				else if(mainState == MainMenuState.LevelSelection)
				{
					// Exit level selection
					CloseLevelSelection();
				}
			}
			else
			{
				InitPauseMenu();
			}
		}
		
	}
	
	public void InitPauseMenu() {
		// The state gate makes a second Escape while paused do nothing instead of closing the
		// menu. For example, from Game it pauses the game flag, cars and enemies, hides the HUD
		// and moves to Pause.
		if(gameState != GameState.DontPause && gameState != GameState.Confirm && gameState != GameState.Pause){
			pauseMenu.SetActive(true);
			gameState = GameState.Pause;
			GameManager.isGamePaused = true;
			CarGarage.carGarage.PauseCars();
			PauseNPC(true);
			DisableHUD();
		}
	}
	
	void OnApplicationPause() {
		// Reads no pause flag, so each call tries to open the pause menu outside the menu and
		// loading scenes, under the same state gate.
		if(Application.loadedLevelName != "MainMenu" && Application.loadedLevelName != "Loading"){
			InitPauseMenu();
		}
	}
	
	public void FreezeGame(){
		// Pauses the world like InitPauseMenu but shows no menu, leaves gameState alone and puts
		// the player in its idle animation.
		GameManager.isGamePaused = true;	
		Player._playerManager.PlayIdle();
		CarGarage.carGarage.PauseCars();
		PauseNPC(true);
	}
	
	private void PauseNPC(bool yes){
		// Skipped when no enemy spawn manager instance exists.
		if(EnemySpawnManager.enemyManager != null){
			EnemySpawnManager.enemyManager.PauseEnemy(yes);
		}
	}
	
	public void GoToMainMenu() {
		pauseMenu.SetActive(false);
		// Confirm makes ConfirmYes go to ToMainMenu.
		gameState = GameState.Confirm;
		confirmQuit.SetActive(true);
	}
	
	public void Restart() {
		// The flag is saved before the reload. LoadLevel completes later, so the lines after it
		// still run in this frame. The static pause flag carries over into the reloaded scene, so
		// it is cleared here, and the state goes back to DontPause.
		PlayerPrefs.SetInt("restartGame",1);
		Application.LoadLevel(Application.loadedLevelName);
		SFXHandler.sfx.StopAll();
		GameManager.isGamePaused = false;
		Reset();
	}
	
	public void RestartConfirm() {
		// Only allowed from the open pause menu; it swaps that menu for the shared confirmation
		// dialog in the Restart state.
		if(gameState == GameState.Pause){
			PlayerPrefs.SetInt("restartGame",1);
			pauseMenu.SetActive(false);
			gameState = GameState.Restart;
			confirmQuit.SetActive(true);
		}
	}
	
	public void Reset(){
		gameState = GameState.DontPause;
	}
	
	public void ConfirmYes() {
		if(gameState == GameState.Confirm){
			ToMainMenu();
		}
		else if(gameState == GameState.Restart) {
			Restart();	
		}
	}
	
	public void StateChange(GameState state) {
		gameState = state;
	}
	
	public void ToMainMenu() {
		SFXHandler.sfx.StopAll();
		// Stores the target scene in PlayerProfile and loads "Loading"; Level1 to Level3 use the
		// same pattern.
		PlayerProfile.profileInstance.SetLoadLevelName("MainMenu");
		Application.LoadLevel("Loading");
		GameManager.isGamePaused = false;
	}
	
	public void ConfirmClose() {
		// Cancelling the dialog returns to the pause menu rather than the game.
		gameState = GameState.Pause;
		confirmQuit.SetActive(false);
		pauseMenu.SetActive(true);
	}
	
	public void ClosePauseMenu() {
		// Undoes InitPauseMenu: resumes enemies, the game flag and cars, shows the HUD, and sets
		// Game so pausing works again.
		PauseNPC(false);
		gameState  = GameState.Game;
		pauseMenu.SetActive(false);
		GameManager.isGamePaused = false;
		CarGarage.carGarage.ResumeCars();
		EnableHUD();
	}
	
	public void UnFreezeGame(){
		// Acts only while the player is not alive. It resumes the world and slows the cars already
		// on the road.
		if(!Player._playerManager.isAlive()){
			PauseNPC(false);
			GameManager.isGamePaused = false;
			CarGarage.carGarage.ResumeCars();
			CarGarage.carGarage.SlowCurrentCars();
			gameState = GameState.Game;
		}
	}
	
	public void InitAccidentPage() {
		// The Highway scene uses its own report clip, and either way the game flag is paused.
		if(Application.loadedLevelName == "Highway"){
			accidentReport.animation.Play("ReportInHigh");
		}
		else{
			accidentReport.animation.Play("ReportIn");
		}
		GameManager.isGamePaused =  true;
	}
	
	public void CloseAccidentPage() {
		accidentReport.SetActive(false);
	}
	
	public void LoadGold() {
		if(goldSaved != null){
			// Concatenating with an empty string turns the stored gold amount into label text.
			goldSaved.text = string.Empty + PlayerProfile.profileInstance.LoadCurrentGold();
		}
	}
	
	public void LoadGame()
	{
		Application.LoadLevel("LevelNeighbourhood2");
	}
	
	public void LevelSelection()
	{
		if(canClick)
		{
			mainState	=	MainMenuState.LevelSelection;
			exitPanel.SetActive(false);
			rightPanel.SetActive(false);
			UIPopUp.popUp.DontBuy();
			mainMenu.animation.Play("ButtonClick");
		}
	}
	
	public void StoreScreen()
	{
		if(canClick)
		{
			mainState	=	MainMenuState.Store;
			storeBackButton.Play("StoreBack");
			exitPanel.SetActive(false);
			rightPanel.SetActive(false);
			UIPopUp.popUp.DontBuy();
			mainMenu.animation.Play("ButtonClick");
		}
	}
	
	public void CloseLevelSelection()
	{
		// Ignored during transitions and pop-ups, so Escape or the back button cannot interrupt
		// them.
		if(mainState != MainMenuState.Transition && mainState != MainMenuState.PopUp && canClick)
		{
			mainState	=	MainMenuState.MainMenu;
			ButtonAnim();
			foreach(UnlockLevel l in Levels){
				l.PopClose();
			}
		}
	}
	
	public void MilestonesOpen() {
		if(canClick)
		{
			mainState	=	MainMenuState.MileStone;
			UIPopUp.popUp.DontBuy();
			exitPanel.SetActive(false);
			rightPanel.SetActive(false);
			mainMenu.animation.Play("ButtonClick");
		}
	}
	
	public void MilestonesClose() {
		if(canClick)
		{
			mainState	=	MainMenuState.MainMenu;
			milestonesNode.SetActive(false);
			milestone.animation.Play("MilestoneBack");
		}
	}
	
	public void StoreClose()
	{
		if(canClick)
		{
			mainState	=	MainMenuState.MainMenu;
			storeBackButton.Play("StoreBackOut");
			UIPopUp.popUp.DontBuy();
			store.animation.Play("StoreOut");
		}
	}

	public void Level1()
	{
		if(mainState == MainMenuState.LevelSelection && canClick)
		{
			mainState = MainMenuState.Level1;
			// Load Level 1
			SFXHandler.sfx.Play("Tapforawesomeness",1);
			PlayerProfile.profileInstance.SetLoadLevelName("LevelNeighbourhood2");
			Application.LoadLevel("Loading");
		}
		
	}

	public void Level2()
	{
		// A level is unlocked when the PlayerPrefs key named after its scene holds 1; otherwise
		// only a log line is written.
		if(PlayerPrefs.GetInt("LevelCityStreet2") == 1 && mainState == MainMenuState.LevelSelection && canClick)
		{
			SFXHandler.sfx.Play("Tapforawesomeness",1);
			mainState = MainMenuState.Level2;
			// Load Level 2
			PlayerProfile.profileInstance.SetLoadLevelName("LevelCityStreet2");
			Application.LoadLevel("Loading");
		}
		else
		{
			Debug.Log("Not Unlocked");
		}
	}
	
	public void Level3()
	{
		if(PlayerPrefs.GetInt("Highway") == 1 && mainState == MainMenuState.LevelSelection && canClick)
		{
			SFXHandler.sfx.Play("Tapforawesomeness",1);
			mainState = MainMenuState.Level3;
			PlayerProfile.profileInstance.SetLoadLevelName("Highway");
			Application.LoadLevel("Loading");
		}
		else{
			Debug.Log("Not Unlocked");
		}
	}
	
	public void SetTime(float currentTime, float maxTime){
		float time = currentTime;
		// The cast drops the fraction toward zero, so 12.9 shows "12" and -0.5 shows "0".
		int fivepc = (int)time;
		timerText.text =  fivepc + string.Empty;
	}
	
	public void EnablePowerUp() {
		// Exactly one bar is shown for the five handled power-ups. Any other value leaves the bars
		// as they are, but the bar animation still plays.
		if(Player._playerManager.powerUp == Player.PowerUp.Cop){
			powerUpBarCop.SetActive(true);
			powerUpBarBulk.SetActive(false);
			powerUpBarSpooky.SetActive(false);
			powerUpBarAdrenaline.SetActive(false);
			powerUpBarTimeBender.SetActive(false);
		}
		else if(Player._playerManager.powerUp == Player.PowerUp.Ghost){
			powerUpBarCop.SetActive(false);
			powerUpBarBulk.SetActive(false);
			powerUpBarSpooky.SetActive(true);
			powerUpBarAdrenaline.SetActive(false);
			powerUpBarTimeBender.SetActive(false);
		}
		else if(Player._playerManager.powerUp == Player.PowerUp.Haste){
			powerUpBarCop.SetActive(false);
			powerUpBarBulk.SetActive(false);
			powerUpBarSpooky.SetActive(false);
			powerUpBarAdrenaline.SetActive(true);
			powerUpBarTimeBender.SetActive(false);
		}
		else if(Player._playerManager.powerUp == Player.PowerUp.SlowMo){
			powerUpBarCop.SetActive(false);
			powerUpBarBulk.SetActive(false);
			powerUpBarSpooky.SetActive(false);
			powerUpBarAdrenaline.SetActive(false);
			powerUpBarTimeBender.SetActive(true);
		}
		else if(Player._playerManager.powerUp == Player.PowerUp.Hulk){
			powerUpBarCop.SetActive(false);
			powerUpBarBulk.SetActive(true);
			powerUpBarSpooky.SetActive(false);
			powerUpBarAdrenaline.SetActive(false);
			powerUpBarTimeBender.SetActive(false);
		}
		powerUpBG.animation.Play("PowerUpBar");
	}
	
	public void PlayPowerUpEndingAnimation()
	{
		// This keeps repeated calls from restarting the scale animation every time.
		if(!powerUpBG.animation.IsPlaying("PowerUpScale"))
		{
			powerUpBG.animation.Play("PowerUpScale");
		}
	}
	
	public void DisablePowerUp(bool playAnim = true){
		
		powerUpBarCop.SetActive(false);
		powerUpBarBulk.SetActive(false);
		powerUpBarSpooky.SetActive(false);
		powerUpBarAdrenaline.SetActive(false);
		powerUpBarTimeBender.SetActive(false);

		// Pass false to hide the bars without playing the exit animation.
		if(playAnim)
		{
			powerUpBG.animation.Play("PowerUpBarOut");
		}
	}
	
	public void ItemsEquipButton(UIItem equipped){
		// A button that is not active in the hierarchy changes nothing. Otherwise every other
		// button in the list gets SwitchButtons, and the pressed one is left alone.
		if(!equipped.gameObject.activeInHierarchy){
			return;
		}
		foreach(UIItem it in itemEquipButtons){
			if(it == equipped){
				continue;
			}
			else{
				it.SwitchButtons();
			}
		}
	}
	
	public void SkinsEquipButton(UIItem equipped){
		if(!equipped.gameObject.activeInHierarchy){
			return;
		}
		// Works the same way as ItemsEquipButton, but for the skin buttons.
		foreach(UIItem it in skinsEquipButtons){
			if(it == equipped){
				continue;
			}
			else{
				it.SwitchButtons();
			}
		}
	}
}
