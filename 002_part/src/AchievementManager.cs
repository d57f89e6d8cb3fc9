using System.Collections.Generic;

public class AchievementManager
{
    private static AchievementManager mInstance = null;
    public static AchievementManager Instance()
    {
        if (mInstance == null) mInstance = new AchievementManager();
        return mInstance;
    }
    public void Initialize() { }
    public void OnSyncAchiveData(EAchvDataType type, uint data) { }
    public void RegisterNotify(IAchievement notify) { }
    public void UnRegisterNotify(IAchievement notify) { }
    public void ResetPopAchivUI() { }
    public Dictionary<uint, Achievement> GetAchievementDic() { return default; }
    public AchievementCfg GetAchivCfg(uint id) { return default; }
    public Achievement GetAchivFromBag(uint id) { return default; }
    public uint GetAchieveStep(int id) { return default; }
    public uint GetAchieveCntByType(EAchvDataType type) { return default; }
    public uint GetTotalAchieveCnt() { return default; }
    public uint GetFinishAchieveCnt() { return default; }
    public uint GetCanAcceptCnt() { return default; }
    public bool IsAchivSysDisable() { return default; }
    public bool CheckIFPopAchivUI() { return default; }
    public void PopAchivUI() { }
}
