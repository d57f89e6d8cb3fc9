using System.Collections.Generic;

/// <summary>
/// The career (story mode) of the table config/Career/Career: chapters of child races played in
/// order. The first race is open; finishing a race opens the next one (the next chapter's first
/// after a chapter's last). Opened and finished races are saved through PlayerSettingsManager.
/// Finishing the whole career the first time leaves a tip for the home screen to tell once.
/// </summary>
public class CareerManager
{
    const string CAREER_CFG = "config/Career/Career";
    const string UNLOCK_CHILD = "CareerManager_Unlock_";
    const string FINISH_CHILD = "CareerManager_Finish_";
    const string FINISHED_ALL = "CareerManager_FinishedAll";
    const string REMINDED_FINISH = "CareerManager_RemindedFinish";

    private static CareerManager mInstance = null;
    public static CareerManager Instance()
    {
        if (mInstance == null) mInstance = new CareerManager();
        return mInstance;
    }

    // Child count of each chapter, in chapter order (chapter ids from 1).
    List<int> mChildCounts = new List<int>();
    /// <summary>
    /// Empty when the table or its FinishTip attribute is missing.
    /// </summary>
    string mFinishTip = string.Empty;

    CareerManager()
    {
        ConfigXml configXml = new ConfigXml(CAREER_CFG);
        // A missing or broken table leaves no chapters: every race then reads as locked, and
        // finishing one saves nothing.
        if (!configXml.IsValid()) return;
        if (!configXml.FindNode("Career")) return;
        mFinishTip = configXml.GetAttrib("FinishTip") ?? string.Empty;
        if (!configXml.IntoNode()) return;
        while (configXml.FindNode("ELEM"))
            mChildCounts.Add(configXml.GetAttrib_Int("ChildCount", 0));
        configXml.Close();
    }

    /// <summary>
    /// For example, chapter 2 race 3 with UNLOCK_CHILD gives "CareerManager_Unlock_2_3".
    /// </summary>
    static string Key(string prefix, int careerId, int childId)
    {
        return prefix + careerId + "_" + childId;
    }

    bool IsInCareer(int careerId, int childId)
    {
        // Ids start at 1. With counts [3, 5], chapter 2 race 5 is in the career; chapter 3 race 1
        // is not.
        return careerId >= 1 && careerId <= mChildCounts.Count
            && childId >= 1 && childId <= mChildCounts[careerId - 1];
    }

    /// <summary>
    /// Opens every race of the career (bought).
    /// </summary>
    public void UnLockAllCareer()
    {
        for (int careerId = 1; careerId <= mChildCounts.Count; careerId++)
            for (int childId = 1; childId <= mChildCounts[careerId - 1]; childId++)
                PlayerSettingsManager.Instance().SetBoolean(Key(UNLOCK_CHILD, careerId, childId), true);
        PlayerSettingsManager.Instance().Save();
    }

    /// <summary>
    /// A race of the career is won: the next race opens. The first time the last race is won the
    /// career is finished.
    /// </summary>
    public void FinishCareerChild(int careerId, int childId)
    {
        if (!IsInCareer(careerId, childId)) return;

        PlayerSettingsManager.Instance().SetBoolean(Key(FINISH_CHILD, careerId, childId), true);
        // Winning the same race again only sets the same keys again.
        if (childId < mChildCounts[careerId - 1])
            PlayerSettingsManager.Instance().SetBoolean(Key(UNLOCK_CHILD, careerId, childId + 1), true);
        else if (careerId < mChildCounts.Count)
            PlayerSettingsManager.Instance().SetBoolean(Key(UNLOCK_CHILD, careerId + 1, 1), true);
        else
            PlayerSettingsManager.Instance().SetBoolean(FINISHED_ALL, true);
        PlayerSettingsManager.Instance().Save();
    }

    /// <summary>
    /// True once the career is finished and the player has not been told yet.
    /// </summary>
    public bool IsNeedRemindFinish()
    {
        return PlayerSettingsManager.Instance().GetBoolean(FINISHED_ALL, false)
            && !PlayerSettingsManager.Instance().GetBoolean(REMINDED_FINISH, false);
    }

    /// <summary>
    /// Tells the player the career is finished (once).
    /// </summary>
    public void RemindFirstFinish()
    {
        // The reminded flag is saved right after the toast, so the tip shows once, even across
        // restarts.
        SystemCaller.Instance().CreateToast(mFinishTip);
        PlayerSettingsManager.Instance().SetBoolean(REMINDED_FINISH, true);
        PlayerSettingsManager.Instance().Save();
    }

    /// <summary>
    /// Whether the race childId of chapter careerId is still closed. The first race of the first
    /// chapter is always open; a race not in the career is closed.
    /// </summary>
    public bool GetCareerChildIsLock(int careerId, int childId)
    {
        if (!IsInCareer(careerId, childId)) return true;
        // This check comes after IsInCareer, so even race 1 of chapter 1 reads as locked when the
        // table has no chapters.
        if (careerId == 1 && childId == 1) return false;
        return !PlayerSettingsManager.Instance().GetBoolean(Key(UNLOCK_CHILD, careerId, childId), false);
    }
}
