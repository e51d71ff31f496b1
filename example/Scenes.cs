// The engine's part for the game's scenes: builds each scene that the code loads by name, with the
// project's own scripts on blank placeholder objects and their fields set as the scene sets them,
// and registers the blank prefabs and sound clips that Resources.Load asks for.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Scene objects are made under roots that stay inactive until Build has set every field, and then
/// all of them are switched on at once.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Holds the roots made by the Build in progress. It is cleared after activation, so the next
	/// Build starts empty.
	/// </summary>
	static readonly List<GameObject> roots = new List<GameObject>();

	/// <summary>
	/// Start registers each name as an AudioClip of that name, so a Resources.Load for it finds a
	/// clip.
	/// </summary>
	public static readonly string[] Sounds = {
		"8ballfinish", "8ballroll", "BeggarCoinBag", "Best record", "Cheer", "CoinCollect", "HitByCar", "PowerLeft",
		"Tapforawesomeness", "TimeLeft", "achievement", "beggerspotted", "bought", "busted", "coincounter", "cop spotted",
		"dogbarking", "electric", "girlpower", "grabem'all", "hulkgrowl", "hulksmash_2", "logoImpact", "medicalreport",
		"oldmanmumbling", "playerhit", "playerwhistle", "police whistle", "powerup", "powerupbang_1", "pushback", "ready",
		"red set go", "roadkillxtreme", "set", "skateboardkidsound", "specialpowerup", "spray", "thugspotted", "timesup",
		"tires", "whip_whoosh", "Awesome", "Sweet", "Wicked" };

	/// <summary>
	/// CoinSet works out the coin count, tag and coin types from these names, so a new name must
	/// fit its rules.
	/// </summary>
	public static readonly string[] CoinSets = {
		"Gold4square", "GoldCoin", "CoinBag", "GoldCoin3", "GoldCoin4", "Mix4Square", "MixCoin4", "MixZigzag", "SilverCoin",
		"SilverCoin3", "SilverCoin4", "SilverFoursquare", "SilverZigZag", "Wallet", "GoldCoinZingzag" };

	/// <summary>Starts the program: the engine builds scenes here, and the first scene loads.</summary>
	public static void Start(string firstScene = "Splash")
	{
		// The loader and the clips must be in place before LoadLevel, which builds the first scene
		// through Build.
		Engine.LevelLoader = Build;
		foreach (string sound in Sounds) Engine.Register(sound, new AudioClip(sound));
		Application.LoadLevel(firstScene);
	}

	public static void Build(string name)
	{
		// Any name other than these three builds the gameplay level, so every level name gets the
		// same layout.
		if (name == "Splash") Splash();
		else if (name == "MainMenu") MainMenu();
		else if (name == "Loading") Loading();
		else Level();
		// Activating only now means no object goes live while its fields are still unset.
		foreach (GameObject root in roots) root.SetActive(true);
		roots.Clear();
	}

	// ---- building blocks ----

	static GameObject Root(string name, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.SetActive(false);
		roots.Add(go);
		return go;
	}

	/// <summary>
	/// Under a root, a child marked active only goes live when Build switches the root on.
	/// </summary>
	static GameObject Child(GameObject parent, string name, bool active = true, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

	/// <summary>
	/// Blank closes this over a field's type at run time, since the type is only known through
	/// reflection.
	/// </summary>
	static readonly MethodInfo addComponent = typeof(GameObject).GetMethod("AddComponent");

	/// <summary>Fills each empty engine or NGUI field with a blank child object named after the field.</summary>
	static T Blank<T>(T script, params string[] except) where T : Component
	{
		// Only public instance fields are filled. A field that is already set, named in except, or
		// of a type from outside the engine's assembly (the project's scripts, lists, strings) is
		// left as it is, so callers set those themselves.
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			Type type = f.FieldType;
			if (f.GetValue(script) != null || Array.IndexOf(except, f.Name) >= 0 || type.Assembly != typeof(GameObject).Assembly) continue;
			// A GameObject field gets an active child, and a Component field gets a child carrying
			// that component. Transform is skipped because every object already has one, and other
			// engine types such as Vector3 stay as they are.
			if (type == typeof(GameObject)) f.SetValue(script, Child(script.gameObject, f.Name));
			else if (type.IsSubclassOf(typeof(Component)) && type != typeof(Transform))
				f.SetValue(script, addComponent.MakeGenericMethod(type).Invoke(Child(script.gameObject, f.Name), null));
		}
		return script;
	}

	/// <summary>
	/// Blank makes its children active, so callers use this afterwards to start those objects
	/// hidden.
	/// </summary>
	static void Hide(params GameObject[] objects) { foreach (GameObject go in objects) go.SetActive(false); }

	static UILabel Label(GameObject parent, string name, string text = "")
	{
		UILabel label = Add<UILabel>(Child(parent, name));
		label.text = text;
		return label;
	}

	static List<string> Repeat(string line, int count)
	{
		List<string> list = new List<string>();
		for (int i = 0; i < count; i++) list.Add(line);
		return list;
	}

	/// <summary>
	/// Only the main menu calls this. The level builds its own GameManager but no SFXHandler or
	/// PlayerProfile.
	/// </summary>
	static void Persistent()
	{
		GameObject sfx = Root("SFXHandler");
		Blank(Add<SFXHandler>(sfx));
		Add<PlayerProfile>(Root("PlayerProfile"));
		Add<GameManager>(Root("GameManager"));
	}

	static GameObject Camera()
	{
		// MainCamera is the tag that Camera.main looks for.
		GameObject cam = Root("Main Camera", "MainCamera");
		Add<Camera>(cam);
		Add<Animation>(cam);
		return cam;
	}

	// ---- the scenes ----

	static void Splash()
	{
		Blank(Add<Splash>(Root("Splash")));
	}

	static void Loading()
	{
		Loading loading = Add<Loading>(Root("Loading"));
		// Set here because Blank never fills lists.
		loading.loadTips = new List<string> { "Combo,Grab coins fast to multiply them", "Items,Helmets and jackets take a hit for you", "Cars,Slow-mo slows the traffic down" };
		Blank(loading);
		// Hidden after Blank, which made them as active children.
		Hide(loading.playGameButton, loading.tips, loading.gameTutor);
	}

	static void MainMenu()
	{
		Camera();
		Persistent();
		GameObject ui = Root("UI Root");
		UIManager manager = Add<UIManager>(ui);
		// A field assigned before its Blank call is kept rather than replaced, here and wherever a
		// field is set ahead of Blank.
		manager.mainMenu = Child(ui, "MainMenu");
		MainMenu menu = Blank(Add<MainMenu>(manager.mainMenu));
		Hide(menu.hud, menu.righthud);
		manager.levelSelection = Child(ui, "LevelSelection");
		Add<LevelSelection>(manager.levelSelection);
		// Needs the level anim objects that Blank made for the menu above.
		manager.buttonAnims = new[] { menu.level1Anim.animation, menu.level2Anim.animation, menu.level3Anim.animation };
		manager.milestone = Child(ui, "Milestones");
		Add<Milestone>(manager.milestone);
		manager.milestonesNode = Child(manager.milestone, "MilestonesNode");
		manager.milestoneList = new[] {
			Milestone(manager.milestonesNode, "closeCallLevelNeighbourhood2", "Nick of time"),
			Milestone(manager.milestonesNode, "silverCoinsLevelNeighbourhood2", "Oh so shiny!") };
		MilestoneProgress progress = Add<MilestoneProgress>(Child(manager.milestonesNode, "SilverProgress"));
		Add<UILabel>(progress.gameObject).text = "/50";
		progress.milestoneName = "sessionsilverCoinsLevelNeighbourhood2";
		// The tests find this label by the name Count, so no other object in the scene may use
		// that name.
		Add<AchievementCount>(manager.milestone).achievementCountLabel = Label(manager.milestone, "Count");
		manager.store = Child(ui, "Store");
		Store(manager);
		// Only the level 2 and 3 buttons get an UnlockLevel. Level 1's button has none.
		manager.Levels = new[] { Unlock(menu.level2Anim, "LevelCityStreet2", 5000), Unlock(menu.level3Anim, "Highway", 10000) };
		for (int i = 1; i <= 3; i++)
		{
			HighScore high = Add<HighScore>(Child(manager.levelSelection, "HighScore" + i));
			high.levelIndex = i;
			high.text = Label(high.gameObject, "Text");
		}
		GameObject credits = Child(ui, "Credits");
		manager.creditsAnim = Blank(Add<Credits>(credits));
		manager.creditsButtonAnim = Blank(Add<CreditsButton>(Child(ui, "CreditsButton")));
		manager.creditsBackButtonAnim = Blank(Add<CreditsBackButton>(Child(credits, "CreditsBack")));
		Add<ExitGameScreen>(Child(ui, "Exit"));
		UIPopUp popUp = Blank(Add<UIPopUp>(Child(ui, "PopUp")));
		Hide(popUp.popUpWindow);
		// Runs after the fields set above, so those stay. The three excepted fields belong to the
		// level scene and stay null here.
		Blank(manager, "powerupEffect", "triggerAchievemnt", "closeCall");
		Hide(manager.goldCoin, manager.pauseMenu, manager.confirmQuit, manager.highScoreEffect, manager.sfxOn, manager.sfxOff);
		// goldSaved is switched off through enabled rather than hidden.
		manager.goldSaved.enabled = false;
	}

	static MilestoneObject Milestone(GameObject parent, string code, string header)
	{
		MilestoneObject milestone = Add<MilestoneObject>(Child(parent, header));
		milestone.milestoneCode = code;
		milestone.header = header;
		Blank(milestone, "labelCount");
		Hide(milestone.headerGO, milestone.labelGO);
		return milestone;
	}

	static UnlockLevel Unlock(GameObject button, string level, int cost)
	{
		// The script goes on the menu's level button itself, not on a child.
		UnlockLevel unlock = Add<UnlockLevel>(button);
		unlock.levelName = level;
		unlock.unlockCost = cost;
		Blank(unlock);
		Hide(unlock.unlockPopUp);
		return unlock;
	}

	static void Store(UIManager manager)
	{
		GameObject store = manager.store;
		// Blank runs first, since the items go under the pages it creates.
		StoreTabs tabs = Blank(Add<StoreTabs>(store));
		GameObject myGold = Child(store, "MyGold");
		Add<UILabel>(myGold);
		Add<MyGold>(myGold);
		manager.itemEquipButtons = new List<UIItem> { Item(tabs.itemPage, "bikerhelm", 500), Item(tabs.itemPage, "n7", 800) };
		manager.skinsEquipButtons = new List<UIItem> { Item(tabs.skinPage, "skinTuxedo", 1000), Item(tabs.skinPage, "skinzombie", 1500) };
		// Adrenaline is kept in no list. Cop alone gets a second-level item.
		Item(tabs.powerupPage, "Adrenaline", 300, true);
		UIItem cop = Item(tabs.powerupPage, "Cop", 400, true);
		cop.lvl2itemID = "police+";
		cop.lvl2itemCost = 900;
		cop.levelRequirement = "LevelCityStreet2";
		PowerUpLevel level = Add<PowerUpLevel>(cop.gameObject);
		level.powerUplvl2Name = "Cop";
		level.powerUplvl3Name = "police+";
		level.lvlTxt = Label(cop.gameObject, "Level", "Lvl 1");
		// Leaves the item tab in front: the active item tab and the item page stay on, while the
		// other pages are hidden.
		Hide(tabs.itemTabInActive, tabs.skinTabActive, tabs.powerupTabActive, tabs.skinPage, tabs.powerupPage);
	}

	static UIItem Item(GameObject page, string id, int cost, bool powerUp = false)
	{
		GameObject go = Child(page, id);
		UIItem item = Add<UIItem>(go);
		item.itemID = id;
		item.itemCost = cost;
		item.lvl2itemID = string.Empty;
		if (powerUp)
		{
			// Power-ups get an upgrade button instead of equip buttons, so their three equip
			// fields stay null.
			item.buyButton2 = Child(go, "BuyButton2");
			Add<UILabel>(Child(item.buyButton2, "Background"));
			Label(item.buyButton2, "Label", "Upgrade");
			Blank(item, "equipButton", "unEquipButton", "equipped");
			Hide(item.lvl2Go, item.lvl3Go, item.enableItem);
			return item;
		}
		// Set before Blank so these names are used, not the field names.
		item.equipButton = Child(go, "_EquipButton");
		item.unEquipButton = Child(go, "_UnequipButton");
		Blank(item);
		EquipButton equip = Add<EquipButton>(item.equipButton);
		EquipButton unEquip = Add<EquipButton>(item.unEquipButton);
		// The two buttons point at each other and share the item's equipped object. That object
		// exists only after Blank.
		equip.otherButton = item.unEquipButton;
		unEquip.otherButton = item.equipButton;
		equip.equipButton = unEquip.equipButton = item.equipped;
		Hide(item.equipped, item.equipButton, item.unEquipButton, item.buyButton, item.enableItem);
		return item;
	}

	static void Level()
	{
		Camera();
		Add<GameManager>(Root("GameManager"));
		Root("LookAtMe");
		LevelAssets();
		// 6 rows of 21 spots (x from -200 to 200 in steps of 20) give 126 pavement objects.
		GameObject ground = Root("Ground");
		// A drop spot on each grid cell of the pavement rows below and above the lanes
		foreach (int z in new[] { -40, -20, 0, 100, 120, 140 })
			for (int x = -200; x <= 200; x += 20)
				Child(ground, "Pavement", true, "Pavement").transform.localPosition = new Vector3(x, 0, z);
		foreach (string edge in new[] { "Top", "Bot", "Left", "Right", "SafeZone" }) Collider(ground, edge);

		LevelManager level = Add<LevelManager>(Root("LevelManager"));
		// Each probability string below sums to 100. coinProbabilityList has 15 entries, as
		// CoinSets has 15 names.
		level.carMinMaxList = Repeat("40,80", 10);
		level.carTypeProbabilityList = Repeat("60,30,5,5", 10);
		level.enemyTypeProbabilityList = Repeat("10,20,20,20,10,10,4,3,3", 10);
		level.coinProbabilityList = Repeat("5,10,5,5,5,10,10,10,10,10,5,5,5,3,2", 5);
		level.powerUpProbabilityList = "40,30,10,10,10";
		level.carDifficultyScale = 15;
		level.enemiesDifficultyScale = 15;
		level.coinsScale = 15;

		GameObject garageRoot = Root("CarGarage");
		CarGarage garage = Blank(Add<CarGarage>(garageRoot));
		// Only signalTween1 to 4 are tied to lanes below; 5 and 6 are only hidden.
		Hide(garage.signalTween1.gameObject, garage.signalTween2.gameObject, garage.signalTween3.gameObject,
			garage.signalTween4.gameObject, garage.signalTween5.gameObject, garage.signalTween6.gameObject);
		// In expressions, Car names this class's Car method, so the type's enum is reached through
		// global::.
		garage.carLowList = new List<Car> { Car(garageRoot, "Hatchback", global::Car.CarType.Low), Car(garageRoot, "Sedan", global::Car.CarType.Low) };
		garage.carMidList = new List<Car> { Car(garageRoot, "Van", global::Car.CarType.Medium) };
		garage.carHighList = new List<Car> { Car(garageRoot, "Truck", global::Car.CarType.Heavy) };
		garage.carSpecialsList = new List<Car> { Car(garageRoot, "Batmobile", global::Car.CarType.Heavy) };
		GameObject lanes = Root("Lanes");
		for (int i = 1; i <= 4; i++)
		{
			LaneBehaviour lane = Add<LaneBehaviour>(Child(lanes, "Lane" + i));
			lane.laneNumber = i;
			// Odd lanes start at x 200 heading -1, and even lanes start at x -200 heading +1. Lane
			// 3 starts at (200, 0, 60), and the lanes lie at z 20 to 80, between the pavement
			// rows.
			lane.laneDirectionX = i % 2 == 0 ? 1 : -1;
			lane.lanePos = new Vector3(i % 2 == 0 ? -200 : 200, 0, i * 20);
			lane.laneMinMaxList = Repeat("1.5,4", 10);
			// Read by name, so the fields must stay named signalTween1, signalTween2 and so on.
			TweenScale signal = (TweenScale)typeof(CarGarage).GetField("signalTween" + i).GetValue(garage);
			signal.enabled = false;
			Add<EnableSignal>(Collider(lane.gameObject, "SignalOn")).signal = signal;
			Add<DisableSignal>(Collider(lane.gameObject, "SignalOff")).signal = signal.gameObject;
			Blank(Add<Warning>(Collider(lane.gameObject, "Warning")));
			Add<Destroyer>(Collider(lane.gameObject, "Destroyer"));
		}
		Collider(ground, "Obstacle", "Obstacle");
		GameObject eightBall = Collider(ground, "Magic8BallPickUp", "PowerUp");
		Drop eightBallDrop = Add<Drop>(eightBall);
		eightBallDrop.coinType = global::Drop.CoinType.None;
		eightBallDrop.powerType = global::Drop.PowerUpType.Magic8Ball;
		eightBallDrop.dropTimer = 60;
		Add<DestroyPowerUp>(Child(eightBall, "PowerUpAnim"));
		Collider(ground, "KnockBack", "KnockBack");

		GameObject ui = Root("UI Root");
		UIManager manager = Add<UIManager>(ui);
		GameObject hud = Child(ui, "HUD");
		manager.disableHUDlist = new[] { hud };
		GameObject timer = Child(hud, "Timer");
		Add<UILabel>(timer);
		Blank(Add<TimerCountDown>(timer));
		manager.pacmanToggle = Child(ui, "Joystick");
		Add<Swipe>(manager.pacmanToggle);
		// The fields that the menu's Blank left null are set here for the level.
		manager.powerupEffect = Blank(Add<PowerUpEffect>(Child(ui, "PowerUpEffect")));
		PowerUpEffect effect = manager.powerupEffect;
		Hide(effect.bulkMode, effect.policeMode, effect.ghostMode, effect.payneMode, effect.bustedMode, effect.magic8Ball, effect.timeupGO,
			effect.bulkText, effect.policeText, effect.ghostText, effect.payneText, effect.magicballText, effect.bustedTxt, effect.timeUpTxt,
			effect.scoreTxt, effect.bulkRibbon1, effect.bulkRibbon2, effect.spookyRibbon1, effect.spookyRibbon2, effect.endGameRibbon1,
			effect.endGameRibbon2, effect.timeupRibbon1, effect.timeupRibbon2, effect.spookyGlow);
		manager.triggerAchievemnt = Blank(Add<MilestoneUnlock>(Child(ui, "MilestoneUnlock")));
		Hide(manager.triggerAchievemnt.gold, manager.triggerAchievemnt.silver, manager.triggerAchievemnt.bronze);
		CloseCallAnim closeCall = manager.closeCall = Add<CloseCallAnim>(Child(ui, "CloseCall"));
		closeCall.text = new List<GameObject> { Child(closeCall.gameObject, "Close call!", false), Child(closeCall.gameObject, "Phew!", false) };
		manager.GameStartObj = Child(ui, "GameStart");
		Add<GameStart>(manager.GameStartObj);
		manager.powerUpBG = Child(ui, "PowerUpBG");
		manager.powerUpBarCop = Bar(manager.powerUpBG, "PowerUp Bar_Cop");
		manager.powerUpBarSpooky = Bar(manager.powerUpBG, "PowerUp Bar_Spooky");
		manager.powerUpBarAdrenaline = Bar(manager.powerUpBG, "PowerUp Bar_Adrenaline");
		manager.powerUpBarBulk = Bar(manager.powerUpBG, "PowerUp Bar_Bulk");
		manager.powerUpBarTimeBender = Bar(manager.powerUpBG, "PowerUp Bar_Time");
		manager.accidentReport = Child(ui, "AccidentReport");
		AccidentManager report = Blank(Add<AccidentManager>(manager.accidentReport));
		report.lowAccidentList = new List<string> { "Dented a bumper", "Scratched the paint", "Broke a mirror", "Cracked a light" };
		report.midccidentList = new List<string> { "Smashed the windscreen", "Bent the bonnet", "Burst a tyre" };
		report.highAccidentList = new List<string> { "Wrecked the engine", "Rolled the truck", "Totalled the cab" };
		// Adjacent bands share their edge values, 150 and 300.
		report.lowMinExpense = 50; report.lowMaxExpense = 150;
		report.midMinExpense = 150; report.midMaxExpense = 300;
		report.highMinExpense = 300; report.highMaxExpense = 600;
		// earnings and bestScorePopupTxt are filled by the Blank call above, so these lines must
		// follow it.
		report.earnings.text = "0";
		report.bestScorePopupTxt.text = "0";
		Add<AccidentReportBestScore>(manager.accidentReport);
		Add<NewBestScoreTap>(report.newBest);
		Hide(report.topScoreTab, report.doublyDouble, report.tipsBG, report.reportGo, report.timeUpGo, report.wackedGo, report.bustedGo,
			report.tip1, report.tip2, report.tip3, report.tip4, report.tip5, report.tip6, report.OverAllBG, report.OverAllBG2, report.level2Dmg);
		manager.magic8ballScreen = Child(ui, "Magic8BallScreen", false);
		// ball is excepted and set on the next line to its own BallDrop child.
		Magic8Ball ball = Blank(Add<Magic8Ball>(Child(manager.magic8ballScreen, "Magic8Ball")), "ball");
		ball.ball = Blank(Add<BallDrop>(Child(ball.gameObject, "BallDrop")));
		Hide(ball.questionTxt, ball.bg, ball.blueBG, ball.go);
		Hide(ball.ball.bonusCoins100, ball.ball.bonusCoins500, ball.ball.bonusCoins1000, ball.ball.revive, ball.ball.insurance,
			ball.ball.double2x, ball.ball.chest, ball.ball.fortune, ball.ball.button, ball.ball.PopUpbutton, ball.ball.tapToConti);
		// Runs after the manager's other fields are set. The credits fields exist only in the menu
		// and stay null here.
		Blank(manager, "creditsAnim", "creditsButtonAnim", "creditsBackButtonAnim");
		Hide(manager.pauseMenu, manager.confirmQuit, manager.timeSlowScreenEffect, manager.spookyScreenEffect,
			manager.magic8BallScreenEffect, manager.hulkScreenEffect, manager.policeScreenEffect, manager.highScoreEffect, manager.sfxOn, manager.sfxOff);
		// pauseMenu comes from the Blank call above, so this loop must follow it.
		foreach (string item in new[] { "bikerhelm", "n7", "gladitor", "bucket", "cyclops", "sucker" })
			Add<PauseMenuEquip>(Child(manager.pauseMenu, "Equip " + item)).itemName = item;
		GameObject combo = Child(ui, "Combo");
		ComboText comboText = Blank(Add<ComboText>(combo), "comboGratAnim");
		ComboAnim grat = comboText.comboGratAnim = Add<ComboAnim>(Child(combo, "Gratification"));
		// Each list gets its own three inactive sprites; the lists share no objects.
		grat.list3x = Sprites(grat.gameObject); grat.list5x = Sprites(grat.gameObject);
		grat.list8x = Sprites(grat.gameObject); grat.list10x = Sprites(grat.gameObject);
		Hide(comboText.combo3x, comboText.combo5x, comboText.combo8x, comboText.combo10x);

		PopUpText popUpText = Blank(Add<PopUpText>(Root("PopUpText")));
		Hide(popUpText.voltron, popUpText.gladitor, popUpText.googles, popUpText.bandana, popUpText.suction, popUpText.jacket,
			popUpText.farewell, popUpText.insurance, popUpText.randomBakwas, popUpText.twiceAsNice, popUpText.secondRun, popUpText.bonanza);
		Add<ParticleManager>(Root("ParticleManager"));

		GameObject drops = Root("DropManager");
		DropManager dropManager = Add<DropManager>(drops);
		dropManager.labelText = Label(hud, "Coins", "0");
		dropManager.coinAnim = dropManager.labelText.animation;
		dropManager.poolManagerCache = Add<PoolingManager>(Child(drops, "Pool"));
		dropManager.specialDropLocationList = new[] { Child(drops, "Special1"), Child(drops, "Special2") };
		dropManager.specialDropLocationList[0].transform.localPosition = new Vector3(100, 0, 20);
		dropManager.specialDropLocationList[1].transform.localPosition = new Vector3(-60, 0, 40);

		GameObject enemies = Root("EnemySpawnManager");
		EnemySpawnManager spawn = Add<EnemySpawnManager>(enemies);
		spawn.Beggar = Enemy(enemies, "Beggar", EnemyAI.EnemyType.Beggar);
		spawn.Bully = Enemy(enemies, "Bully", EnemyAI.EnemyType.Bully);
		spawn.Babe = Enemy(enemies, "Babe", EnemyAI.EnemyType.Babe);
		spawn.Police = Enemy(enemies, "Police", EnemyAI.EnemyType.Police);
		spawn.Spikey = Enemy(enemies, "Spikey", EnemyAI.EnemyType.Spikey);
		spawn.Skatey = Enemy(enemies, "Skatey", EnemyAI.EnemyType.Skatey);
		spawn.Gramps = Enemy(enemies, "Gramps", EnemyAI.EnemyType.Gramps);
		spawn.SuperMan = Enemy(enemies, "SuperMan", EnemyAI.EnemyType.SuperMan);
		spawn.zone1 = Zone("Zone1", new Vector3(0, 0, 0));
		spawn.zone2 = Zone("Zone2", new Vector3(0, 0, 100));
	}

	static GameObject Collider(GameObject parent, string name, string tag = "Untagged")
	{
		GameObject go = Child(parent, name, true, tag);
		Add<BoxCollider>(go);
		return go;
	}

	static GameObject Bar(GameObject parent, string name)
	{
		GameObject bar = Child(parent, name, false);
		Add<UIScrollBar>(bar);
		return bar;
	}

	static List<UISprite> Sprites(GameObject parent)
	{
		List<UISprite> list = new List<UISprite>();
		foreach (string name in new[] { "Awesome", "Sweet", "Wicked" }) list.Add(Add<UISprite>(Child(parent, name, false)));
		return list;
	}

	static Car Car(GameObject garage, string name, Car.CarType type)
	{
		GameObject go = Child(garage, name);
		// Kinematic, so physics does not move the car.
		Add<Rigidbody>(go).isKinematic = true;
		Add<AudioSource>(go);
		GameObject vehicle = Child(go, "Vehicle");
		Add<Animation>(vehicle);
		Add<BulkDestroyCar>(vehicle);
		Collider(go, "Front", "Car1");
		Collider(go, "Side", "CarSide");
		Collider(go, "CloseCall", "CloseCall");
		Add<Deceleration>(Collider(go, "Deccel", "Deccel"));
		Car car = Add<Car>(go);
		car.carType = type;
		car.shadowLeft = Child(go, "ShadowLeft", false);
		car.shadowRight = Child(go, "ShadowRight", false);
		// Parked far outside the ground, which spans -200 to 200 in x.
		go.transform.position = new Vector3(1000, 1000, 1000);
		return car;
	}

	static EnemyAI Enemy(GameObject manager, string name, EnemyAI.EnemyType type)
	{
		// Enemies start inactive and tagged Enemy.
		GameObject go = Child(manager, name, false, "Enemy");
		Add<NavMeshAgent>(go);
		Add<BoxCollider>(go);
		EnemyAI ai = Add<EnemyAI>(go);
		ai.enemyType = type;
		ai.enemySpeed = 40;
		ai.enemyAttackAnim = "Attack"; ai.enemyAttack2Anim = "Attack2"; ai.enemySpecialAttackAnim = "Special";
		ai.enemyRunAnim = "Run"; ai.enemyWalkAnim = "Walk"; ai.enemyDeathAnim = "RIP"; ai.enemyImpactAnim = "Impact";
		ai.enemyFleeAnim = "Flee"; ai.enemySpottedAnim = "Spotted";
		ai.enemyIdleAnimList = new List<string> { "Idle1", "Idle2" };
		ai.enemyAnnoyedAnimList = new List<string> { "Annoyed" };
		ai.emoticonGo = Child(go, "Emoticon");
		Add<BiteMe>(Child(go, "Model")).myEnemy = ai;
		return ai;
	}

	static AIZone Zone(string name, Vector3 start)
	{
		GameObject go = Root(name);
		Add<BoxCollider>(go);
		AIZone zone = Add<AIZone>(go);
		// Only the End node has a collider, tagged Node.
		zone.pathNodes = new List<Transform> { Child(go, "Start").transform, Child(go, "Corner").transform, Collider(go, "End", "Node").transform };
		// Paths run 300 along x: Zone2's nodes are (0,0,100), (150,0,100) and (300,0,100).
		zone.pathNodes[0].position = start;
		zone.pathNodes[1].position = start + new Vector3(150, 0, 0);
		zone.pathNodes[2].position = start + new Vector3(300, 0, 0);
		return zone;
	}

	// ---- the level's prefabs, blank but for the components that the code looks up ----

	static void LevelAssets()
	{
		// Champ is the first prefab made, so finding it means an earlier level build already
		// registered them all.
		if (Resources.Load("Champ") != null) return;
		foreach (string skin in new[] { "Champ", "Tuxedo", "Batsman", "Terminator", "Marine", "Mario", "Jombie", "Sparta" }) PlayerPrefab(skin);
		foreach (string particle in new[] { "AttackParticleEffect", "Nearmisseffecttextparticle", "HulkPickupparticleeffect",
			"EtherealPickupparticle", "AccidentParticleEffect", "beggarstealingparticle", "TimeSlowPickUp", "PolicePickupparticleeffect 1",
			"Healpickupparticleffect", "shock particle", "pepper spray particle", "policeAttackParticleEffect", "CoinPickupParticleEffect",
			"CoinPickupParticleEffect2", "CoinPickupParticleEffect3", "CoinPickupParticleEffect4", "player_streak1aura",
			"player_streak2aura", "player_streak3aura" })
			Add<ParticleSystem>(Engine.Asset(particle));
		foreach (string set in CoinSets) CoinSet(set);
		// BeggarGift is not in CoinSets and, unlike those sets, is left active.
		CoinSet("BeggarGift").SetActive(true);
		PowerUp("MedKit", Drop.PowerUpType.MedKit);
		PowerUp("MaxPayne", Drop.PowerUpType.BulletTime);
		PowerUp("Etheral", Drop.PowerUpType.Etheral);
		PowerUp("Cop", Drop.PowerUpType.Cop);
		PowerUp("Hulk", Drop.PowerUpType.Hulk);
		GameObject sucker = Engine.Asset("Sucker");
		sucker.tag = "Sucker";
		Add<BoxCollider>(sucker);
		Add<SmoothFollow>(sucker);
		Add<SuckerItem>(sucker);
	}

	static void PlayerPrefab(string name)
	{
		GameObject p = Engine.Asset(name);
		p.tag = "Player";
		Add<BoxCollider>(p);
		PlayerItems items = Blank(Add<PlayerItems>(p), "suctionPrefab");
		Hide(items.GladiatorHelm, items.PowerRangerHelm, items.SombereroHelm, items.FeatheredCap, items.N7Armor, items.GarbageArmour,
			items.ConstructionCap, items.CyclopsEye, items.Suction, items.Pirate, items.dbz, items.superSaiyan);
		Player player = Add<Player>(p);
		// Set before Blank so the model child is named Model, not player.
		player.player = Child(p, "Model");
		Blank(player, "powerUpBar");
		// hulk, ethereal and cop come from the Blank call above.
		foreach (GameObject model in new[] { player.player, player.hulk, player.ethereal, player.cop }) Add<PlayerAnimationEvents>(model);
		Hide(player.hulk, player.ethereal, player.cop, player.legBandage, player.handBandage, player.headBandage,
			player.cruches, player.batton, player.wheelChair);
		GridMove grid = Blank(Add<GridMove>(p));
		// Matches the 20-unit spacing of the pavement grid, the lanes and the coins.
		grid.gridSize = 20;
	}

	static GameObject CoinSet(string name)
	{
		GameObject set = Engine.Asset(name);
		set.SetActive(false);
		// The lower-case check catches Gold4square and Mix4Square; SilverFoursquare needs the
		// second check.
		if (name.ToLower().Contains("4square") || name.Contains("Foursquare")) set.tag = "Multiples";
		CoinParent parent = Add<CoinParent>(set);
		// GoldCoin3 gives 3. MixCoin4 and Mix4Square give 4. MixZigzag and GoldCoinZingzag give 5.
		// GoldCoin, Wallet and BeggarGift give 1.
		int count = name.EndsWith("3") ? 3 : name.EndsWith("4") || set.tag == "Multiples" ? 4 : name.ToLower().Contains("zigzag") || name.Contains("Zingzag") ? 5 : 1;
		parent.coinCount = count;
		parent.coinsList = new List<GameObject>();
		for (int i = 0; i < count; i++)
		{
			GameObject coin = Child(set, "Coin" + i, true, "CoinDrop");
			// The coins of a set line up 20 apart along z, one grid step each.
			coin.transform.localPosition = new Vector3(0, 0, i * 20);
			Add<BoxCollider>(coin);
			Drop drop = Add<Drop>(coin);
			// Bag names and BeggarGift give CoinBag. Otherwise Mix sets alternate, so Mix4Square
			// gives Golden, Silver, Golden, Silver.
			drop.coinType = name.Contains("Bag") || name == "BeggarGift" ? global::Drop.CoinType.CoinBag : name.Contains("Wallet") ? global::Drop.CoinType.Wallet
				: name.Contains("Silver") || name.Contains("Mix") && i % 2 == 1 ? global::Drop.CoinType.Silver : global::Drop.CoinType.Golden;
			drop.defaultAnim = "CoinIdle"; drop.dropAnim = "CoinOut"; drop.dropAnimTpos = "CoinToHUD";
			Add<DropInst>(Child(coin, "Coin"));
			parent.coinsList.Add(coin);
		}
		return set;
	}

	static void PowerUp(string name, Drop.PowerUpType type)
	{
		GameObject power = Engine.Asset(name);
		power.SetActive(false);
		power.tag = "PowerUp";
		Add<BoxCollider>(power);
		Drop drop = Add<Drop>(power);
		drop.coinType = global::Drop.CoinType.None;
		drop.powerType = type;
		drop.defaultAnim = "PowerupIdle";
		Add<DestroyPowerUp>(Child(power, "PowerUpAnim"));
	}
}
