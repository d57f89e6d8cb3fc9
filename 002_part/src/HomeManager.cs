/// <summary>
/// State of the home screen kept across its shows: whether the raid tip is shown (saved, so a tip
/// cleared by opening the raid page stays cleared).
/// </summary>
public class HomeManager
{
    const string SHOW_RAID_TIP = "HomeManager_ShowRaidTip";

    private static HomeManager mInstance = null;
    public static HomeManager Instance()
    {
        if (mInstance == null) mInstance = new HomeManager();
        return mInstance;
    }

    private bool mShowRaidTip;

    HomeManager()
    {
        // A new player has not seen the raid page yet: the tip shows.
        mShowRaidTip = PlayerSettingsManager.Instance().GetBoolean(SHOW_RAID_TIP, true);
    }

    public void SetShowRaidTip(bool show)
    {
        // An unchanged value writes and saves nothing.
        if (mShowRaidTip == show) return;
        mShowRaidTip = show;
        // Saved at once so the choice holds after a restart.
        PlayerSettingsManager.Instance().SetBoolean(SHOW_RAID_TIP, show);
        PlayerSettingsManager.Instance().Save();
    }

    public bool IsShowRaidTip()
    {
        return mShowRaidTip;
    }
}
