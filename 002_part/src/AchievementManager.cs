using System.Collections.Generic;

/// <summary>
/// Singleton that holds the achievement table (configs) and the player's achievements (the bag),
/// moves them along Lock -> Unlock -> Finish -> Accepted and tells registered IAchievement listeners.
/// Each data type has one chain of achievements (mAchvStep 1..n, linked by mNextAchvID).
/// </summary>
public class AchievementManager
{
    private const string CONFIG_PATH = "config/AchievementCfg/AchievementCfg";
    private const string BAG_DATA_KEY = "Achievement_Bag";

    private static AchievementManager mInstance = null;

    private Dictionary<uint, AchievementCfg> mAchivCfgDic;
    private Dictionary<uint, Achievement> mAchievementDic;
    private List<IAchievement> mNotifyList;
    /// <summary>
    /// Set when an achievement finishes; cleared only by ResetPopAchivUI.
    /// </summary>
    private bool mPopAchivUI;

    public AchievementManager()
    {
        mAchivCfgDic = new Dictionary<uint, AchievementCfg>();
        mAchievementDic = new Dictionary<uint, Achievement>();
        mNotifyList = new List<IAchievement>();
    }

    public static AchievementManager Instance()
    {
        if (mInstance == null) mInstance = new AchievementManager();
        return mInstance;
    }

    /// <summary>
    /// Loads the table, then the saved bag over the table's start states, and has the collector
    /// read back the counts it saved.
    /// </summary>
    public void Initialize()
    {
        // The bag is built from the table's entries, so the table must load first.
        LoadAchievementCfg();
        LoadBag();
        AchievementCollector.Instance().Initialize();
    }

    private void LoadAchievementCfg()
    {
        mAchivCfgDic.Clear();
        ConfigXml configXml = new ConfigXml(CONFIG_PATH);
        if (!configXml.IsValid()) return;
        if (!configXml.FindNode("AchievementCfg")) return;
        if (!configXml.IntoNode()) return;
        while (configXml.FindNode("ELEM"))
        {
            AchievementCfg cfg = new AchievementCfg();
            cfg.mID = configXml.GetAttrib_UInt("ID", 0);
            cfg.mType = configXml.GetAttrib_UInt("Type", 0);
            cfg.mState = configXml.GetAttrib_UInt("State", 0);
            cfg.mName = configXml.GetAttrib("Name") ?? string.Empty;
            cfg.mContent = configXml.GetAttrib("Content") ?? string.Empty;
            cfg.mStarCnt = configXml.GetAttrib_UInt("StarCnt", 0);
            cfg.mTotalCnt = configXml.GetAttrib_UInt("TotalCnt", 0);
            cfg.mNextAchvID = configXml.GetAttrib_UInt("NextID", 0);
            cfg.mPrevAchvID = configXml.GetAttrib_UInt("PrevID", 0);
            cfg.mGoldReward = configXml.GetAttrib_UInt("GoldReward", 0);
            cfg.mDiamondReward = configXml.GetAttrib_UInt("DiamondReward", 0);
            cfg.mAchvStep = configXml.GetAttrib_UInt("Step", 0);
            // Rows with no ID or ID 0 are dropped; a repeated ID keeps its last row.
            if (cfg.mID == 0) continue;
            mAchivCfgDic[cfg.mID] = cfg;
        }
    }

