public class GameCtrlManager : Singleton<GameCtrlManager>
{
    public EGameCtrlMode GetCurMode() { return default; }
    public bool IsCanBack() { return default; }
    public void AbortMatch() { }
    public DataMainMenu GetDataMainMenu() { return default; }
    public bool BeginNewMatch(LevelData levelData, GameCtrlData ctrlData) { return default; }
    public object GetCurGameCtrl() { return default; }
    public void OnGameSceneLoaded() { }
    public void OnGameSceneDestroy() { }
    public void Update(float deltaTime) { }
    public float BeginPauseUpdate() { return default; }
    public void FixedUpdate(float deltaTime) { }
    public void LateUpdate(float deltaTime) { }
    public float BeginPauseLateUpdate() { return default; }
}
