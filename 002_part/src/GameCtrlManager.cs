using UnityEngine;

/// <summary>
/// Keeps the game mode and the match in progress: BeginNewMatch records the mode chosen in the main
/// menu and the match data and loads the match level; AbortMatch leaves it for the main menu level.
/// The race itself has no code in the project, so the frame steps run only the camera refresh.
/// </summary>
public class GameCtrlManager : Singleton<GameCtrlManager>
{
    // The first level of the game: the main menu.
    private const int MAIN_MENU_LEVEL = 0;

    private EGameCtrlMode mCurMode = EGameCtrlMode.NotPlaying;

    private DataMainMenu mDataMainMenu = new DataMainMenu();

    private LevelData mLevelData;

    private GameCtrlData mCtrlData;

    private GCStandaloneMain mCurGameCtrl;

    public EGameCtrlMode GetCurMode()
    {
        return mCurMode;
    }

    /// <summary>
    /// Whether the back key may pause / leave now. Only the race could forbid it, and it has no code.
    /// </summary>
    public bool IsCanBack()
    {
        return true;
    }

    public void AbortMatch()
    {
        // Cleared before the load, so a later OnGameSceneLoaded creates no match controller.
        mCurMode = EGameCtrlMode.NotPlaying;
        mLevelData = null;
        mCtrlData = null;
        LoadLevel(MAIN_MENU_LEVEL);
    }

    public DataMainMenu GetDataMainMenu()
    {
        return mDataMainMenu;
    }

    public bool BeginNewMatch(LevelData levelData, GameCtrlData ctrlData)
    {
        // Null level data starts nothing and leaves the mode as it was.
        if (levelData == null)
            return false;

        // The mode is the menu's choice at this moment.
        mCurMode = mDataMainMenu.GetMode();
        mLevelData = levelData;
        mCtrlData = ctrlData;
        LoadLevel(levelData.GetLevelID());
        return true;
    }

    // The root ends the scene's parts before the level goes.
    private static void LoadLevel(int level)
    {
        HotBloodRacing.Instance().OnBeforeSceneDestroy();
        Application.LoadLevel(level);
    }

    public object GetCurGameCtrl()
    {
        return mCurGameCtrl;
    }

    public void OnGameSceneLoaded()
    {
        // Only match modes get a controller; in NotPlaying it stays null.
        if (mCurMode != EGameCtrlMode.NotPlaying)
            mCurGameCtrl = new GCStandaloneMain();
    }

    public void OnGameSceneDestroy()
    {
        // GetCurGameCtrl returns null from here until the next match scene.
        mCurGameCtrl = null;
    }

    public void Update(float deltaTime)
    {
    }

    /// <summary>
    /// The step of the pause update: game time is stopped, so the real time of the frame.
    /// </summary>
    public float BeginPauseUpdate()
    {
        // Unscaled, so pause steps still advance while game time is stopped.
        return Time.unscaledDeltaTime;
    }

    public void FixedUpdate(float deltaTime)
    {
    }

    public void LateUpdate(float deltaTime)
    {
        // The camera is the only part stepped each late update.
        CameraManager.Instance().Update(deltaTime);
    }

    public float BeginPauseLateUpdate()
    {
        return Time.unscaledDeltaTime;
    }
}
