using System;

/// <summary>
/// The month sign-in: the player signs in once a day; the days signed this month are counted and
/// saved, and a new month starts the count again.
/// </summary>
public class MouthSignInManager
{
    const string SIGN_MONTH = "MouthSignInManager_Month";
    const string SIGN_DAYS = "MouthSignInManager_Days";
    const string LAST_SIGN_DAY = "MouthSignInManager_LastDay";

    private static MouthSignInManager mInstance = null;
    public static MouthSignInManager Instance()
    {
        if (mInstance == null) mInstance = new MouthSignInManager();
        return mInstance;
    }

    int mMonth;
    int mSignedDays;
    int mLastSignDay;

    /// <summary>
    /// Loads the record of this month; one of an earlier month is dropped.
    /// </summary>
    public void Initialize()
    {
        mMonth = PlayerSettingsManager.Instance().GetInt(SIGN_MONTH, 0);
        mSignedDays = PlayerSettingsManager.Instance().GetInt(SIGN_DAYS, 0);
        mLastSignDay = PlayerSettingsManager.Instance().GetInt(LAST_SIGN_DAY, 0);
        CheckMonth();
    }

    static int ThisMonth()
    {
        DateTime now = DateTime.Now;
        return now.Year * 100 + now.Month;
    }

    void CheckMonth()
    {
        if (mMonth == ThisMonth()) return;
        mMonth = ThisMonth();
        mSignedDays = 0;
        mLastSignDay = 0;
        PlayerSettingsManager.Instance().SetInt(SIGN_MONTH, mMonth);
        PlayerSettingsManager.Instance().SetInt(SIGN_DAYS, mSignedDays);
        PlayerSettingsManager.Instance().SetInt(LAST_SIGN_DAY, mLastSignDay);
        PlayerSettingsManager.Instance().Save();
    }

    public int GetSignedDays()
    {
        CheckMonth();
        return mSignedDays;
    }

    public bool IsSignedToday()
    {
        CheckMonth();
        return mLastSignDay == DateTime.Now.Day;
    }

    /// <summary>
    /// Signs today in; false when today is signed already.
    /// </summary>
    public bool SignIn()
    {
        if (IsSignedToday()) return false;
        mSignedDays++;
        mLastSignDay = DateTime.Now.Day;
        PlayerSettingsManager.Instance().SetInt(SIGN_DAYS, mSignedDays);
        PlayerSettingsManager.Instance().SetInt(LAST_SIGN_DAY, mLastSignDay);
        PlayerSettingsManager.Instance().Save();
        return true;
    }
}