    // The bag holds one entry per config; saved entries are "state,finishCnt" by id.
    private void LoadBag()
    {
        mAchievementDic.Clear();
        foreach (AchievementCfg cfg in mAchivCfgDic.Values)
        {
            Achievement achv = new Achievement();
            achv.mID = cfg.mID;
            // The table's Type and State numbers are cast to the enums as they stand.
            achv.mType = (EAchvDataType)cfg.mType;
            achv.mState = (EAchvState)cfg.mState;
            achv.mFinishCnt = 0;
            achv.mTotalCnt = cfg.mTotalCnt;
            mAchievementDic[cfg.mID] = achv;
        }

        // Saved entries only overwrite start states. Saved ids missing from the table are ignored,
        // and table ids missing from the save keep the table's state.
        Dictionary<string, string> saved = PlayerSettingsManager.Instance().GetDictionary(BAG_DATA_KEY, new Dictionary<string, string>(), false);
        if (saved == null) return;
        foreach (KeyValuePair<string, string> pair in saved)
        {
            uint id;
            Achievement achv;
            if (!uint.TryParse(pair.Key, out id) || !mAchievementDic.TryGetValue(id, out achv)) continue;
            string[] parts = pair.Value.Split(',');
            int state;
            uint finishCnt;
            // Malformed entries such as "2" or "2,x" are skipped; "3,15" gives state 3 with 15
            // done.
            if (parts.Length != 2 || !int.TryParse(parts[0], out state) || !uint.TryParse(parts[1], out finishCnt)) continue;
            achv.mState = (EAchvState)state;
            achv.mFinishCnt = finishCnt;
        }
    }

    private void SaveBag()
    {
        Dictionary<string, string> saved = new Dictionary<string, string>();
        foreach (Achievement achv in mAchievementDic.Values)
            saved[achv.mID.ToString()] = ((int)achv.mState).ToString() + "," + achv.mFinishCnt.ToString();
        PlayerSettingsManager.Instance().SetDictionary(BAG_DATA_KEY, saved);
        // Written to storage on every change.
        PlayerSettingsManager.Instance().Save();
    }

    /// <summary>
    /// The collector's new count for a type: unlocked achievements of that type take it as their
    /// progress and finish when it reaches their total.
    /// </summary>
    public void OnSyncAchiveData(EAchvDataType type, uint data)
    {
        // Finished ids are gathered and told only after SaveBag, so listeners see the saved state.
        List<uint> finished = new List<uint>();
        foreach (Achievement achv in mAchievementDic.Values)
        {
            // Only unlocked ones take the count; locked, finished and accepted ones keep theirs.
            if (achv.mType != type || achv.mState != EAchvState.State_Unlock) continue;
            // The count replaces the old one and is not added: data 12 with total 10 finishes it
            // with 12 done.
            achv.mFinishCnt = data;
            if (achv.mFinishCnt >= achv.mTotalCnt)
            {
                achv.mState = EAchvState.State_Finish;
                finished.Add(achv.mID);
            }
        }
        // Saved even when no achievement took the count.
        SaveBag();
        foreach (uint id in finished)
            NotifyFinished(id);
    }

    /// <summary>
    /// Takes the reward of a finished achievement: gems when it has a gem reward, else gold (as the
    /// page shows it), then unlocks the next one of the chain, which may be finished at once.
    /// </summary>
    public void OnAchieveAccepted(uint id)
    {
        Achievement achv = GetAchivFromBag(id);
        AchievementCfg cfg = GetAchivCfg(id);
        // Only a finished one can be accepted, so a second call gives no second reward.
        if (achv == null || cfg == null || achv.mState != EAchvState.State_Finish) return;

        achv.mState = EAchvState.State_Accepted;
        // A row with both rewards gives only the gems.
        if (cfg.mDiamondReward > 0)
            WalletManager.Instance().GemAddition((int)cfg.mDiamondReward);
        else
            WalletManager.Instance().MoneyAddition((int)cfg.mGoldReward);

        bool nextFinished = false;
        Achievement next = GetAchivFromBag(cfg.mNextAchvID);
        // The next step starts from the collector's current count, so progress made while it was
        // locked counts at once. E.g. count 30 against total 20 finishes it immediately.
        if (next != null && next.mState == EAchvState.State_Lock)
        {
            next.mState = EAchvState.State_Unlock;
            next.mFinishCnt = AchievementCollector.Instance().GetAchieveDataByType(next.mType);
            if (next.mFinishCnt >= next.mTotalCnt)
            {
                next.mState = EAchvState.State_Finish;
                nextFinished = true;
            }
        }
        SaveBag();

        // A copy, so a listener may register or unregister during the call.
        foreach (IAchievement notify in mNotifyList.ToArray())
            notify.OnAchieveAccepted(id);
        // Told after the accept notices, so the next step's finish follows its predecessor's
        // accept.
        if (nextFinished)
            NotifyFinished(next.mID);
    }

