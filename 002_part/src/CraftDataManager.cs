public class CraftDataManager : Singleton<CraftDataManager>
{
    public CraftData GetData(int id) { return default; }
    public CraftData[] GetAllData() { return default; }
}
