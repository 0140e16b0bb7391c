/*
 * Tests the game rules directly: most call GameManager's updateTerroristKills twice to end a level
 * without shooting, or apply damage straight to the player or an enemy, then check the UI state
 * and PlayerPrefs.
 */
using lansaLor;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the features rest on, related cases grouped.</summary>
public class RuleTests : Play
{
	/// <summary>
	/// Rows are TotalLevels, the zero-based SelectedLevel and the expected TotalLevels: finishing
	/// level 1 of 1 unlocks 2, level 3 stays at 3, and replaying level 1 with 2 unlocked changes
	/// nothing.
	/// </summary>
	[Theory]
	[InlineData(1, 0, 2)] // the furthest level unlocks the next
	[InlineData(3, 2, 3)] // capped at the mission's three levels
	[InlineData(2, 0, 2)] // replaying an earlier level unlocks nothing
	public void Progress_AdvancesOnlyFromTheFurthestLevel_CappedAtTheMission(int totalLevels, int selectedLevel, int expected)
	{
		Load("AztekGame", totalLevels, selectedLevel);
		// Two kills clear the level's two enemies and end it.
		GameManager.instance.updateTerroristKills();
		GameManager.instance.updateTerroristKills();
		Assert.Equal(UIType.Success, UI);
		Assert.Equal(expected, PlayerPrefs.GetInt("TotalLevels"));
	}

	[Fact]
	public void Reward_IsSkippedOnceWhereLevelCashTwoIsSet()
	{
		PlayerPrefs.SetInt("TotalCash", 100);
		// With LevelCashTwo set, finishing level 3 leaves the 100 cash unpaid and resets the flag,
		// so only that one reward is skipped.
		PlayerPrefs.SetInt("LevelCashTwo", 1);
		Load("AztekGame", 3, 2);
		GameManager.instance.updateTerroristKills();
		GameManager.instance.updateTerroristKills();
		Assert.Equal(100, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal(0, PlayerPrefs.GetInt("LevelCashTwo"));
	}

	[Fact]
	public void Continue_AfterTheLastLevel_ShowsTheCompleteScreen_WhoseHomeLoadsTheMenu()
	{
		Load("AztekGame", 3, 2);
		GameManager.instance.updateTerroristKills();
		GameManager.instance.updateTerroristKills();
		// Continue after the third level stays in the game scene and shows Complete; its Home
		// button then loads the menu.
		Engine.Frame();
		Key(OK);
		Assert.Equal("AztekGame", Engine.SceneName);
		Assert.Equal(UIType.Complete, UI);
		Assert.True(Find("Canvas/Complete").activeSelf);
		Engine.Frame();
		Assert.Equal("Canvas/Complete/Home_Btn", Selected);
		Key(OK);
		Assert.Equal("MainMenu", Engine.SceneName);
	}

	[Fact]
	public void KillAfterThePlayerDied_LeavesTheLevelFailed()
	{
		Load("AztekGame", 2, 1);
		// 100 damage kills the player; later kills keep the failed state and leave TotalLevels at
		// 2.
		Get<FPSPlayer>().ApplyDamage(100, null, false);
		Assert.Equal(UIType.Fail, UI);
		GameManager.instance.updateTerroristKills();
		GameManager.instance.updateTerroristKills();
		Assert.Equal(UIType.Fail, UI);
		Assert.Equal(GameState.Failed, GameManager.instance.gameState);
		Assert.Equal(2, PlayerPrefs.GetInt("TotalLevels"));
	}

	[Fact]
	public void Purchase_WithTooLittleCash_BlinksTheWarningAndChargesNothing_AndNoReturnsToTheStore()
	{
		// 499 is one short of MP5's 500 price, so confirming only shows the warning; Down to No
		// returns to the gun list with Next selected.
		PlayerPrefs.SetInt("TotalCash", 499);
		Load("MainMenu");
		Key(KeyCode.DownArrow);
		Key(OK);
		Engine.Frame();
		Key(KeyCode.DownArrow);
		Key(OK);
		Engine.Frame();
		Key(OK);
		Assert.True(Find("Canvas/Store/StoreThree/NotEnoughCash").activeSelf);
		Assert.Equal(499, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal(0, PlayerPrefs.GetInt("MP5"));
		Key(KeyCode.DownArrow);
		Key(OK);
		Assert.False(Find("Canvas/Store/StoreThree").activeSelf);
		Assert.True(Find("Canvas/Store/GunStore").activeSelf);
		Assert.Equal("Canvas/Store/GunStore/Next", Selected);
		Assert.Equal(UIType.StoreTwo, UI);
		Key(KeyCode.Escape);
		Assert.Equal(UIType.MainMenu, UI);
	}

	[Fact]
	public void HeadHit_DealsOneHundredTwenty_WhereABodyHitDealsTheWeaponDamage()
	{
		Load("AztekGame", 2, 1);
		TerroristAI enemy = Find("Terrorist_1").GetComponent<TerroristAI>();
		// A 34-point body hit takes health from 100 to 66, alerts the enemy and plays a hit
		// animation; the head hit deals 120 instead, 66 - 120 = -54.
		enemy.GetComponent<Damage>().ApplyDamage(34, Vector3.forward);
		Assert.Equal(66, enemy.Health);
		Assert.True(enemy.isAlerted);
		Assert.Contains(new[] { "Hitted_1", "Hitted_2", "Hitted_3" }, h => enemy.animator.GetCurrentAnimatorStateInfo(0).IsName(h));
		Find("Terrorist_1/Head").GetComponent<Damage>().ApplyDamage(34, Vector3.forward);
		Assert.True(enemy.isDead);
		Assert.Equal(-54, enemy.Health);
	}

	[Fact]
	public void AutoAim_LeavesATargetOutOfItsAngleOrBehindAWall()
	{
		Load("AztekGame", 3, 2);
		// There is no lock in the first 0.2 seconds; the lock that comes by 3 seconds faces
		// Terrorist_2, not Terrorist_1.
		Wait(0.2);
		Assert.False(AuxiliaryTargeting.Instance.isLookAt);
		Wait(2.8);
		Assert.True(AuxiliaryTargeting.Instance.isLookAt);
		Assert.True(Facing(AuxiliaryTargeting.Instance.transform, Find("Terrorist_2/Head").transform));
	}

	[Fact]
	public void PauseContinueButton_ResumesLikeEscape_AndEscapePausesAgain()
	{
		Load("AztekGame", 2, 1);
		// The Continue button resumes like Escape does, and a later Escape pauses again.
		Key(KeyCode.Escape);
		Engine.Frame();
		Key(OK);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Find("Canvas/Pause").activeSelf);
		Key(KeyCode.Escape);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Find("Canvas/Pause").activeSelf);
	}

	[Fact]
	public void SniperLevel_KeepsItsRifleOverTheChosenGun()
	{
		PlayerPrefs.SetInt("fpsGuns3", 1);
		PlayerPrefs.SetInt("firsstWeapon", 3);
		// Weapon 7 is in hand despite the chosen gun 3, which stays owned.
		Load("AztekGame", 3, 2);
		Wait(3.1);
		Assert.Equal(7, Get<PlayerWeapons>().currentWeapon);
		Assert.True(Get<PlayerWeapons>().weaponOrder[3].GetComponent<WeaponBehavior>().haveWeapon);
	}
}
