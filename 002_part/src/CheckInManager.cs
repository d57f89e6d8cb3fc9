using System;

/// <summary>
/// The player's check-in: entering the game (FirstManager.GetRecheckInReward) checks the player in
/// for the day of entering; leaving (the quit dialog's OK) leaves the game.
/// </summary>
public class CheckInManager : Singleton<CheckInManager>
{
    private const string LAST_CHECK_IN_DAY = "CheckInManager_LastCheckInDay";

    private DateTime mEnterTime = DateTime.Now;

    public void UpdateEnterTime()
    {
        mEnterTime = DateTime.Now;
    }

    /// <summary>
    /// The first enter of a calendar day checks the player in for it (saved). The project holds no
    /// check-in reward table, so no reward is given.
    /// </summary>
    public void CheckEnterReward()
    {
        // Days are counted from DateTime's zero point using the local date at enter. Any time
        // within one calendar day gives the same number, and the count fits in an int.
        int enterDay = (int)(mEnterTime.Date.Ticks / TimeSpan.TicksPerDay);
        // This compares the enter time, not now: a session running past midnight stays on its
        // enter day until UpdateEnterTime.
        if (PlayerSettingsManager.Instance().GetInt(LAST_CHECK_IN_DAY, 0) != enterDay)
        {
            PlayerSettingsManager.Instance().SetInt(LAST_CHECK_IN_DAY, enterDay);
            PlayerSettingsManager.Instance().Save();
        }
    }

    /// <summary>
    /// Leaves the game: no further back key is taken, and the last save ends the program.
    /// </summary>
    public void CheckLeaveGame()
    {
        UiCommunicator.mWantExit = true;
        UiCommunicator.Instance().LastQuit();
    }
}
