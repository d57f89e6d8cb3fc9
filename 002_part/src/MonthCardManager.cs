using System;

/// <summary>
/// The month card (a purchase of the gem shop): bought, it runs for 30 days from the day of
/// purchase. Its last day is saved.
/// </summary>
public class MonthCardManager : Singleton<MonthCardManager>
{
    private const string END_DAY_KEY = "MonthCard_EndDay";
    private const int CARD_DAYS = 30;

    /// <summary>
    /// Starts a card when none runs; false while one still runs (the purchase then only gives its
    /// gems).
    /// </summary>
    public bool buyMounthCard()
    {
        if (GetLeftDays() > 0)
            return false;
        // Saved as a day number. Bought on day 9000, it ends at 9030, and GetLeftDays gives 30
        // that day.
        PlayerSettingsManager.Instance().SetInt(END_DAY_KEY, GetToday() + CARD_DAYS);
        PlayerSettingsManager.Instance().Save();
        return true;
    }

    /// <summary>
    /// The days the card still runs, today included; 0 when none runs.
    /// </summary>
    public int GetLeftDays()
    {
        // With no saved key this is 0 minus today, which is negative, so 0.
        int left = PlayerSettingsManager.Instance().GetInt(END_DAY_KEY, 0) - GetToday();
        return left > 0 ? left : 0;
    }

    private static int GetToday()
    {
        // Whole local days from a fixed day, so the count moves at local midnight and follows the
        // device clock.
        return (int)(DateTime.Now.Date - new DateTime(2000, 1, 1)).TotalDays;
    }
}
