/*
 * Runs a per-frame state machine that drives keyboard and gamepad navigation across the game's
 * menu panels, keyed on currentUI. ChangeCurrentUIType sets the once flag, so on the next Update
 * the matching case runs its setup a single time: ResetUI selects a default button by hierarchy
 * path, and Fail, Success, Pause and LevelTwoFin also collect their button labels through
 * CurrentColorLaleList. After that, Escape either backs out or closes the panel, and the confirm
 * keys invoke the selected Button's onClick. Awake publishes the static Instance, which other
 * components read to check currentUI. ShowNextTitleLable advances the ObjEct tutorial pages from a
 * comma-separated code.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.EventSystems;
using lansaLor;


public class GameUIManager : MonoBehaviour {

    /// <summary>
    /// State that Update switches on; assigning it directly skips the once-guarded setup unless
    /// once is also true.
    /// </summary>
    public UIType currentUI;
	/// <summary>
	/// Set true by Start and ChangeCurrentUIType; the active case runs its setup on the next Update
	/// and then clears it.
	/// </summary>
	public bool once;
    public Transform defaultButton;

    /// <summary>
    /// Created from the Resources prefab "Prefab/Pointer" in Start when not assigned; ShowPointer
    /// reparents it onto whichever element should be marked.
    /// </summary>
    public GameObject pointer;

    public GameObject mainMenuPanle;
    public GameObject quitPanle;
    public GameObject storePanle;
    public GameObject settingPanle;
    public GameObject levelPanle;
    public GameObject failPanle;
    public GameObject SuccessPanle;
    public GameObject pausePanle;
    public GameObject objEctPanle;
    public GameObject storeTwoPanle;
    public GameObject completePanle;
    public GameObject storeThreePanle;
    public GameObject levelTwoFinshPanle;
    public GameObject levleTitle;


   
    public GameplayController gamePlayClo;
    public UIManager uiMng;

    
    private KeyCode LeTVKeyCode;

    public RectTransform levlePnale;
    public RectTransform levleStartPanle;

    /// <summary>
    /// Assigned in Awake, so the most recently awakened GameUIManager is the one other scripts
    /// reach.
    /// </summary>
    public static GameUIManager Instance;

    public StoreUIManager storeMng;

    /// <summary>
    /// Writes "LevelSucess" as 0 only when the key is absent, so a stored value survives restarts.
    /// </summary>
    void Awake()
    {
        Instance = this;
        if(!PlayerPrefs.HasKey("LevelSucess"))
        {
            PlayerPrefs.SetInt("LevelSucess",0);
        }
    }
	
    /// <summary>
    /// In the MainMenu scene the level title is shown and the level buttons are disabled; in
    /// AztekGame with SelectedLevel 0 the tutorial opens instead.
    /// </summary>
    void Start () {
        if (pointer == null)
        {
            pointer = (GameObject)Instantiate(Resources.Load("Prefab/Pointer"));
    
        }

        if (SceneManager.GetActiveScene().name.Equals("MainMenu"))
        {
            CloseLevelPanleStartUI();
        }

        // Must exist before CurrentColorLaleList runs, since that method starts with Clear on this
        // list.
        colorLables = new List<Text>();
        once = true;
        // Example: SelectedLevel 0 puts the ObjEct state on, shows the second tutorial image and
        // freezes time with timeScale 0; once is already true, so the ObjEct case selects its
        // button on the first Update, and ShowNextTitleLable later restores timeScale 1.
        if (SceneManager.GetActiveScene().name.Equals("AztekGame")&& gamePlayClo.SelectedLevel == 0)
        {
            currentUI = UIType.ObjEct;
            mylableGameIm[1].SetActive(true);
            Time.timeScale = 0;
            
        }

    }
    void OnEnable()
    {
        

    }
    // Update is called once per frame
    private KeyCode MI_OK = (KeyCode)10;
    /// <summary>
    /// Each case follows one pattern: one-time setup behind once, an Escape handler that returns
    /// early, then confirm keys that invoke the selected object's Button.onClick directly instead
    /// of sending a submit event.
    /// </summary>
    void Update () {

        switch(currentUI)
        {
            case UIType.MainMenu:
                if (once)
                {
                    ResetUI(mainMenuPanle, "Play",UIType.MainMenu);
                    once = false;
                }
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    uiMng.Back();
                    return;
                }
                if (Input.GetKeyDown(KeyCode.JoystickButton0)||Input.GetKeyDown(MI_OK)|| Input.GetKeyDown(KeyCode.Y) || Input.GetKeyDown(LeTVKeyCode))
                {
                    // Confirm acts on the EventSystem's current selection, which ResetUI set
                    // during setup.
                    GameObject currentObj = EventSystem.current.currentSelectedGameObject;
                    Button currentButton;
                    if((currentButton = currentObj.GetComponent<Button>())!=null)
                    {
                        currentButton.onClick.Invoke();
                    }
                }
                break;
            case UIType.Quit:
                if (once)
                {
                    ResetUI(quitPanle,"NO",UIType.Quit);
                    once = false;
                }
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    uiMng.Back();
                    return;
                }
                if (Input.GetKeyDown(KeyCode.JoystickButton0)||Input.GetKeyDown(MI_OK)|| Input.GetKeyDown(KeyCode.Y) || Input.GetKeyDown(LeTVKeyCode))
                {
                    GameObject currentObj = EventSystem.current.currentSelectedGameObject;
                    Button currentButton;
                    if ((currentButton = currentObj.GetComponent<Button>()) != null)
                    {
                        currentButton.onClick.Invoke();
                    }
                }
                break;
            case UIType.Store:
                if (once)
                {
                    // The Store state selects within storeTwoPanle, the panel that
                    // OnShowStoreTwoPanle activates, while the StoreTwo case below uses
                    // storePanle.
                    ResetUI(storeTwoPanle,"GunStore/Next",UIType.Store);
                    once = false;
                }
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    // Outside MainMenu, Escape closes the store through OnCloseStoreTwoPanle,
                    // which either returns to the Fail panel or hands control to GameManager.
                    if(SceneManager.GetActiveScene().name.Equals("MainMenu"))
									{
										uiMng.Back();
									}else{
										OnCloseStoreTwoPanle();
									}
                    return;
                }
                if (Input.GetKeyDown(KeyCode.JoystickButton0)||Input.GetKeyDown(MI_OK)|| Input.GetKeyDown(KeyCode.Y) || Input.GetKeyDown(LeTVKeyCode))
                {
                    GameObject currentObj = EventSystem.current.currentSelectedGameObject;
                    Button currentButton;
                    if ((currentButton = currentObj.GetComponent<Button>()) != null)
                    {
                        currentButton.onClick.Invoke();
                    }
                }
                break;
            case UIType.StoreTwo:
                if (once)
                {
                    ResetUI(storePanle,"GunStore/Next",UIType.StoreTwo);
                    once = false;
                }
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    if(SceneManager.GetActiveScene().name.Equals("MainMenu"))
									{
										uiMng.Back();
									}else{
										OnCloseStoreTwoPanle();
									}
                    return;
                }
                if (Input.GetKeyDown(KeyCode.JoystickButton0)||Input.GetKeyDown(MI_OK)|| Input.GetKeyDown(KeyCode.Y) || Input.GetKeyDown(LeTVKeyCode))
                {
                    GameObject currentObj = EventSystem.current.currentSelectedGameObject;
                    Button currentButton;
                    if ((currentButton = currentObj.GetComponent<Button>()) != null)
                    {
                        currentButton.onClick.Invoke();
                    }
                }
                break;
            case UIType.Setting:
                if (once)
                {
                    ResetUI(settingPanle,"TMusic",UIType.Setting);
                    once = false;
                }
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    uiMng.Back();
                    return;
                }
                // This case checks Joystick1Button0, the first joystick's button, where the other
                // cases use JoystickButton0.
                if (Input.GetKeyDown(KeyCode.Joystick1Button0)|| Input.GetKeyDown(MI_OK) || Input.GetKeyDown(KeyCode.Y) || Input.GetKeyDown(LeTVKeyCode))
                {
                    GameObject currentObj = EventSystem.current.currentSelectedGameObject;
                    Button currentButton;
                    if ((currentButton = currentObj.GetComponent<Button>()) != null)
                    {
                        currentButton.onClick.Invoke();
                    }else
                    {
                        // When the selection has no Button, its Toggle is flipped, so settings
                        // toggles respond to the same confirm keys.
                        currentObj.GetComponent<Toggle>().isOn = !currentObj.GetComponent<Toggle>().isOn;
                    }
                }
                break;
            case UIType.Level:
                if (once)
                {
                    // Re-showing the title and disabling the level buttons here undoes
                    // ShowLevelPanleStartUI when coming back from LevelStart.
                    CloseLevelPanleStartUI();
                    // The default button follows the stored "TotalLevels" value; for example, 3
                    // selects "Alllevels/Levels/LevelContent/Level_3".
                    ResetUI(levelPanle,"Alllevels/Levels/LevelContent/Level_"+ PlayerPrefs.GetInt("TotalLevels"),UIType.Level);
                    once = false;
                }
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    uiMng.Back();
                    return;
                }
                if (Input.GetKeyDown(KeyCode.JoystickButton0)||Input.GetKeyDown(MI_OK)|| Input.GetKeyDown(KeyCode.Y) || Input.GetKeyDown(LeTVKeyCode))
                {
                    GameObject currentObj = EventSystem.current.currentSelectedGameObject;
                    Button currentButton;
                    if ((currentButton = currentObj.GetComponent<Button>()) != null)
                    {
                        currentButton.onClick.Invoke();
                    }
                }
                break;
            case UIType.LevelStart:
                if (once)
                {
                    ShowLevelPanleStartUI();
                    ResetUI(levelPanle,"Alllevels/RightSide/LevelDetials/GameStartPanel/PlayGame",UIType.LevelStart);
                    once = false;
                }
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    // Escape here slides the panels back and returns to the Level state rather
                    // than calling uiMng.Back.
                    OnLevelPanleReturnClick();
                    return;
                }
                if (Input.GetKeyDown(KeyCode.JoystickButton0)||Input.GetKeyDown(MI_OK)|| Input.GetKeyDown(KeyCode.Y) || Input.GetKeyDown(LeTVKeyCode))
                {
                    GameObject currentObj = EventSystem.current.currentSelectedGameObject;
                    Button currentButton;
                    if ((currentButton = currentObj.GetComponent<Button>()) != null)
                    {
                        currentButton.onClick.Invoke();
                    }
                }
                break;
            case UIType.Fail:
                if (once)
                {
                    ResetUI(failPanle, "Image/BG/Store_Btn",UIType.Fail);
                    // Labels are gathered after ResetUI, so the highlight pass below can start in
                    // the same frame.
                    CurrentColorLaleList(UIType.Fail);
                    once = false;
                }
                // Every frame all collected labels get the normal tint, then the selected button's
                // first child Text gets the highlight tint.
                if (EventSystem.current.currentSelectedGameObject != null)
                {
                    for (int cc = 0; cc < colorLables.Count; cc++)
                    {
                        colorLables[cc].color = new Color(28f/255f,15f/255f,22f/255f,1f);
                    }
                    EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Text>().color = new Color(254f / 255f, 197f / 255f, 0f, 1f);
                }
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    // Escape is swallowed in the Fail state; returning early also skips confirm
                    // handling for that frame.
                    return;
                }
                if (Input.GetKeyDown(KeyCode.JoystickButton0)||Input.GetKeyDown(MI_OK)|| Input.GetKeyDown(KeyCode.Y) || Input.GetKeyDown(LeTVKeyCode))
                {
                    GameObject currentObj = EventSystem.current.currentSelectedGameObject;
                    Button currentButton;
                    if ((currentButton = currentObj.GetComponent<Button>()) != null)
                    {
                        currentButton.onClick.Invoke();
                    }
                }
                break;
            case UIType.Success:
                if (once)
                {
                    ResetUI(SuccessPanle, "Image/BG/Continue", UIType.Success);
                    CurrentColorLaleList(UIType.Success);
                    once = false;
                }
                if (EventSystem.current.currentSelectedGameObject != null)
                {
                    for (int cle = 0; cle < colorLables.Count; cle++)
                    {
                        colorLables[cle].color = new Color(28f / 255f, 15f / 255f, 22f / 255f, 1f);
                    }
                    EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Text>().color = new Color(254f / 255f, 197f / 255f, 0f, 1f);
                }
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    return;
                }
                if (Input.GetKeyDown(KeyCode.JoystickButton0)||Input.GetKeyDown(MI_OK)|| Input.GetKeyDown(KeyCode.Y) || Input.GetKeyDown(LeTVKeyCode))
                {
                    GameObject currentObj = EventSystem.current.currentSelectedGameObject;
                    Button currentButton;
                    if ((currentButton = currentObj.GetComponent<Button>()) != null)
                    {
                        currentButton.onClick.Invoke();
                    }
                }
                break;
            case UIType.Pause:
                if (once)
                {
                    ResetUI(pausePanle,"Image/BG/Continue",UIType.Pause);
                    CurrentColorLaleList(UIType.Pause);
                    once = false;
                }
                if (EventSystem.current.currentSelectedGameObject != null)
                {
                    for (int cl = 0; cl < colorLables.Count; cl++)
                    {
                        colorLables[cl].color = new Color(28f / 255f, 15f / 255f, 22f / 255f, 1f);
                    }
                    EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Text>().color = new Color(254f / 255f, 197f / 255f, 0f, 1f);
                }
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    // As in the Empty state, Escape goes to gamePlayClo.GamePause rather than to
                    // uiMng.
                    gamePlayClo.GamePause();
                    return;
                }
                if (Input.GetKeyDown(KeyCode.JoystickButton0)||Input.GetKeyDown(MI_OK)|| Input.GetKeyDown(KeyCode.Y) || Input.GetKeyDown(LeTVKeyCode))
                {
                    GameObject currentObj = EventSystem.current.currentSelectedGameObject;
                    Button currentButton;
                    if ((currentButton = currentObj.GetComponent<Button>()) != null)
                    {
                        currentButton.onClick.Invoke();
                    }
                }
                break;
            // No Escape branch here, so the tutorial pages can only be left through their buttons.
            case UIType.ObjEct:
                if (once)
                {
                    ResetUI(objEctPanle,"Title_Im2/Button",UIType.ObjEct);
                    once = false;
                }
                if (Input.GetKeyDown(KeyCode.JoystickButton0)||Input.GetKeyDown(MI_OK)|| Input.GetKeyDown(KeyCode.Y) || Input.GetKeyDown(LeTVKeyCode))
                {
                    GameObject currentObj = EventSystem.current.currentSelectedGameObject;
                    Button currentButton;
                    if ((currentButton = currentObj.GetComponent<Button>()) != null)
                    {
                        currentButton.onClick.Invoke();
                    }
                }
                break;
            case UIType.Complete:
                if (once)
                {
                    ResetUI(completePanle,"Home_Btn",UIType.Complete);
                    once = false;
                }
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    return;
                }
                if (Input.GetKeyDown(KeyCode.JoystickButton0)||Input.GetKeyDown(MI_OK)|| Input.GetKeyDown(KeyCode.Y) || Input.GetKeyDown(LeTVKeyCode))
                {
                    GameObject currentObj = EventSystem.current.currentSelectedGameObject;
                    Button currentButton;
                    if ((currentButton = currentObj.GetComponent<Button>()) != null)
                    {
                        currentButton.onClick.Invoke();
                    }
                }
                break;  
            case UIType.StoreThree:
                if (once)
                {
                    ResetUI(storeThreePanle,"Yes_Btn",UIType.StoreThree);
                    once = false;
                }
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    // Escape behaves like the StoreThree panel's No button by calling storeMng
                    // directly.
                    storeMng.OnStoreThreeNoClick();
                    return;
                }
                if (Input.GetKeyDown(KeyCode.JoystickButton0)||Input.GetKeyDown(MI_OK)|| Input.GetKeyDown(KeyCode.Y) || Input.GetKeyDown(LeTVKeyCode))
                {
                    GameObject currentObj = EventSystem.current.currentSelectedGameObject;
                    Button currentButton;
                    if ((currentButton = currentObj.GetComponent<Button>()) != null)
                    {
                        currentButton.onClick.Invoke();
                    }
                }
                break;
            case UIType.LevelTwoFin:
                if (once)
                {
                    ResetUI(levelTwoFinshPanle, "Image/BG/Store_Btn", UIType.LevelTwoFin);
                    // The gameplay canvas is hidden while this panel is up.
                    gamePlayClo.uicanvas.SetActive(false);
                    CurrentColorLaleList(UIType.LevelTwoFin);
                    // OnCloseStoreTwoPanle reads this flag to decide whether closing the store
                    // continues the game instead of returning to the Fail panel.
                    PlayerPrefs.SetInt("LevelTwoPanleYes",1);
                    once = false;
                }
                if (EventSystem.current.currentSelectedGameObject != null)
                {
                    for (int cle = 0; cle < colorLables.Count; cle++)
                    {
                        colorLables[cle].color = new Color(28f / 255f, 15f / 255f, 22f / 255f, 1f);
                    }
                    EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Text>().color = new Color(254f / 255f, 197f / 255f, 0f, 1f);
                }
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    return;
                }
                if (Input.GetKeyDown(KeyCode.JoystickButton0)||Input.GetKeyDown(MI_OK)|| Input.GetKeyDown(KeyCode.Y) || Input.GetKeyDown(LeTVKeyCode))
                {
                    GameObject currentObj = EventSystem.current.currentSelectedGameObject;
                    Button currentButton;
                    if ((currentButton = currentObj.GetComponent<Button>()) != null)
                    {
                        currentButton.onClick.Invoke();
                    }
                }
                break;
            // With no panel open, only Escape is handled; MyTransFormRotating also requires this
            // state before it applies horizontal rotation input.
            case UIType.Empty:
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    gamePlayClo.GamePause();
                    return;
                }
                break;
        }
		
	}


    /// <summary>
    /// Finds debtn as a slash-separated path under ob, stores it in defaultButton and makes it the
    /// EventSystem selection; currentUI is set even when ob is null, and once is left untouched, so
    /// callers that skip ChangeCurrentUIType also skip that state's setup block.
    /// </summary>
    public void ResetUI(GameObject ob, string debtn,UIType ui)
    {
        if (ob!=null)
        {
            Transform debutton = ob.transform.Find(debtn);
            defaultButton = debutton;
            EventSystem.current.SetSelectedGameObject(debutton.gameObject);
        }
        currentUI = ui;
    }
    /// <summary>
    /// worldPositionStays is false, so the pointer keeps its local offsets under the new parent,
    /// and the zero localPosition then centres it on the parent's pivot.
    /// </summary>
    public void ShowPointer(Transform tf)
    {
        if(!pointer.gameObject.activeSelf)
        {
            pointer.gameObject.SetActive(true);
        }
        pointer.transform.SetParent(tf,false);
        pointer.GetComponent<RectTransform>().localPosition = Vector3.zero;
    }


    /// <summary>
    /// The usual way to switch states, because it also raises once; the parameter shadows the
    /// field, which is why this.currentUI is used.
    /// </summary>
    public void ChangeCurrentUIType(UIType currentUI)
    {
        once = true;
        this.currentUI = currentUI;
    }
    private List<Text> colorLables;
    /// <summary>
    /// For Pause, Fail, Success and LevelTwoFin, collects the first child Text of each active
    /// Button under the panel's child 0, child 1; for any other state the list is left empty.
    /// </summary>
    public void CurrentColorLaleList(UIType currentUI)
    {
        colorLables.Clear();
        if(currentUI.Equals(UIType.Pause))
        {
            foreach(Button bt in pausePanle.transform.GetChild(0).GetChild(1).GetComponentsInChildren<Button>())
            {
                colorLables.Add(bt.transform.GetChild(0).GetComponent<Text>());
            }
        }else if(currentUI.Equals(UIType.Fail))
        {
            foreach (Button bt in failPanle.transform.GetChild(0).GetChild(1).GetComponentsInChildren<Button>())
            {
                Debug.Log(bt.name);
                colorLables.Add(bt.transform.GetChild(0).GetComponent<Text>());
            }
        }else if(currentUI.Equals(UIType.Success))
        {
            foreach (Button bt in SuccessPanle.transform.GetChild(0).GetChild(1).GetComponentsInChildren<Button>())
            {
                colorLables.Add(bt.transform.GetChild(0).GetComponent<Text>());

            }
        }else if(currentUI.Equals(UIType.LevelTwoFin))
        {
            foreach (Button bt in levelTwoFinshPanle.transform.GetChild(0).GetChild(1).GetComponentsInChildren<Button>())
            {
                colorLables.Add(bt.transform.GetChild(0).GetComponent<Text>());

            }
        }
        
    }


    /// <summary>
    /// Slides the level list to x -800 and the start panel to x -711 over 0.8 s, then enters
    /// LevelStart, whose setup hides the title and selects PlayGame.
    /// </summary>
    public void OnLevelPanleClick()
    {
        levlePnale.DOAnchorPosX(-800, 0.8f);
        levleStartPanle.DOAnchorPosX(-711, 0.8f);
        ChangeCurrentUIType(UIType.LevelStart);
    }
    /// <summary>
    /// Reverses OnLevelPanleClick, moving the list to 711 and the start panel to 800 over the same
    /// 0.8 s.
    /// </summary>
    public void OnLevelPanleReturnClick()
    {
        ChangeCurrentUIType(UIType.Level);
        levlePnale.DOAnchorPosX(711, 0.8f);
        levleStartPanle.DOAnchorPosX(800, 0.8f);
    }
    public void ShowLevelPanleStartUI()
    {
        levleTitle.SetActive(false);
    }

    /// <summary>
    /// Only the Button components are disabled, not their GameObjects, so the buttons stay visible;
    /// the confirm keys in Update call onClick.Invoke directly, which does not check enabled.
    /// </summary>
    public void CloseLevelPanleStartUI()
    {
        levleTitle.SetActive(true);
        foreach (Button bt in levelPanle.transform.GetChild(1).GetChild(1).GetChild(0).GetComponentsInChildren<Button>())
        {
            bt.enabled = false;
        }
    }
    /// <summary>
    /// Hides both panels that can open the store, then switches state so the Store case selects
    /// GunStore/Next on the next frame.
    /// </summary>
    public void OnShowStoreTwoPanle()
    {
        levelTwoFinshPanle.SetActive(false);
        failPanle.SetActive(false);
        storeTwoPanle.SetActive(true);
        ChangeCurrentUIType(UIType.Store);
    }
    /// <summary>
    /// Example: after the level-two finish panel has set LevelTwoPanleYes to 1 and "SelectedLevel"
    /// is 1, the flag is cleared and GameManager checks game status; otherwise the Fail panel
    /// returns with Replay selected.
    /// </summary>
    public void OnCloseStoreTwoPanle()
    {
        if (PlayerPrefs.GetInt("LevelTwoPanleYes") == 1&& PlayerPrefs.GetInt("SelectedLevel")==1)
        {
            PlayerPrefs.SetInt("LevelTwoPanleYes", 0);
            levelTwoFinshPanle.SetActive(false);
            storeTwoPanle.SetActive(false);
            GameManager.instance.CheckGameStatus();
        }else
        {
            storeTwoPanle.SetActive(false);
            failPanle.SetActive(true);
            // Uses ResetUI rather than ChangeCurrentUIType, so the Fail setup does not rerun and
            // the labels collected before the store opened remain in colorLables.
            ResetUI(failPanle, "Image/BG/Replay", UIType.Fail);
        }
      
    }

    //阅读器
    public GameObject[] mylableGameIm;
    /// <summary>
    /// Expects at least three comma-separated fields, "hide,show,resume": hide 1–4 deactivates
    /// mylableGameIm[hide-1], resume "1" returns to Empty with timeScale 1, and show 2–4 opens that
    /// image and selects its button.
    /// </summary>
    public void ShowNextTitleLable(string lable)
    {
        string[] mlable = lable.Split(',');
        if (mlable[0] =="1")
        {
            mylableGameIm[0].SetActive(false);
        }else if(mlable[0]=="2")
        {
            mylableGameIm[1].SetActive(false);
        }else if(mlable[0]=="3")
        {
            mylableGameIm[2].SetActive(false);
        }else if(mlable[0]=="4")
        {
            mylableGameIm[3].SetActive(false);
            
        }
        // The resume field is applied before the show field, so a code such as "2,3,1" ends up
        // back in ObjEct on page 3, with time already running again.
        if (mlable[2]=="1")
        {
            currentUI = UIType.Empty;
            Time.timeScale = 1;
        }
        // Example: "2,3,0" hides image 2, shows image 3 and selects Title_Im3/Button while time
        // stays frozen.
        if (mlable[1] == "2")
        {
            mylableGameIm[1].SetActive(true);
            ResetUI(objEctPanle, "Title_Im2/Button", UIType.ObjEct);
        }
        else if (mlable[1] == "3")
        {
            mylableGameIm[2].SetActive(true);
            ResetUI(objEctPanle, "Title_Im3/Button", UIType.ObjEct);
        }
        else if(mlable[1] == "4")
        {
            
            mylableGameIm[3].SetActive(true);
            ResetUI(objEctPanle, "Title_Im4/Button", UIType.ObjEct);
        }

        
    }
}
