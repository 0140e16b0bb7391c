/*
 * Runs one level of a mission. Awake picks the level index from saved preferences, fetches that
 * level's data from GameData and starts it. Starting shows the objective panel, enables only that
 * level's scene object and places the player. Later calls from gameplay update the HUD and end the
 * level. Completing the level unlocks the next one and pays the reward through PlayerPrefs, which
 * the menus and the next scene load read back.
 */
using UnityEngine;
using UnityEngine.UI;
using lansaLor;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class GameplayController : MonoBehaviour
{
	public GameObject uicanvas;

	public Text TargetTxt, ScoreTxt, GrenadeTxt, hpLable;

	public Image PlayerHealthBar, hpImage;

	public Transform Player;
	/// <summary>
	/// Level data for mission 0, looked up in Awake. ShowLevelObjective and LevelCompleted read it,
	/// so it must be set before StartGame runs.
	/// </summary>
	Level _selectedLevel;

	public int SelectedLevel;
	public bool Testing;

	public GameObject _tutorialPanel;
	public bool isTutorial;

	public GameObject _levelObjectivePanel, _levelComplete, _levelFailed, _levelPaused;

	public Text currrentLable;

	public GunDataManager gundata;

	public GameObject loadingPanle;

	[System.Serializable]
	public class LevelDesing
	{
		public Transform PlayerStartPose;
		public GameObject LevelObj;
		public bool isSniperLevel;
		public int SniperBullets = 5;
	}

	public LevelDesing[] AllLevels;

	bool gamePaused;
	void Awake()
	{
		

		if (PlayerPrefs.HasKey("Tutorial") == false){
            PlayerPrefs.SetString("Tutorial", "NotDone");
		}
		

		// In Testing mode the Inspector value is kept. LevelCompleted and OnContinueePressed still
		// use the stored SelectedLevel key, so the two can differ.
		if (Testing == false)
            SelectedLevel = PlayerPrefs.GetInt("SelectedLevel");

		if (GameData.Instance)
			_selectedLevel = GameData.Instance.getSelectedLevel(0, SelectedLevel);

		StartGame();

	}
	/// <summary>
	/// h is on a 0–100 scale: 40 gives a fill of 0.4 and turns the bar red. Nothing here turns the
	/// colors back once they are red.
	/// </summary>
	public void SetPlayerHealth(float h)
	{
		if (h <= 50)
		{
			PlayerHealthBar.color = Color.red;
			hpLable.color = Color.red;
			hpImage.color = Color.red;
		}
		hpLable.text = ((int)h) + "";
		PlayerHealthBar.fillAmount = h / 100;
	}

	void Start()
	{

		// Start runs after Awake, so ActivateLevel has already enabled the level object.
		// GetComponentsInChildren only returns active components, so this order matters.
		GameManager.instance.setCurrentLevel(_selectedLevel);

		for (int i = 0; i < 1; i++)
		{
			// Enemies are taken from the second child of the active level object. Each is
			// registered as a target, then moved to the scene root.
			TerroristAI[] all = AllLevels[SelectedLevel].LevelObj.transform.GetChild(1).GetComponentsInChildren<TerroristAI>();
			foreach (TerroristAI c in all)
			{
				AuxiliaryTargeting.Instance.targets.Add(c.transform);
				c.transform.SetParent(null);
			}
		}

	}

	public void updateTargetTxt(int t, int totalTarget)
	{
		// Only the remaining count t is shown.
		TargetTxt.text = "剩余敌人：" + t;
	}

	public void updateScoreTxt(int score)
	{
		ScoreTxt.text = score.ToString();
	}

	void ActivateLevel(int sLevel)
	{
		for (int i = 0; i < AllLevels.Length; i++)
		{
			if (i == sLevel)
			{
				AllLevels[i].LevelObj.SetActive(true);
				// The start pose's local values are applied to the player.
				Player.position = AllLevels[i].PlayerStartPose.localPosition;
				Player.rotation = AllLevels[i].PlayerStartPose.localRotation;
				FindObjectOfType<InputControl>().enableJoystick(!GameData.Instance.getSelectedLevel(0, SelectedLevel).isSniperLevel);
				// Whether a level is a sniper level comes from the GameData entry, not from
				// LevelDesing.isSniperLevel. Only SniperBullets is taken from LevelDesing.
				if (GameData.Instance.getSelectedLevel(0, SelectedLevel).isSniperLevel)
				{
					FindObjectOfType<GunDataManager>().setWeapon(7, AllLevels[i].SniperBullets);
				}
			}
			else
			{
				AllLevels[i].LevelObj.SetActive(false);
			}
		}
	}

	#region GameState
	void StartGame()
	{
		ShowLevelObjective();
		ActivateLevel(SelectedLevel);
		// The label is one-based, so index 0 shows as level 1.
		currrentLable.text = "关卡：" + (SelectedLevel + 1);
	}
	public void ShowLevelObjective()
	{
		_levelObjectivePanel.GetComponent<LevelObjective>().setObjectivePanel(_selectedLevel.getObjective(), _selectedLevel.getReward().ToString(), SelectedLevel);
		gundata.gui();
	}

	public void LevelCompleted()
	{
		uicanvas.SetActive(false);
		Time.timeScale = 0f;
		// TotalLevels counts unlocked levels, so this unlocks the next one only when the highest
		// unlocked level is replayed. Example: with TotalLevels 3 and SelectedLevel 2, TotalLevels
		// becomes 4, capped at the mission's level count.
		if (PlayerPrefs.GetInt("TotalLevels") - PlayerPrefs.GetInt("SelectedLevel") == 1)
		{
			PlayerPrefs.SetInt("TotalLevels", PlayerPrefs.GetInt("TotalLevels") + 1);
			if (PlayerPrefs.GetInt("TotalLevels") >= GameData.Instance.getSelectedMission(0).Levels.Length)
			{
				PlayerPrefs.SetInt("TotalLevels", GameData.Instance.getSelectedMission(0).Levels.Length);
			}
		}

		// If LevelCashTwo is 1, this completion pays no cash and the flag is cleared.
		if(PlayerPrefs.GetInt("LevelCashTwo") != 1)
        {
			print("1asfasfsdfsdfd");
			PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + _selectedLevel.getReward());
		}
		else
        {
            PlayerPrefs.SetInt("LevelCashTwo", 0);
        }

		GameUIManager.Instance.ChangeCurrentUIType(UIType.Success);
		_levelComplete.SetActive(true);
	}

	/// <summary>
	/// Unlike LevelCompleted, this leaves the time scale running.
	/// </summary>
	public void LevelFailed()
	{
		uicanvas.SetActive(false);
		GameUIManager.Instance.ChangeCurrentUIType(UIType.Fail);
		_levelFailed.SetActive(true);
	}
    public void OnHomePressed()
    {
		loadingPanle.SetActive(true);
        SceneManager.LoadScene("MainMenu");
    }

	public void OnReplayPressed()
	{
		SceneManager.LoadScene("AztekGame");
	}

	public void OnContinueePressed()
	{
		// Example: SelectedLevel 2 becomes 3. If TotalLevels is 4, 3 < 4 and the scene reloads
		// with the new level.
		PlayerPrefs.SetInt("SelectedLevel", PlayerPrefs.GetInt("SelectedLevel") + 1);
		if (PlayerPrefs.GetInt("SelectedLevel") >= PlayerPrefs.GetInt("TotalLevels"))
		{
			GameUIManager.Instance.completePanle.SetActive(true);
			GameUIManager.Instance.ChangeCurrentUIType(UIType.Complete);
		}
		else
		{
			SceneManager.LoadScene("AztekGame");
		}
	}
	public void GamePause()
	{
		// The same call pauses and resumes. LevelPause.OnEnable sets the Paused state, and
		// resuming sets it back to Gameplay.
		gamePaused = !gamePaused;
		if (gamePaused)
		{
			_levelPaused.SetActive(true);
			GameUIManager.Instance.ChangeCurrentUIType(UIType.Pause);
			Time.timeScale= 0f;
		}
		else
		{
			_levelPaused.SetActive(false);
			GameUIManager.Instance.ChangeCurrentUIType(UIType.Empty);
			Time.timeScale = 1f;
			GameManager.instance.gameState = GameState.Gameplay;
		}
	}

	void ShowTutorial()
	{
		_tutorialPanel.SetActive(true);
	}
    #endregion
    #region MyRegion
    public void ShowADS()
	{
		// Either branch is taken about half the time.
		int event_no = UnityEngine.Random.Range(0, 100) % 2 ;
		if (event_no == 1)
		{
			print("unityads");
		}
		else
		{
			print("admob");
		}
	}

    #endregion
}
