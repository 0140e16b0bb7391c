/*
 * End-to-end tests that drive the menu and game scenes through the Play base: each test seeds
 * PlayerPrefs, loads a scene with saved progress, then presses keys, sets axes and runs engine
 * time before asserting on UI paths, PlayerPrefs and scene state. The Play constructor clears
 * prefs, errors and axes, so every test starts only from the values it sets, and Dispose fails the
 * test if any script logged an error. Timed events are pinned between two waits, for example a
 * weapon swap that happens between 2.9 and 3.1 seconds.
 */
using System;
using System.IO;
using System.Linq;
using Greyman;
using lansaLor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each feature, in the order a player meets them.</summary>
public class FeatureTests : Play
{
	[Fact]
	public void Launch_ShowsTheMissionAndTheLockedLevels_ThenLoadsTheHighestUnlockedLevel()
	{
		// TotalLevels 2 unlocks two of the three level slots, which the next two asserts check as
		// active and inactive pairs.
		Load("MainMenu", totalLevels: 2);
		Assert.Equal("Aztek Strike", Text("Canvas/MainMenu/MissionTitle"));
		Assert.Equal("Terrorists hold the old temple. Clear it, area by area.", Text("Canvas/MainMenu/MissionDescription"));
		UIManager menu = Get<UIManager>();
		Assert.Equal(new[] { true, true, false }, menu.unLocked.Select(u => u.activeSelf));
		Assert.Equal(new[] { false, false, true }, menu.locked.Select(l => l.activeSelf));
		// Half a second with no input is enough for the menu to load the game scene on its own, at
		// level 2, the furthest unlocked one.
		Wait(0.5);
		Assert.Equal("AztekGame", Engine.SceneName);
		Assert.Equal("关卡：2", Text("Canvas/HUD/Level"));
	}

