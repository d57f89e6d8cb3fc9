using System.Collections.Generic;

public class GemCfgManager
{
    private static GemCfgManager mInstance = null;
    public static GemCfgManager Instance()
    {
        if (mInstance == null) mInstance = new GemCfgManager();
        return mInstance;
    }
    public void Initialize() { }
    public List<GemCfg> GetValidCfgList() { return default; }
    public int GetTheFitableMeal(int gem) { return default; }
}
