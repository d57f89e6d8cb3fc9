public class LevelDataManager : Singleton<LevelDataManager>
{
    public LevelData GetData(int id) { return default; }
}