    private void NotifyFinished(uint id)
    {
        // Set on every channel; CheckIFPopAchivUI hides it on the self-test one.
        mPopAchivUI = true;
        foreach (IAchievement notify in mNotifyList.ToArray())
            notify.OnAchieveFinished(id);
    }

    public void RegisterNotify(IAchievement notify)
    {
        if (!mNotifyList.Contains(notify))
            mNotifyList.Add(notify);
    }

    public void UnRegisterNotify(IAchievement notify)
    {
        mNotifyList.Remove(notify);
    }

    public Dictionary<uint, Achievement> GetAchievementDic()
    {
        // The live dictionary; changes made through it are saved only with the next SaveBag.
        return mAchievementDic;
    }

    public AchievementCfg GetAchivCfg(uint id)
    {
        AchievementCfg cfg;
        return mAchivCfgDic.TryGetValue(id, out cfg) ? cfg : null;
    }

    public Achievement GetAchivFromBag(uint id)
    {
        Achievement achv;
        return mAchievementDic.TryGetValue(id, out achv) ? achv : null;
    }

    // Step of the achievement in its chain (1..n).
    public uint GetAchieveStep(int id)
    {
        AchievementCfg cfg = GetAchivCfg((uint)id);
        // 0 for an id not in the table.
        return cfg != null ? cfg.mAchvStep : 0;
    }

    // Length of the chain of a type.
    public uint GetAchieveCntByType(EAchvDataType type)
    {
        uint cnt = 0;
        foreach (AchievementCfg cfg in mAchivCfgDic.Values)
        {
            // Counts table rows of the type in any state.
            if (cfg.mType == (uint)type) cnt++;
        }
        return cnt;
    }

    public uint GetTotalAchieveCnt()
    {
        // One per table row, since the bag is built from the table.
        return (uint)mAchievementDic.Count;
    }

    // Finished ones, whether their reward is taken or not.
    public uint GetFinishAchieveCnt()
    {
        uint cnt = 0;
        foreach (Achievement achv in mAchievementDic.Values)
        {
            if (achv.mState == EAchvState.State_Finish || achv.mState == EAchvState.State_Accepted) cnt++;
        }
        return cnt;
    }

    // Finished ones whose reward is still to take.
    public uint GetCanAcceptCnt()
    {
        uint cnt = 0;
        foreach (Achievement achv in mAchievementDic.Values)
        {
            if (achv.mState == EAchvState.State_Finish) cnt++;
        }
        return cnt;
    }

    // Blocked on the self-test channel.
    public bool IsAchivSysDisable()
    {
        // False until HotBloodRacing is loaded, so the system counts as enabled before then.
        return HotBloodRacing.IsLoadInstance() && HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.SelfTest;
    }

    /// <summary>
    /// An achievement finished since the page was last closed: the page should pop up by itself.
    /// </summary>
    public bool CheckIFPopAchivUI()
    {
        return mPopAchivUI && !IsAchivSysDisable();
    }

    public void PopAchivUI()
    {
        UipAchievement page = Singleton<UiManager>.Instance().GetUiPage(typeof(UipAchievement)) as UipAchievement;
        // Only shown when the page exists and is hidden, so a page already up is not shown again.
        if (page != null && !page.IsVisible())
            page.ShowWithCallback(null);
    }

    // Called when the page has faded out.
    public void ResetPopAchivUI()
    {
        mPopAchivUI = false;
    }
}