	[Fact]
	public void MenuNavigation_ArrowsMoveOkPressesEscapeGoesBack()
	{
		Load("MainMenu");
		// The menu opens with Play selected; Down moves to Store, and the pointer is reparented
		// under the selected button.
		Assert.Equal("Canvas/MainMenu/Play", Selected);
		Key(KeyCode.DownArrow);
		Assert.Equal("Canvas/MainMenu/Store", Selected);
		Assert.Same(Find("Canvas/MainMenu/Store").transform, GameUIManager.Instance.pointer.transform.parent);
		Key(KeyCode.UpArrow);
		// Back on Play, OK opens level selection; the following frame lets the new panel take the
		// selection.
		Key(OK);
		Engine.Frame();
		Assert.Equal(UIType.Level, UI);
		Assert.Equal("Canvas/LevelSelection/Alllevels/Levels/LevelContent/Level_1", Selected);
		// Escape steps back one screen at a time: level selection to the main menu, then the main
		// menu to the exit prompt, where NO is preselected so a stray OK doesn't quit.
		Key(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal("Canvas/MainMenu/Play", Selected);
		Assert.False(Find("Canvas/LevelSelection").activeSelf);
		Key(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(UIType.Quit, UI);
		Assert.Equal("Canvas/ExitMenu/NO", Selected);
	}

	[Fact]
	public void ExitPrompt_NoReturnsToTheMenu_YesQuits()
	{
		Load("MainMenu");
		Key(KeyCode.Escape);
		Engine.Frame();
		// OK on the preselected NO closes the prompt; Up then moves to YES before the second OK.
		Key(OK);
		Assert.Equal(UIType.MainMenu, UI);
		Assert.True(Find("Canvas/MainMenu").activeSelf);
		Assert.False(Engine.QuitRequested);
		Key(KeyCode.Escape);
		Engine.Frame();
		Key(KeyCode.UpArrow);
		Key(OK);
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void Settings_OkFlipsTheSelectedToggle()
	{
		Load("MainMenu");
		// Two steps down from Play reach Settings, and the frame after selects its first toggle,
		// TMusic.
		Key(KeyCode.DownArrow, 2);
		Key(OK);
		Engine.Frame();
		Assert.Equal("Canvas/Settings/TMusic", Selected);
		// Music starts on, so one OK turns it off.
		Key(OK);
		Assert.False(Find("Canvas/Settings/TMusic").GetComponent<Toggle>().isOn);
		Key(KeyCode.Escape);
		Assert.Equal(UIType.MainMenu, UI);
	}

	[Fact]
	public void LevelSelection_TypesTheObjectiveOrTheLockNote_AndPlayLoadsTheLevel()
	{
		Load("MainMenu", totalLevels: 2, selectedLevel: 1);
		Key(OK);
		Engine.Frame();
		Key(KeyCode.UpArrow);
		Key(OK);
		// The menu's SelectLevel has stopped time, so only the first character is typed.
		Assert.Equal("E", Text("Canvas/LevelSelection/Alllevels/RightSide/LevelDetials/Description"));
		Assert.Equal(UIType.LevelStart, UI);
		Engine.Frame();
		Assert.False(Find("Canvas/LevelSelection/Title").activeSelf);
		Assert.Equal("Canvas/LevelSelection/Alllevels/RightSide/LevelDetials/GameStartPanel/PlayGame", Selected);
		Key(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(UIType.Level, UI);
		// Two steps down reach the locked third level, whose description types the lock note
		// instead of an objective, again only its first character.
		Key(KeyCode.DownArrow, 2);
		Key(OK);
		Assert.Equal("Y", Text("Canvas/LevelSelection/Alllevels/RightSide/LevelDetials/Description"));
		Key(KeyCode.UpArrow, 2);
		Key(OK);
		Engine.Frame();
		Key(OK);
		// The level load is delayed: still the menu at 0.4 seconds, the game by 0.5, on level 1.
		Wait(0.4);
		Assert.Equal("MainMenu", Engine.SceneName);
		Wait(0.1);
		Assert.Equal("AztekGame", Engine.SceneName);
		Assert.Equal("关卡：1", Text("Canvas/HUD/Level"));
	}

	[Fact]
	public void MoreGamesAndRateUs_OpenTheStoreAddresses_ShareDoesNothing()
	{
		// Opening a URL shows up as a line written to Console.Out, so the output is captured and
		// restored in finally.
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			Load("MainMenu");
			// Three steps down reach More Games; each further Down and OK moves to Rate Us and
			// then Share, and exactly two lines prove Share prints nothing.
			Key(KeyCode.DownArrow, 3);
			Key(OK);
			Key(KeyCode.DownArrow);
			Key(OK);
			Key(KeyCode.DownArrow);
			Key(OK);
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Equal(new[]
		{
			"Open URL: https://play.google.com/store/apps/developer?id=Sample+Studio",
			"Open URL: https://play.google.com/store/apps/details?id=com.sample.game"
		}, output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void GunStore_BuyConfirmsChargesAndUnlocks_UseChoosesTheGun()
	{
		// Cash 1000, with the Shotgun owned and in hand as weapon 2, which shows its in-use
		// button.
		PlayerPrefs.SetInt("TotalCash", 1000);
		PlayerPrefs.SetInt("Shotgun", 1);
		PlayerPrefs.SetInt("fpsGuns2", 1);
		PlayerPrefs.SetInt("firsstWeapon", 2);
		Load("MainMenu");
		Key(KeyCode.DownArrow);
		Key(OK);
		Engine.Frame();
		Assert.True(Find("Canvas/Store/GunStore/Content/Shotgun/Useing_Btn").activeSelf);
		Key(KeyCode.DownArrow);
		// OK on MP5 opens the confirmation panel with its name and sprite; after a frame, OK
		// confirms.
		Key(OK);
		Assert.Equal("MP5", Text("Canvas/Store/StoreThree/GunName"));
		Assert.Equal("MP5", Find("Canvas/Store/StoreThree/GunImage").GetComponent<Image>().sprite.name);
		Engine.Frame();
		Key(OK);
		Assert.Equal(1, PlayerPrefs.GetInt("MP5"));
		// 1000 - 500 = 500, so MP5 costs 500; the cash is saved and shown, and selection jumps to
		// MP5's new Use button.
		Assert.Equal(500, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal("500", Text("Canvas/Store/Cash"));
		Assert.Equal("Canvas/Store/GunStore/Content/MP5/Use_Btn", Selected);
		// Use saves weapon 1 as the chosen gun and moves the in-use button from the Shotgun to
		// MP5.
		Key(OK);
		Assert.Equal(1, PlayerPrefs.GetInt("firsstWeapon"));
		Assert.True(Find("Canvas/Store/GunStore/Content/MP5/Useing_Btn").activeSelf);
		Assert.False(Find("Canvas/Store/GunStore/Content/Shotgun/Useing_Btn").activeSelf);
		Assert.True(Find("Canvas/Store/GunStore/Content/Shotgun/Use_Btn").activeSelf);
	}

	[Fact]
	public void BoughtGuns_AreGivenInTheLevel_AndTheChosenOneIsInHand()
	{
		PlayerPrefs.SetInt("fpsGuns3", 1);
		PlayerPrefs.SetInt("firsstWeapon", 3);
		// Weapon 0 stays in hand until the chosen gun 3 is swapped in between 2.9 and 3.1 seconds;
		// gun 1, never bought, isn't owned.
		Load("AztekGame", 2, 1);
		PlayerWeapons weapons = Get<PlayerWeapons>();
		Wait(2.9);
		Assert.Equal(0, weapons.currentWeapon);
		Wait(0.2);
		Assert.Equal(3, weapons.currentWeapon);
		Assert.True(weapons.weaponOrder[3].activeSelf);
		Assert.False(weapons.weaponOrder[0].activeSelf);
		Assert.False(weapons.weaponOrder[1].GetComponent<WeaponBehavior>().haveWeapon);
	}

	[Fact]
	public void InAppPurchase_SuccessUnlocksTheProduct_FailureChangesNothing()
	{
		Load("MainMenu");
		// A failed purchase leaves the key unset; success stores 1 under the uppercase key for the
		// lowercase product id.
		GameUIManager.Instance.storeMng.OnPurchasedInapp(false, "ak47");
		Assert.Equal(0, PlayerPrefs.GetInt("AK47"));
		GameUIManager.Instance.storeMng.OnPurchasedInapp(true, "ak47");
		Assert.Equal(1, PlayerPrefs.GetInt("AK47"));
	}

	[Fact]
	public void LevelStart_ActivatesTheSavedLevelAndPlacesThePlayer_AndASniperLevelHandsOutItsRifle()
	{
		// TotalLevels 3 with SelectedLevel 2 opens the third level: only Level3 active and the
		// player at its PlayerStart.
		Load("AztekGame", 3, 2);
		Assert.Equal(new[] { false, false, true }, new[] { "Level1", "Level2", "Level3" }.Select(l => Find("Levels/" + l).activeSelf));
		Assert.Equal(Find("Levels/Level3/PlayerStart").transform.localPosition, Find("Player").transform.position);
		Assert.Equal("Snipe the two lookouts from the ridge", Text("Canvas/HUD/Objective/Objective"));
		Assert.Equal("1200", Text("Canvas/HUD/Objective/Reward"));
		Assert.Equal("关卡：3", Text("Canvas/HUD/Level"));
		// The HUD shows two remaining enemies, and the auto-aim and the off-screen indicator track
		// the same two targets.
		Assert.Equal("剩余敌人：2", Text("Canvas/HUD/Enemies"));
		Assert.Equal(2, AuxiliaryTargeting.Instance.targets.Count);
		Assert.Equal(2, Get<OffScreenIndicator>().targets.Count);
		Find("Canvas/HUD/Objective/Close").GetComponent<Button>().onClick.Invoke();
		Assert.False(Find("Canvas/HUD/Objective").activeSelf);
		Engine.SetAxis("Vertical", 1);
		Wait(1);
		Assert.Equal(Vector3.zero, Find("Player").transform.position);
		// The sniper level hands out its LevelSniper rifle with five rounds in all, magazine plus
		// reserve.
		WeaponBehavior rifle = Get<PlayerWeapons>().CurrentWeaponBehaviorComponent;
		Assert.Equal("LevelSniper", rifle.name);
		Assert.Equal(5, rifle.bulletsLeft + rifle.ammo);
	}

	[Fact]
	public void Tutorial_StopsTime_TypesItsPagesWithPictures_AndTheLastPageResumesPlay()
	{
		Load("AztekGame");
		// The first level opens on the tutorial with time stopped; engine time still runs, so the
		// page types its message while its pictures advance from 1 to 3.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(UIType.ObjEct, UI);
		Wait(0.2);
		Assert.True(Find("Canvas/Tutorial/Title_Im2/Picture1").activeSelf);
		Assert.False(Find("Canvas/Tutorial/Title_Im2/Picture2").activeSelf);
		Wait(2);
		Assert.Equal(Find("Canvas/Tutorial/Title_Im2/LableMessage").GetComponent<LableMessage>().message, Text("Canvas/Tutorial/Title_Im2/LableMessage"));
		Assert.True(Find("Canvas/Tutorial/Title_Im2/Picture3").activeSelf);
		// Each OK moves to the next page; OK on the last page ends the tutorial and restores time
		// scale 1.
		Key(OK);
		Assert.False(Find("Canvas/Tutorial/Title_Im2").activeSelf);
		Assert.Equal("Canvas/Tutorial/Title_Im3/Button", Selected);
		Key(OK);
		Assert.Equal("Canvas/Tutorial/Title_Im4/Button", Selected);
		Assert.Equal(0f, Time.timeScale);
		Key(OK);
		Assert.Equal(UIType.Empty, UI);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Find("Canvas/Tutorial/Title_Im4").activeSelf);
	}

	[Fact]
	public void TurningAndAutoAim_TurnsSeventyDegreesASecond_LocksOn_ThenLevelsThePitch()
	{
		Load("AztekGame", 3, 2);
		// On level 3, a full Horizontal axis for 0.5 seconds turns the yaw 35 degrees, so 70
		// degrees a second.
		Transform aim = AuxiliaryTargeting.Instance.transform, weapons = AuxiliaryTargeting.Instance.weaTrs;
		Engine.SetAxis("Horizontal", 1);
		Wait(0.5);
		Assert.Equal(35f, aim.eulerAngles.y, 1);
		Assert.False(AuxiliaryTargeting.Instance.isLookAt);
		// By 0.8 seconds auto-aim has locked on and turned both the view and the weapons to face
		// Terrorist_1's head within the Facing threshold.
		Wait(0.3);
		Transform head = Find("Terrorist_1/Head").transform;
		Assert.True(AuxiliaryTargeting.Instance.isLookAt);
		Assert.True(Facing(aim, head) && Facing(weapons, head));
		Engine.SetAxis("Horizontal", 0);
		// OK fires and kills the target; over the next second the lock releases and both pitches
		// return to 0.
		Key(OK);
		// Locked on slightly upward (x near 360), the pitch levels without swinging down.
		Assert.True(aim.eulerAngles.x > 359f);
		Wait(1);
		Assert.False(AuxiliaryTargeting.Instance.isLookAt);
		Assert.Equal(0f, aim.eulerAngles.x, 3);
		Assert.Equal(0f, weapons.eulerAngles.x, 3);
	}

	[Fact]
	public void Enemies_PatrolUntilTheyDetectThePlayer_ThenShootHim_AndStopWhilePaused()
	{
		PastTutorial();
		TerroristAI guard = Find("Terrorist_1").GetComponent<TerroristAI>(), patrol = Find("Terrorist_2").GetComponent<TerroristAI>();
		// Terrorist_2 patrols to x near -7 by 1.5 seconds and is alerted by 2.5, while Terrorist_1
		// stays at its post unalerted.
		Wait(1.5);
		Assert.Equal(-7f, patrol.transform.position.x, 0);
		Assert.False(patrol.isAlerted);
		Wait(1);
		Assert.True(patrol.isAlerted);
		Assert.False(guard.isAlerted);
		Assert.Equal(new Vector3(1.5f, 0, 20), guard.transform.position);
		Wait(5);
		// After five seconds of fire, health is between 1 and 50, the bar is red and its fill is
		// hit points over 100.
		Image bar = Find("Canvas/HUD/HealthBar").GetComponent<Image>();
		Assert.InRange(int.Parse(Text("Canvas/HUD/Health")), 1, 50);
		Assert.Equal(Color.red, bar.color);
		Assert.Equal(Get<FPSPlayer>().hitPoints / 100, bar.fillAmount);
		// Escape pauses; two more seconds leave health unchanged, so enemies stop firing while
		// paused.
		Key(KeyCode.Escape);
		string health = Text("Canvas/HUD/Health");
		Wait(2);
		Assert.Equal(health, Text("Canvas/HUD/Health"));
	}

	[Fact]
	public void Shooting_KillsWithAHeadShot_LeavesARagdollForThreeSeconds_AndCountsTheKill()
	{
		Load("AztekGame", 2, 1);
		// One shot at the locked head kills Terrorist_1, swaps in a ragdoll clone, drops it from
		// both target lists and counts one kill.
		Shoot();
		Assert.False(Find("Terrorist_1"));
		Assert.NotNull(Find("TerroristDead(Clone)"));
		Assert.DoesNotContain(AuxiliaryTargeting.Instance.targets, t => t.name == "Terrorist_1");
		Assert.Single(Get<OffScreenIndicator>().targets);
		Assert.Equal("剩余敌人：1", Text("Canvas/HUD/Enemies"));
		Assert.Equal("1", Text("Canvas/HUD/Score"));
		// The ragdoll lasts about three seconds: present at 2.9, gone by 3.1.
		Wait(2.9);
		Assert.NotNull(Find("TerroristDead(Clone)"));
		Wait(0.2);
		Assert.DoesNotContain(Engine.Hierarchy(), g => g.name == "TerroristDead(Clone)");
	}

	[Fact]
	public void WeaponHud_FollowsTheGunInHand()
	{
		Load("AztekGame", 3, 2);
		// The first frame shows 12 of 36 for the starting gun; by 1.1 seconds the sniper rifle is
		// in hand with 5 rounds, and one shot leaves 4.
		Engine.Frame();
		Assert.Equal("子弹：12/36", Text("Canvas/HUD/Bullets"));
		Wait(1.1);
		Assert.Equal("子弹：5/0", Text("Canvas/HUD/Bullets"));
		Assert.Equal("LevelSniper", Find("Canvas/HUD/GunIcon").GetComponent<Image>().overrideSprite.name);
		Key(OK);
		Engine.Frame();
		Assert.Equal("子弹：4/0", Text("Canvas/HUD/Bullets"));
	}

	[Fact]
	public void LevelComplete_ShowsTheRewardPaysItUnlocksTheNextLevel_AndContinueLoadsIt()
	{
		// 100 cash plus the level-1 reward of 500 shows 600; two kills finish the level, stopping
		// time, hiding the HUD and raising TotalLevels from 1 to 2.
		PlayerPrefs.SetInt("TotalCash", 100);
		PastTutorial();
		Shoot();
		Shoot();
		Assert.Equal(UIType.Success, UI);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Find("Canvas/HUD").activeSelf);
		Assert.Equal("500", Text("Canvas/Success/Reward"));
		Assert.Equal("600", Text("Canvas/Success/Cash"));
		Assert.Equal(2, PlayerPrefs.GetInt("TotalLevels"));
		Engine.Frame();
		Assert.Equal("Canvas/Success/Image/BG/Continue", Selected);
		Key(OK);
		Assert.Equal("AztekGame", Engine.SceneName);
		Assert.Equal("关卡：2", Text("Canvas/HUD/Level"));
	}

	[Fact]
	public void LevelFailed_ShowsTheCash_AndTheStoreReturnsToTheFailPanelOnReplay()
	{
		PlayerPrefs.SetInt("TotalCash", 300);
		PastTutorial();
		// Standing idle for 12 seconds lets the guards kill the player; the fail panel shows the
		// unchanged 300 cash.
		Wait(12);
		Assert.Equal(UIType.Fail, UI);
		Assert.Equal("0", Text("Canvas/HUD/Health"));
		Assert.Equal("300", Text("Canvas/Fail/Cash"));
		Assert.Equal(GameState.Failed, GameManager.instance.gameState);
		Engine.Frame();
		Assert.Equal("Canvas/Fail/Image/BG/Store_Btn", Selected);
		// The store opened from the fail panel returns to it on Escape with Replay selected, and
		// replaying restores full health.
		Key(OK);
		Assert.True(Find("Canvas/Store").activeSelf);
		Engine.Frame();
		Key(KeyCode.Escape);
		Assert.False(Find("Canvas/Store").activeSelf);
		Assert.True(Find("Canvas/Fail").activeSelf);
		Assert.Equal(UIType.Fail, UI);
		Assert.Equal("Canvas/Fail/Image/BG/Replay", Selected);
		Key(OK);
		Assert.Equal("100", Text("Canvas/HUD/Health"));
	}

	[Fact]
	public void Pause_StopsTime_TintsTheLabels_SavesTheSensitivity_AndEscapeResumes()
	{
		Load("AztekGame", 2, 1);
		Key(KeyCode.Escape);
		Assert.True(Find("Canvas/Pause").activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(GameState.Paused, GameManager.instance.gameState);
		Engine.Frame();
		// While paused, the selected label's red is 254/255 and the others' is 28/255.
		Assert.Equal(254f / 255f, Find("Canvas/Pause/Image/BG/Continue/Text").GetComponent<Text>().color.r);
		Assert.Equal(28f / 255f, Find("Canvas/Pause/Image/BG/Replay/Text").GetComponent<Text>().color.r);
		// Three steps down reach sensitivity; one Right sets 3.9, which is saved to SensAim, shown
		// and applied to mouse look at once.
		Key(KeyCode.DownArrow, 3);
		Key(KeyCode.RightArrow);
		Assert.Equal(3.9f, PlayerPrefs.GetFloat("SensAim"), 3);
		Assert.Equal("3.9", Text("Canvas/Pause/Sensitivity"));
		Assert.Equal(3.9f, Get<SmoothMouseLook>().sensitivity, 3);
		Key(KeyCode.Escape);
		Assert.False(Find("Canvas/Pause").activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(UIType.Empty, UI);
		Assert.Equal(GameState.Gameplay, GameManager.instance.gameState);
	}

	[Fact]
	public void LevelTwo_ShowsItsFinishPanelFirst_AndItsStoreTripEndsWithTheLevelComplete()
	{
		// Finishing level 2 shows the LevelTwoFinish panel first and sets LevelTwoPanleYes to 1
		// after a frame.
		Load("AztekGame", 2, 1);
		Shoot();
		Shoot();
		Assert.Equal(UIType.LevelTwoFin, UI);
		Assert.True(Find("Canvas/LevelTwoFinish").activeSelf);
		Engine.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("LevelTwoPanleYes"));
		Assert.False(Find("Canvas/HUD").activeSelf);
		// OK opens the store; leaving it with Escape shows the level complete, raises TotalLevels
		// to 3 and clears the flag.
		Key(OK);
		Assert.True(Find("Canvas/Store").activeSelf);
		Engine.Frame();
		Key(KeyCode.Escape);
		Assert.Equal(UIType.Success, UI);
		Assert.True(Find("Canvas/Success").activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("TotalLevels"));
		Assert.Equal(0, PlayerPrefs.GetInt("LevelTwoPanleYes"));
	}

	[Fact]
	public void AdSlot_NamesTheAdNetwork()
	{
		Load("AztekGame", 2, 1);
		// ShowADS writes the ad network's name to Console.Error, which is captured, restored and
		// accepted as either of two names.
		StringWriter log = new StringWriter();
		TextWriter error = Console.Error;
		Console.SetError(log);
		try
		{
			Get<GameplayController>().ShowADS();
		}
		finally
		{
			Console.SetError(error);
		}
		Assert.Contains(log.ToString().Trim(), new[] { "unityads", "admob" });
	}
}
