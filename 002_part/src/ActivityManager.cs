using System.Collections.Generic;

/// <summary>
/// The activities (config/Activity/Activity): each is done when its deed is done (the first
/// purchase, a gift bag bought: the code of that deed calls RefreshStateByType), then waits until
/// the player accepts its reward on the activity page. Done and accepted are saved. IActivity
/// listeners hear of each accept and of the new number waiting.
/// </summary>
public class ActivityManager
{
    const string ACTIVITY_CFG = "config/Activity/Activity";
    /// <summary>
    /// Keys are a prefix plus the type's enum name, so renaming an enum member loses its saved
    /// state.
    /// </summary>
    const string FINISHED = "ActivityManager_Finished_";
    const string ACCEPTED = "ActivityManager_Accepted_";

    private static ActivityManager mInstance = null;
    public static ActivityManager Instance()
    {
        if (mInstance == null) mInstance = new ActivityManager();
        return mInstance;
    }

    List<ActivityUnit> mUnitList = new List<ActivityUnit>();
    List<IActivity> mNotifyList = new List<IActivity>();
    IPageHideCallback mPageHideCallback;

    /// <summary>
    /// Loads the table and the saved state of each activity.
    /// </summary>
    public void Initialize()
    {
        // Cleared first, so a second Initialize reloads instead of doubling the list.
        mUnitList.Clear();
        ConfigXml configXml = new ConfigXml(ACTIVITY_CFG);
        if (!configXml.IsValid()) return;
        if (!configXml.FindNode("Activity")) return;
        if (!configXml.IntoNode()) return;
        while (configXml.FindNode("ELEM"))
        {
            ActivityUnit unit = new ActivityUnit();
            unit.mType = (EActivityType)configXml.GetAttrib_Int("Type", 0);
            unit.mName = configXml.GetAttrib("Name") ?? string.Empty;
            unit.mGoldReward = configXml.GetAttrib_Int("GoldReward", 0);
            unit.mGemReward = configXml.GetAttrib_Int("GemReward", 0);
            // Saved by type, so activities of one type share one done flag and one accepted flag.
            unit.mFinished = PlayerSettingsManager.Instance().GetBoolean(FINISHED + unit.mType, false);
            unit.mAccepted = PlayerSettingsManager.Instance().GetBoolean(ACCEPTED + unit.mType, false);
            mUnitList.Add(unit);
        }
        configXml.Close();
    }

    /// <summary>
    /// Activities have nothing that runs over time.
    /// </summary>
    public void Tick(float deltaTime)
    {
    }

    /// <summary>
    /// The deed of this type is done: its activities are done and wait to be accepted.
    /// </summary>
    public void RefreshStateByType(EActivityType type)
    {
        bool changed = false;
        for (int i = 0; i < mUnitList.Count; i++)
        {
            ActivityUnit unit = mUnitList[i];
            // Each unit is done only once. A repeat call finds nothing changed and neither saves
            // nor notifies.
            if (unit.mType != type || unit.mFinished) continue;
            unit.mFinished = true;
            PlayerSettingsManager.Instance().SetBoolean(FINISHED + unit.mType, true);
            changed = true;
        }
        if (!changed) return;
        PlayerSettingsManager.Instance().Save();
        NotifyRefreshed();
    }

    public void RegisterNotify(IActivity notify)
    {
        if (!mNotifyList.Contains(notify))
            mNotifyList.Add(notify);
    }

    public void UnRegisterNotify(IActivity notify)
    {
        mNotifyList.Remove(notify);
    }

    /// <summary>
    /// The page told when the activity page shows and hides; null for none.
    /// </summary>
    public void SetPageHideCallBack(IPageHideCallback callback)
    {
        mPageHideCallback = callback;
    }

    public uint GetWaitAcceptCount()
    {
        uint count = 0;
        for (int i = 0; i < mUnitList.Count; i++)
            if (mUnitList[i].IsWaitAccept()) count++;
        return count;
    }

    public List<ActivityUnit> GetActivityList()
    {
        return mUnitList;
    }

    /// <summary>
    /// Opens the activity page; callback hears when it shows and when it hides.
    /// </summary>
    public void RequestAndShowActivity(IPageHideCallback callback)
    {
        UipActivity page = Singleton<UiManager>.Instance().GetUiPage(typeof(UipActivity)) as UipActivity;
        // Unity's null test. Nothing happens when the page is missing or already up, and the
        // callback is then not kept.
        if (!page || page.IsVisible()) return;

        // Replaces any earlier callback, which then hears nothing.
        SetPageHideCallBack(callback);
        page.ShowModal();
        if (mPageHideCallback != null)
            mPageHideCallback.OnPageShowed();
    }

    /// <summary>
    /// The player takes the reward of an activity that waits: the gold and gems are added.
    /// </summary>
    public void AcceptActivity(ActivityUnit unit)
    {
        if (unit == null || !unit.IsWaitAccept()) return;

        unit.mAccepted = true;
        PlayerSettingsManager.Instance().SetBoolean(ACCEPTED + unit.mType, true);
        PlayerSettingsManager.Instance().Save();
        if (unit.mGoldReward > 0) WalletManager.Instance().MoneyAddition(unit.mGoldReward);
        if (unit.mGemReward > 0) WalletManager.Instance().GemAddition(unit.mGemReward);

        // A copy, so a listener may unregister during the call.
        IActivity[] list = mNotifyList.ToArray();
        for (int i = 0; i < list.Length; i++)
            list[i].OnActivityAccepted(unit);
        // Then every listener hears the new waiting count.
        NotifyRefreshed();
    }

    /// <summary>
    /// The activity page has hidden: the callback is told once.
    /// </summary>
    public void OnActivityPageHidden()
    {
        // Cleared before the call, so a callback that opens the page again sets a fresh one, and
        // one hide is told only once.
        IPageHideCallback callback = mPageHideCallback;
        mPageHideCallback = null;
        if (callback != null)
            callback.OnPageHidden();
    }

    void NotifyRefreshed()
    {
        // Counted once and given to all listeners.
        uint count = GetWaitAcceptCount();
        IActivity[] list = mNotifyList.ToArray();
        for (int i = 0; i < list.Length; i++)
            list[i].OnActivityRefreshed(count);
    }
}
