/// <summary>
/// Identifies which UI screen GameUIManager treats as current; UIManager sets several of these.
/// </summary>
public enum UIType
{
    MainMenu,
    Quit,
    Store,
    StoreTwo,
    Setting,
    Level,
    LevelStart,
    Fail,
    Success,
    Pause,
    ObjEct,
    Complete,
    StoreThree,
    Empty,
    LevelTwoFin
}
