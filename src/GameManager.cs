using UnityEngine;
using lansaLor;

/// <summary>
/// Keeps the state of the running level, counts the kills against the level's target and ends the
/// level as failed or completed.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager instance;

	public GameState gameState;

	Level currentLevel;
	int kills;
	bool levelTwoFinShown;

	/// <summary>
	/// Time starts running here, since the menu and a completed level leave timeScale at 0.
	/// </summary>
	void Awake()
	{
		instance = this;
		gameState = GameState.Gameplay;
		Time.timeScale = 1f;
	}

	public void setCurrentLevel(Level level)
	{
		currentLevel = level;
		kills = 0;
		updateTexts();
	}

	public void updateTerroristKills()
	{
		kills++;
		updateTexts();
		CheckGameStatus();
	}

	void updateTexts()
	{
		GameplayController gameplay = FindObjectOfType<GameplayController>();
		gameplay.updateTargetTxt(currentLevel.getTarget() - kills, currentLevel.getTarget());
		gameplay.updateScoreTxt(kills);
	}

	/// <summary>
	/// A dead player fails the level. Reaching the target completes it, except that the second
	/// level first shows its finish panel, whose store closes by calling this again.
	/// </summary>
	public void CheckGameStatus()
	{
		if (gameState == GameState.Completed || gameState == GameState.Failed)
			return;

		if (FindObjectOfType<FPSPlayer>().hitPoints <= 0)
		{
			gameState = GameState.Failed;
			FindObjectOfType<GameplayController>().LevelFailed();
		}
		else if (kills >= currentLevel.getTarget())
		{
			if (PlayerPrefs.GetInt("SelectedLevel") == 1 && !levelTwoFinShown)
			{
				levelTwoFinShown = true;
				GameUIManager.Instance.levelTwoFinshPanle.SetActive(true);
				GameUIManager.Instance.ChangeCurrentUIType(UIType.LevelTwoFin);
			}
			else
			{
				gameState = GameState.Completed;
				FindObjectOfType<GameplayController>().LevelCompleted();
			}
		}
	}
}
