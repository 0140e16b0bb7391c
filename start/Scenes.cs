/*
 * Register hands the two builder methods to Engine, which runs one inside Engine.Build on each
 * LoadScene, so every load makes fresh objects. The small helpers make objects under a parent, and
 * the builders wire each new object or component into the fields of the scripts that use it. Both
 * scenes start from Managers and both build the gun store with Store. Because Build defers every
 * Awake until the builder returns, fields set right after AddComponent are already in place when
 * the scripts wake. Several lookups are by child index, so the order in which children are made
 * matters.
 */
using System.Collections.Generic;
using System.Linq;
using Greyman;
using lansaLor;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes "MainMenu" and "AztekGame" in code, with the real scripts and the values an
/// inspector would hold, and registers them and the "Prefab/Pointer" resource. Art and sounds are
/// blank placeholder objects.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Only the method is stored here; nothing is built until Engine.LoadScene names the scene.
		Engine.RegisterScene("MainMenu", MainMenu);
		Engine.RegisterScene("AztekGame", AztekGame);
		// Prefab takes Pointer out of Engine's object list, so LoadScene, which kills only listed
		// objects, leaves it alive across scene loads as a resource for Instantiate.
		Engine.RegisterResource("Prefab/Pointer", Engine.Prefab(new GameObject("Pointer", typeof(RectTransform))));
	}

	/// <summary>One mission; each level's target is the number of enemies placed in it.</summary>
	static Mission Mission() => new Mission
	{
		name = "Aztek Strike",
		description = "Terrorists hold the old temple. Clear it, area by area.",
		Levels = new[]
		{
			new Level { objective = "Eliminate the two terrorists at the temple gate", reward = 500, target = 2 },
			new Level { objective = "Clear the two gunmen from the courtyard", reward = 800, target = 2 },
			new Level { objective = "Snipe the two lookouts from the ridge", reward = 1200, target = 2, isSniperLevel = true }
		}
	};

	/// <summary>
	/// Objects made with active false are skipped by Engine.Wake, so behaviours on hidden panels
	/// are not woken when the build ends.
	/// </summary>
	static GameObject Obj(string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		// Passing false keeps the local transform as set, and a null parent makes a root object.
		go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// The position is local, so with a null parent it is the world position.
	/// </summary>
	static GameObject At(string name, Transform parent, float x, float y, float z)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static RectTransform Sliding(string name, Transform parent, float x)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent, false);
		RectTransform rect = (RectTransform)go.transform;
		rect.anchoredPosition = new Vector2(x, 0);
		return rect;
	}

	static Text Txt(string name, Transform parent, string text)
	{
		// The component is returned so that callers can store it straight into a script's Text
		// field.
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>Selecting it puts the focus pointer on it.</summary>
	static void Pointed(GameObject go)
	{
		EventTrigger.Entry select = new EventTrigger.Entry { eventID = EventTriggerType.Select };
		// GameUIManager.Instance is read when the event fires, not when the scene is built, so it
		// finds whichever manager is awake at that time.
		select.callback.AddListener(data => GameUIManager.Instance.ShowPointer(go.transform));
		go.AddComponent<EventTrigger>().triggers.Add(select);
	}

	/// <summary>A button with its label Text as child 0.</summary>
	static Button Btn(string name, Transform parent, string label, UnityAction click = null)
	{
		Button b = Obj(name, parent).AddComponent<Button>();
		// The label is made before anything else, so it is child 0. Children added later, such as
		// Unlocked and Locked on the level buttons, come after it.
		Txt("Text", b.transform, label);
		// With no click given, the button gets no listener here. The level buttons add theirs
		// afterwards, and the store's Buy, Use and Next buttons get none in this file.
		if (click != null)
			b.onClick.AddListener(click);
		Pointed(b.gameObject);
		return b;
	}

	/// <summary>A hidden panel: Image holds a title, then BG with the buttons.</summary>
	static GameObject Panel(Transform canvas, string name, string title, out Transform buttons)
	{
		// The panel starts hidden. The returned panel is its root, while the buttons go under
		// Image/BG and are handed back through the out parameter.
		GameObject panel = Obj(name, canvas, false);
		Transform image = Obj("Image", panel.transform).transform;
		Txt("Title", image, title);
		buttons = Obj("BG", image).transform;
		return panel;
	}

	static void ReplayAndHome(Transform buttons, GameplayController play)
	{
		// Replay and Home end up as the last children of BG, after any button the caller adds
		// first.
		Btn("Replay", buttons, "Replay", play.OnReplayPressed);
		Btn("Home", buttons, "Home", play.OnHomePressed);
	}

	static GameUIManager Managers()
	{
		// The scripts of both scenes share this one root object, so GetComponent on it finds
		// GameData, EventSystem, GameUIManager and, in AztekGame, GameManager together.
		GameObject managers = Obj("Managers", null);
		// Each call to Mission() builds a new Mission, so the GameData of each loaded scene holds
		// its own copy.
		managers.AddComponent<GameData>().missions = new[] { Mission() };
		managers.AddComponent<EventSystem>();
		return managers.AddComponent<GameUIManager>();
	}

	static void MainMenu()
	{
		GameUIManager gum = Managers();
		// UIManager sits on the same object as GameUIManager, and gum.uiMng points at it.
		UIManager ui = gum.gameObject.AddComponent<UIManager>();
		gum.uiMng = ui;
		Transform canvas = Obj("Canvas", null).transform;

		GameObject main = Obj("MainMenu", canvas);
		ui.MissionTitleTxt = Txt("MissionTitle", main.transform, "");
		ui.MissionDescriptionTxt = Txt("MissionDescription", main.transform, "");
		// Each string passed to OpenMenu equals the name of an object whose CanvasGroup is added
		// to ui.Menues at the end: LevelSelection, Store, Settings, ExitMenu and MainMenu.
		Btn("Play", main.transform, "Play", () => ui.OpenMenu("LevelSelection"));
		Btn("Store", main.transform, "Store", () => ui.OpenMenu("Store"));
		Btn("Settings", main.transform, "Settings", () => ui.OpenMenu("Settings"));
		Btn("MoreGames", main.transform, "More games", () => ui.OnButtonClick("MoreGames"));
		Btn("Rateus", main.transform, "Rate us", () => ui.OnButtonClick("Rateus"));
		Btn("Share", main.transform, "Share", () => ui.OnButtonClick("Share"));
		Btn("Exit", main.transform, "Exit", () => ui.OpenMenu("ExitMenu"));

		GameObject levels = Obj("LevelSelection", canvas, false);
		gum.levleTitle = Txt("Title", levels.transform, "Select a level").gameObject;
		Transform all = Obj("Alllevels", levels.transform).transform;
		// RightSide starts at x 800 and Levels at x 711. These are the two RectTransforms
		// GameUIManager holds as levleStartPanle and levlePnale.
		gum.levleStartPanle = Sliding("RightSide", all, 800);
		Transform details = Obj("LevelDetials", gum.levleStartPanle).transform;
		ui.DescriptionTxt = Txt("Description", details, "");
		ui.LevelTxt = Txt("Level", details, "");
		ui.RewardTxt = Txt("Reward", details, "");
		// The start panel with its Play button starts hidden inside LevelDetials.
		ui.GameStartPanel = Obj("GameStartPanel", details, false);
		Btn("PlayGame", ui.GameStartPanel.transform, "Play", ui.PlayGame);
		gum.levlePnale = Sliding("Levels", all, 711);
		ui.LevelParent = Obj("LevelContent", gum.levlePnale).gameObject;
		// With three levels in the mission, count is 3, so locked and unLocked each get one slot
		// per level button.
		int count = Mission().Levels.Length;
		ui.locked = new GameObject[count];
		ui.unLocked = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			Button level = Btn("Level_" + (i + 1), ui.LevelParent.transform, (i + 1).ToString());
			// Under each level button, the children are Text at 0, Unlocked at 1 and Locked at 2.
			GameObject unlocked = ui.unLocked[i] = Obj("Unlocked", level.transform);
			ui.locked[i] = Obj("Locked", level.transform);
			// The loop variable i is shared by every lambda, so without this copy every button
			// would call SelectLevel(3) once the loop ended. Each button needs its own index.
			int index = i;
			// UpdateLevelsUI shows one of the two: an unlocked level opens its start panel.
			level.onClick.AddListener(() =>
			{
				ui.SelectLevel(index);
				// activeSelf is read at click time, so whatever UpdateLevelsUI has switched on
				// since the build decides the branch.
				if (unlocked.activeSelf)
				{
					ui.LevelYes();
					gum.OnLevelPanleClick();
				}
				else
				{
					ui.LevelNo();
				}
			});
		}
		// ComingSoon is added after the loop, so it is the last child of LevelContent.
		Txt("ComingSoon", ui.LevelParent.transform, "More levels soon");

		GameObject settings = Obj("Settings", canvas, false);
		Toggle music = Obj("TMusic", settings.transform).AddComponent<Toggle>();
		// The music toggle starts on. It has no listener here and is shown as on or off by
		// Program.Screen.
		music.isOn = true;
		Txt("Text", music.transform, "Music");
		Pointed(music.gameObject);

		// The store is built before Menues is filled, because its CanvasGroup is appended there.
		GameObject store = Store(canvas, gum);
		GameObject exit = Obj("ExitMenu", canvas, false);
		Txt("Question", exit.transform, "Quit the game?");
		Btn("YES", exit.transform, "Yes", ui.quitApplication);
		Btn("NO", exit.transform, "No", () => ui.OpenMenu("MainMenu"));
		// The loading panel starts hidden and belongs to UIManager.
		ui.loadingPanle = Obj("Loading", canvas, false);
		Txt("Text", ui.loadingPanle.transform, "Loading...");

		// ToArray runs the Select once, so each of the four panels gets exactly one CanvasGroup.
		// The order is main, levels, settings, exit, store, giving indices 0 to 4. The store's
		// group already exists from Store, so it is fetched, not added.
		ui.Menues = new[] { main, levels, settings, exit }.Select(g => g.AddComponent<CanvasGroup>())
			.Append(store.GetComponent<CanvasGroup>()).ToArray();
		ui.storepanel = store;
		// GameUIManager gets the same panel objects that UIManager holds through Menues.
		gum.mainMenuPanle = main;
		gum.levelPanle = levels;
		gum.settingPanle = settings;
		gum.quitPanle = exit;
	}

	/// <summary>The gun store, one object in each scene, with its StoreUIManager and confirm dialog.</summary>
	static GameObject Store(Transform canvas, GameUIManager gum)
	{
		// The store starts hidden in both scenes. Only MainMenu puts it into a Menues list, but
		// its CanvasGroup is added here for both.
		GameObject store = Obj("Store", canvas, false);
		store.AddComponent<CanvasGroup>();
		StoreUIManager shop = store.AddComponent<StoreUIManager>();
		shop.TotalPlayerCashTxt = Txt("Cash", store.transform, "");
		shop.storePanle = Obj("GunStore", store.transform);
		// GunStore is the only submenu, so Submenues has one CanvasGroup.
		shop.Submenues = new[] { shop.storePanle.AddComponent<CanvasGroup>() };
		Btn("Next", shop.storePanle.transform, "Next");
		Transform content = Obj("Content", shop.storePanle.transform).transform;
		// The arrays are parallel: entry i of roots, names and prices is one gun. For example, i =
		// 2 gives root M4Rifle, name M4A1 and price 1200.
		string[] roots = { "MP5", "Shotgun", "M4Rifle", "AK47", "SniperRifle" };
		string[] names = { "HK MP5", "S686", "M4A1", "AK47", "AWM" };
		int[] prices = { 500, 800, 1200, 1500, 2000 };
		shop.totalPurchaseables = new Purchaseables[roots.Length];
		shop.gunSprite = new Sprite[roots.Length];
		for (int i = 0; i < roots.Length; i++)
		{
			Transform gun = Obj(roots[i], content).transform;
			shop.gunSprite[i] = new Sprite { name = roots[i] };
			// id runs from 1 to 5, and ProductID is the lowercased root, such as "ak47" for AK47.
			// The roots are the same names as weaponOrder entries 1 to 5 in AztekGame, so id i+1
			// and weapon index i+1 name the same gun.
			shop.totalPurchaseables[i] = new Purchaseables
			{
				id = i + 1, name = names[i], ProductID = roots[i].ToLower(), rootName = roots[i], playerPreName = roots[i], LocalValue = prices[i],
				nameTxt = Txt("Name", gun, ""), detaiksTxt = Txt("Details", gun, ""), localPriceTxt = Txt("Price", gun, ""),
				buyLocalBtn = Btn("Buy_Btn", gun, "Buy"), useBtn = Btn("Use_Btn", gun, "Use"), useingBtn = Btn("Useing_Btn", gun, "Using")
			};
		}
		// An empty array is set rather than leaving the field unset; the store has no cash packs.
		shop.totalCashPacks = new CashPack[0];

		// The confirm dialog starts hidden, and its not-enough-cash text is hidden inside it as
		// well.
		GameObject three = shop.storeThreePanle = Obj("StoreThree", store.transform, false);
		shop.gunLable = Txt("GunName", three.transform, "");
		shop.gunIm = Obj("GunImage", three.transform).AddComponent<Image>();
		Btn("Yes_Btn", three.transform, "Yes", shop.OnStoreThreeYesClick);
		Btn("No_Btn", three.transform, "No", shop.OnStoreThreeNoClick);
		shop.NoTest = Txt("NotEnoughCash", three.transform, "Not enough cash");
		shop.NoTest.gameObject.SetActive(false);

		// storePanle and storeTwoPanle are the same object, so either name on GameUIManager shows
		// this one store.
		gum.storePanle = gum.storeTwoPanle = store;
		gum.storeThreePanle = three;
		gum.storeMng = shop;
		return store;
	}

	static Transform Level(Transform world, string name)
	{
		// The children are made in a fixed order: PlayerStart at 0, Enemies at 1 and Props at 2.
		// Point, Wall, Enemy and the LevelDesing entries reach them through GetChild.
		Transform level = Obj(name, world).transform;
		Obj("PlayerStart", level);
		Obj("Enemies", level);
		Obj("Props", level);
		return level;
	}

	/// <summary>
	/// Patrol points go under Props, not under the enemy, so they stay put while the enemy walks.
	/// </summary>
	static Transform Point(Transform level, float x, float z) => At("PatrolPoint", level.GetChild(2), x, 0, z).transform;

	static void Wall(Transform level, float x, float z)
	{
		At("Wall", level.GetChild(2), x, 1.5f, z).AddComponent<SphereCollider>().radius = 2f;
	}

	/// <summary>An enemy: body collider at the root, then Model, Muzzle, Detector (trigger), Head (child 3) and WayPoints.</summary>
	static void Enemy(Transform level, string name, float x, float z, float detect, GameObject dead, GameObject effect, params Transform[] patrol)
	{
		// The enemy goes under Enemies, child 1, at ground height.
		GameObject go = At(name, level.GetChild(1), x, 0, z);
		go.AddComponent<SphereCollider>().radius = 0.8f;
		go.AddComponent<Damage>();
		go.AddComponent<AudioSource>();
		TerroristAI ai = go.AddComponent<TerroristAI>();
		ai.agent = go.AddComponent<NavMeshAgent>();
		ai.animator = go.AddComponent<Animator>();
		ai.model = Obj("Model", go.transform);
		ai.gunModel = Obj("Gun", ai.model.transform);
		ai.muzzle = At("Muzzle", go.transform, 0, 0.5f, 0.3f);
		// detect sets the trigger radius. It is 5 for most enemies and 14 for the gate's
		// patrolling Terrorist_2.
		SphereCollider detector = Obj("Detector", go.transform).AddComponent<SphereCollider>();
		detector.isTrigger = true;
		detector.radius = detect;
		detector.gameObject.AddComponent<PlayerDetector>();
		// Head is made fourth, after Model, Muzzle and Detector, so it is child 3 as the summary
		// states. Making it earlier or later would move that index.
		GameObject head = At("Head", go.transform, 0, 1.6f, 0);
		head.tag = "Head";
		head.AddComponent<SphereCollider>().radius = 0.3f;
		head.AddComponent<Damage>();
		ai.wayPoints = Obj("WayPoints", go.transform).transform;
		ai.parrolPoint = patrol.ToList();
		// An enemy given patrol points starts on Patrol, and one with none starts IDLE. For
		// example, the gate's Terrorist_1 is IDLE, and its Terrorist_2 walks between (-10, 14) and
		// (10, 14).
		ai._StartBehave = patrol.Length > 0 ? TerroristAI.StartBehave.Patrol : TerroristAI.StartBehave.IDLE;
		ai.FireSound = new AudioClip { name = "Shot" };
		ai.AlertDialogues = new[] { new AudioClip { name = "Alert" } };
		// Both are prefab templates made in AztekGame, shared by every enemy.
		ai.DeadBody = dead;
		ai.BulletEffect = effect;
	}

	static void AztekGame()
	{
		GameUIManager gum = Managers();
		// GameManager's Awake, which runs once the build ends, sets GameManager.instance and sets
		// timeScale to 1.
		gum.gameObject.AddComponent<GameManager>();
		GameplayController play = gum.gamePlayClo = gum.gameObject.AddComponent<GameplayController>();
		// GunDataManager shares the Managers object and is also reached through play.gundata.
		GunDataManager guns = play.gundata = gum.gameObject.AddComponent<GunDataManager>();

		// The player is a root object at z -50, tagged Player.
		GameObject player = At("Player", null, 0, 0, -50);
		player.tag = "Player";
		player.AddComponent<SphereCollider>().radius = 1f;
		player.AddComponent<FPSPlayer>();
		player.AddComponent<InputControl>();
		player.AddComponent<SmoothMouseLook>();
		// Aim and Weapons both sit 1.5 above the player's origin. MyTransFormRotating gets both of
		// them further down.
		GameObject aim = At("Aim", player.transform, 0, 1.5f, 0);
		Obj("Origin0", aim.transform);
		Obj("Origin1", aim.transform);
		GameObject hands = At("Weapons", player.transform, 0, 1.5f, 0);
		PlayerWeapons weapons = hands.AddComponent<PlayerWeapons>();
		// The three arrays are parallel over the eight weapons, and weaponOrder and GunIcons
		// follow the same order.
		string[] gunNames = { "Pistol", "MP5", "Shotgun", "M4Rifle", "AK47", "SniperRifle", "Revolver", "LevelSniper" };
		int[] clips = { 12, 30, 6, 30, 30, 5, 6, 5 };
		float[] damages = { 34, 25, 60, 30, 35, 100, 45, 100 };
		weapons.weaponOrder = new GameObject[gunNames.Length];
		guns.GunIcons = new Sprite[gunNames.Length];
		for (int i = 0; i < gunNames.Length; i++)
		{
			WeaponBehavior w = Obj(gunNames[i], hands.transform).AddComponent<WeaponBehavior>();
			w.haveWeapon = i == 0;
			w.bulletsPerClip = w.bulletsLeft = clips[i];
			// Each gun carries three clips of spare ammo, for example 30 × 3 = 90 for the MP5.
			// LevelSniper, index 7, carries none.
			w.ammo = i == 7 ? 0 : clips[i] * 3;
			w.damage = damages[i];
			weapons.weaponOrder[i] = w.gameObject;
			guns.GunIcons[i] = new Sprite { name = gunNames[i] };
		}
		AuxiliaryTargeting aux = aim.AddComponent<AuxiliaryTargeting>();
		aux.targets = new List<Transform>();
		aux.weaTrs = hands.transform;
		MyTransFormRotating turning = aim.AddComponent<MyTransFormRotating>();
		turning.myTransFrom1 = aim.transform;
		turning.myTransFrom2 = hands.transform;
		play.Player = player.transform;

		// The template is made directly as a root and then taken out of the scene by Prefab.
		// Engine.Wake skips objects not in the scene, so TerroristDead never wakes on the
		// template, only on copies.
		GameObject dead = new GameObject("TerroristDead");
		dead.AddComponent<AudioSource>();
		dead.AddComponent<TerroristDead>().DeadSounds = new[] { new AudioClip { name = "DeadSound" } };
		Obj("Spine", dead.transform).AddComponent<Rigidbody>();
		Engine.Prefab(dead);
		GameObject effect = new GameObject("BulletEffect");
		effect.AddComponent<destroyedTimer>();
		Engine.Prefab(effect);

		Transform world = Obj("Levels", null).transform;
		Transform gate = Level(world, "Level1");
		Enemy(gate, "Terrorist_1", 1.5f, 20, 5, dead, effect);
		Enemy(gate, "Terrorist_2", -10, 14, 14, dead, effect, Point(gate, -10, 14), Point(gate, 10, 14));
		Transform yard = Level(world, "Level2");
		Enemy(yard, "Terrorist_1", -4, 16, 5, dead, effect);
		Enemy(yard, "Terrorist_2", 4, 22, 5, dead, effect);
		// The ridge: one lookout out of the aim angle, one patrolling out from behind a wall.
		Transform ridge = Level(world, "Level3");
		Enemy(ridge, "Terrorist_1", 25, 10, 5, dead, effect);
		Enemy(ridge, "Terrorist_2", 0, 32, 5, dead, effect, Point(ridge, 0, 32), Point(ridge, 10, 32));
		Wall(ridge, 0, 15);
		// The entries are in the same order as Mission().Levels, so entry i and level i describe
		// the same area. Both mark only the third one as a sniper level, and PlayerStartPose is
		// child 0 of each level.
		play.AllLevels = new[] { gate, yard, ridge }.Select(l => new GameplayController.LevelDesing
		{
			LevelObj = l.gameObject, PlayerStartPose = l.GetChild(0), isSniperLevel = l == ridge
		}).ToArray();

		Transform canvas = Obj("Canvas", null).transform;
		// The HUD starts hidden. GameplayController and GunDataManager hold the same object.
		GameObject hud = play.uicanvas = guns.uicanvas = Obj("HUD", canvas, false);
		play.currrentLable = Txt("Level", hud.transform, "");
		play.TargetTxt = Txt("Enemies", hud.transform, "");
		play.ScoreTxt = Txt("Score", hud.transform, "");
		play.hpLable = Txt("Health", hud.transform, "100");
		play.PlayerHealthBar = Obj("HealthBar", hud.transform).AddComponent<Image>();
		play.hpImage = Obj("HealthIcon", hud.transform).AddComponent<Image>();
		guns.GunBullets = Txt("Bullets", hud.transform, "");
		guns.GunImage = Obj("GunIcon", hud.transform).AddComponent<Image>();
		guns.VideoBtn = Btn("VideoBtn", hud.transform, "Watch a video for bullets", play.ShowADS).gameObject;
		guns.enemies1 = new GameObject[0];
		Obj("Indicators", hud.transform).AddComponent<OffScreenIndicator>();
		// The objective panel is active itself but sits inside the hidden HUD. Its Close button
		// gets no listener here.
		GameObject objective = play._levelObjectivePanel = Obj("Objective", hud.transform);
		LevelObjective levelObjective = objective.AddComponent<LevelObjective>();
		levelObjective._panel = objective;
		levelObjective._objectiveTxt = Txt("Objective", objective.transform, "");
		levelObjective._rewardTxt = Txt("Reward", objective.transform, "");
		levelObjective.CloseBtn = Btn("Close", objective.transform, "Close");

		// Tutorial sets gum.objEctPanle, so it must run before the next line copies that field. In
		// the reverse order, _tutorialPanel would get an unset value.
		Tutorial(canvas, gum);
		play._tutorialPanel = gum.objEctPanle;

		// The fail panel is stored in GameUIManager and in GameplayController. Its Store button
		// comes first under BG, ahead of Replay and Home.
		GameObject fail = gum.failPanle = play._levelFailed = Panel(canvas, "Fail", "Mission failed", out Transform failButtons);
		fail.AddComponent<LevelFailed>().cashLable = Txt("Cash", fail.transform, "");
		Btn("Store_Btn", failButtons, "Store", gum.OnShowStoreTwoPanle);
		ReplayAndHome(failButtons, play);

		// Continue is the first button under BG, ahead of Replay and Home.
		GameObject success = gum.SuccessPanle = play._levelComplete = Panel(canvas, "Success", "Mission complete", out Transform successButtons);
		LevelComplete complete = success.AddComponent<LevelComplete>();
		complete.CashReward = Txt("Reward", success.transform, "");
		complete.cashLable = Txt("Cash", success.transform, "");
		Btn("Continue", successButtons, "Continue", play.OnContinueePressed);
		ReplayAndHome(successButtons, play);

		GameObject pause = gum.pausePanle = play._levelPaused = Panel(canvas, "Pause", "Paused", out Transform pauseButtons);
		LevelPause levelPause = pause.AddComponent<LevelPause>();
		levelPause.senTxt = Txt("Sensitivity", pause.transform, "");
		levelPause.cashLable = Txt("Cash", pause.transform, "");
		Btn("Continue", pauseButtons, "Continue", play.GamePause);
		ReplayAndHome(pauseButtons, play);
		Slider slider = levelPause.SenSlider = Obj("SensitivitySlider", pauseButtons).AddComponent<Slider>();
		Txt("Text", slider.transform, "Aim sensitivity");
		// The range is 1 to 10, and the start value of 3 matches SmoothMouseLook's default
		// sensitivity. The listener is added after the value is set, so setting 3 here does not
		// call updateSliderValue.
		slider.minValue = 1;
		slider.maxValue = 10;
		slider.value = 3;
		slider.onValueChanged.AddListener(levelPause.updateSliderValue);
		Pointed(slider.gameObject);

		// GameManager shows this panel in place of completing the level when SelectedLevel is 1
		// and the target is reached. Its only button opens the store.
		GameObject two = gum.levelTwoFinshPanle = Panel(canvas, "LevelTwoFinish", "Courtyard cleared! Stock up before the ridge", out Transform twoButtons);
		Btn("Store_Btn", twoButtons, "Store", gum.OnShowStoreTwoPanle);

		// This panel is built without Panel, so it has no Image/BG; its Home button is a direct
		// child.
		GameObject done = gum.completePanle = Obj("Complete", canvas, false);
		Txt("Title", done.transform, "Every level cleared!");
		Btn("Home_Btn", done.transform, "Home", play.OnHomePressed);

		// The store's return value is not needed here, because Store writes its objects into gum's
		// fields itself.
		Store(canvas, gum);
		play.loadingPanle = Obj("Loading", canvas, false);
		Txt("Text", play.loadingPanle.transform, "Loading...");
	}

	/// <summary>Four pages; each types its message and shows its pictures at the characters LableMessage marks.</summary>
	static void Tutorial(Transform canvas, GameUIManager gum)
	{
		// The tutorial root starts active, while each of its pages starts hidden.
		gum.objEctPanle = Obj("Tutorial", canvas);
		string[] pages =
		{
			"欢迎来到训练营，消灭所有恐怖分子即可过关。",
			"用遥控器左右键转身，按确定键开火，瞄准器会自动锁定敌人。",
			"返回键暂停游戏，遥控器上的确定键选择菜单，商店里可以购买新武器。",
			"准备好了吗？按确定键开始战斗！"
		};
		string[] next = { "1,2,0", "2,3,0", "3,4,0", "4,0,1" };
		gum.mylableGameIm = new GameObject[pages.Length];
		for (int i = 0; i < pages.Length; i++)
		{
			GameObject page = gum.mylableGameIm[i] = Obj("Title_Im" + (i + 1), gum.objEctPanle.transform, false);
			// The copy gives each button's lambda its own string from next; the shared loop
			// variable would otherwise point past the end of the array when clicked.
			string step = next[i];
			// Only the last page's button is labelled Start; the others are labelled Next.
			Btn("Button", page.transform, i == pages.Length - 1 ? "Start" : "Next", () => gum.ShowNextTitleLable(step));
			LableMessage message = Txt("LableMessage", page.transform, "").gameObject.AddComponent<LableMessage>();
			message.message = pages[i];
			message.id = (i + 1).ToString();
			// imTwo and imThree are set to the same array of three hidden pictures, Picture1 to
			// Picture3.
			message.imTwo = message.imThree = Enumerable.Range(1, 3).Select(n => Obj("Picture" + n, page.transform, false)).ToArray();
		}
	}
}
