/*
 * Drives the main menu scene. It shows one named CanvasGroup menu at a time and fades it in,
 * tracks level unlocking through the PlayerPrefs keys TotalLevels and SelectedLevel, and starts
 * loading the game scene. Start seeds those keys, builds the level button list from LevelParent's
 * children, refreshes the lock icons and then calls SelectLevel. OpenMenu records the current menu
 * and sets canChange, and Update acts on that flag each frame until the alpha reaches 1. Menu
 * changes are mirrored to GameUIManager as a UIType, and Back checks that state before falling
 * back to currentMenu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour {

    public GameObject storepanel;
    public GameObject canvasObjRef;
    /// <summary>
    /// Menus are found by their GameObject name, so names passed to OpenMenu must match these
    /// objects exactly.
    /// </summary>
    public CanvasGroup[] Menues;
    public string currentMenu ="MainMenu";
    /// <summary>
    /// Alpha units per second for the fade-in; at 2 a menu goes from 0 to 1 in half a second.
    /// </summary>
    public float changeSpeed = 2;

    /// <summary>
    /// Set by OpenMenu and cleared by Update once the fade finishes; CurrentMenuCG must be assigned
    /// whenever this is true.
    /// </summary>
    private bool canChange = false;
    private CanvasGroup CurrentMenuCG;
    /// <summary>
    /// Seconds between typed characters, so at 0.5 a 10-character description takes 5 seconds to
    /// appear.
    /// </summary>
    public float typingSpeed = 0.5f;

    // Level References //
    public Text DescriptionTxt;
    public Text LevelTxt;
    public Text MissionTitleTxt;
    public Text MissionDescriptionTxt;
    public GameObject GameStartPanel;
    public Text ObjectiveTxt;
    public Text RewardTxt;
    public string levelDescription = "Hello world!";


    public GameObject LevelParent;
    public List<Button> LevelButtons = new List<Button>();
    public Sprite Locked;
    public Sprite Unlocked;

    /// <summary>
    /// Indexed in parallel with LevelButtons, so both arrays need at least as many entries as there
    /// are buttons.
    /// </summary>
    public GameObject[] locked;
    public GameObject[] unLocked;

    /// <summary>
    /// Zero-based level index; the player sees it as currentLevel + 1.
    /// </summary>
    private int currentLevel = 0;
    private int i;
    public GameObject loadingPanle;
    #region MonoBehaviour Functions //============================================================================================//

    void Start()
    {
        Time.timeScale = 1.0f;
        OpenMenu("MainMenu");
        if (!PlayerPrefs.HasKey("TotalLevels"))
        {
            PlayerPrefs.SetInt("TotalLevels", 1);
        }
        if (!PlayerPrefs.HasKey("SelectedLevel"))
        {
            PlayerPrefs.SetInt("SelectedLevel", 0);
        }

        LevelButtons.Clear();

        // The last child of LevelParent is skipped, so with 6 children only the first 5 become
        // level buttons.
        for (int i = 0; i < LevelParent.transform.childCount-1; i++)
        {
            LevelButtons.Add(LevelParent.transform.GetChild(i).gameObject.GetComponent<Button>());
        }

        MissionTitleTxt.text = GameData.Instance.getSelectedMission(0).getName();
        MissionDescriptionTxt.text = GameData.Instance.getSelectedMission(0).getDescription();

        UpdateLevelsUI();
        // TotalLevels - 1 is the highest unlocked index, so the unlock check inside SelectLevel
        // passes for it.
        SelectLevel(PlayerPrefs.GetInt("TotalLevels")-1);
    }

    void UpdateLevelsUI()
    {
        for (int i = 0; i < LevelButtons.Count; i++)
        {
            // Indexes below the TotalLevels count are unlocked; with TotalLevels 3, buttons 0 to 2
            // are enabled and the rest show their locked object.
            if (i < PlayerPrefs.GetInt("TotalLevels"))
            {
                locked[i].SetActive(false);
                LevelButtons[i].enabled = true; 
                unLocked[i].SetActive(true);
            }
            else
            {
                locked[i].SetActive(true);
                LevelButtons[i].enabled = false;
                unLocked[i].SetActive(false);
            }
        }
    }

    IEnumerator typeMyMessage(string _message, bool isLocked)
    {
        DescriptionTxt.text = string.Empty;
        LevelTxt.text = string.Empty;
        RewardTxt.text = string.Empty;

        if (GameStartPanel.activeInHierarchy)
        {
            GameStartPanel.SetActive(false);
        }

        // for level description 
        foreach (char letter in _message)
        {
            DescriptionTxt.text += letter;
            yield return new WaitForSeconds(typingSpeed);
        }

        LevelTxt.text = "Level: " + (currentLevel + 1).ToString();
        RewardTxt.text = GameData.Instance.getSelectedLevel(0, currentLevel).getReward().ToString();

        // LevelYes passes true and LevelNo passes false, so the start panel appears only for an
        // unlocked level, and only after its text has finished typing.
        GameStartPanel.SetActive(isLocked);
     
        // to stop the coroutine.
        StopAllCoroutines();
    }

    void Update () {
        if (canChange == true)
        {
            if (CurrentMenuCG.alpha != 1)
            {
                // MoveTowards never overshoots, so alpha lands exactly on 1 and the else branch
                // runs on a later frame.
                CurrentMenuCG.alpha = Mathf.MoveTowards(CurrentMenuCG.alpha, 1, Time.deltaTime * changeSpeed);
            }
            else
            {
                CurrentMenuCG.interactable = true;
                CurrentMenuCG.blocksRaycasts = true;
                canChange = false;
            }
        }

	}
    #endregion


    #region Custom Functions //===================================================================================================//
    public void OpenMenu(string Name)
    {
        foreach (CanvasGroup CG in Menues)
        {
            // Only the named menu is activated; if no name matches, every menu is hidden and the
            // previously recorded current menu stays unchanged.
            if (CG.gameObject.name == Name)
            {
				currentMenu = Name;
                CurrentMenuCG = CG;
                canChange = true;
                CG.gameObject.SetActive(true);

                if (Name.Equals("LevelSelection"))
                {
                    GameUIManager.Instance.ChangeCurrentUIType(UIType.Level);
                }
                else if (Name.Equals("Settings"))
                {
                    GameUIManager.Instance.ChangeCurrentUIType(UIType.Setting);
                }
                else if (Name.Equals("Store"))
                {
                    GameUIManager.Instance.ChangeCurrentUIType(UIType.StoreTwo);
                }
                else if (Name.Equals("ExitMenu"))
                {
                    GameUIManager.Instance.ChangeCurrentUIType(UIType.Quit);
                }
                else if (Name.Equals("MainMenu"))
                {
                    GameUIManager.Instance.ChangeCurrentUIType(UIType.MainMenu);
                }
            }
            else
            {
                CG.gameObject.SetActive(false);
                // Hidden menus are reset to alpha 0 so the next OpenMenu fades them in from
                // transparent.
                CG.alpha = 0;
                CG.blocksRaycasts = false;
            }
        }
    }
	
    public void Back()
    {
        // The level start panel is tracked only in GameUIManager, so it is checked before
        // currentMenu.
        if (GameUIManager.Instance.currentUI.Equals(UIType.LevelStart)) //level start panel back
        {
            GameUIManager.Instance.OnLevelPanleReturnClick();
        }
        else
        {
            // Back from the main menu opens the exit prompt, while unknown menu names do nothing.
            switch (currentMenu)
            {
                case ("ExitMenu"):
                    OpenMenu("MainMenu");
                    break;

                case ("MainMenu"):
                    OpenMenu("ExitMenu");
                    break;

                case ("LevelSelection"):
                    OpenMenu("MainMenu");
                    break;

                case ("Settings"):
                    OpenMenu("MainMenu");
                    break;

                case ("Store"):
                    StoreUIManager storeManager = FindObjectOfType<StoreUIManager>();
                    if (storeManager.currentSubmenu == "Categories")
                    {
                        OpenMenu("MainMenu");
                    }
                    else
                    {
                        OpenMenu("MainMenu");
                    }
                    break;

                default:
                    break;
            }
        }

    }

    public void PlayGame()
    {
        // Loading by name works only for scenes included in the build settings.
        SceneManager.LoadSceneAsync("AztekGame");
    }

    public void SelectLevel(int lvl)
    {
        currentLevel = lvl;
        // currentLevel is stored even for a locked index, but only an unlocked one saves
        // SelectedLevel and starts the scene load.
        if (lvl < PlayerPrefs.GetInt("TotalLevels"))
        {
            loadingPanle.SetActive(true);
            PlayerPrefs.SetInt("SelectedLevel", currentLevel);
            levelDescription = GameData.Instance.getSelectedLevel(0, currentLevel).getObjective();
            PlayGame();
            playbutton();
        }
    }

    public void LevelYes()
    {
        PlayerPrefs.SetInt("SelectedLevel", currentLevel);
        levelDescription = GameData.Instance.getSelectedLevel(0, currentLevel).getObjective();
        // Stopping first keeps an earlier typing run from writing into the same text fields.
        StopAllCoroutines();
        StartCoroutine(typeMyMessage(levelDescription, true));
    }

    public void LevelNo()
    {
        levelDescription = "You have to complete the previous level";
        StopAllCoroutines();
        StartCoroutine(typeMyMessage(levelDescription, false));
    }

    public void playbutton()
    {
        Time.timeScale = 0f;
    }
    
    public void quitApplication()
    {
        Application.Quit();
    }

    public void OnButtonClick(string typeOfButton)
    {

        // Share returns without any action, and any unrecognized button string also passes through
        // doing nothing.
        if (typeOfButton.Equals("Share"))
            return;

        if (typeOfButton.Equals("MoreGames"))
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
            return;
        }

        if (typeOfButton.Equals("Rateus"))
        {
            // The store page address is built from the running app's bundle identifier.
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        }
    }

    public void storesystem()
    {
        storepanel.SetActive(true);

    }

    public void storesystemback()
    {
        storepanel.SetActive(false);
    }
    #endregion

}
