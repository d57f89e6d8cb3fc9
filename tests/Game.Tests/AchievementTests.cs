/*
 * Tests that drive achievements and daily tasks through the entry points the game itself calls,
 * then read states, counts, rewards and listener calls back by id. Progress comes in through
 * AchievementCollector.IncAndSyncAchieveData, PlayerInfoManager.BuyItem or
 * ChestManager.OnProcessChestReward. A Recorder registered with RegisterNotify keeps the ids
 * reported finished. Page tests fetch UipAchievement or UipTask from UiManager, show it, press
 * accept buttons with OnButtonClick, and check the wallet, the id a row now holds and the row
 * positions. Every test calls StartGame before touching a manager, and the persistence tests call
 * ResetGame and StartGame again between their steps.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

/// <summary>
/// Achievements and daily tasks: the collectors, the managers and their pages, with the tables of
/// config/AchievementCfg and config/TaskCfg.
/// </summary>
public class AchievementTests : GameTest
{
    // Listener as the home page is one.
    private class Recorder : IAchievement, ITask
    {
        /// <summary>
        /// Ids in the order they were reported; the tests compare whole lists, so a second report
        /// of the same id fails them.
        /// </summary>
        public List<uint> AchvFinished = new List<uint>();
        public List<uint> TaskFinished = new List<uint>();
        public void OnAchieveFinished(uint id) { AchvFinished.Add(id); }
        public void OnAchieveAccepted(uint id) { }
        public void OnTaskFinished(uint id) { TaskFinished.Add(id); }
        public void OnTaskAccepted(uint id) { }
        public void OnTaskOverDue() { }
    }

    /// <summary>
    /// Reads the value a UiNumber shows from its private field mCurValue; if that field is renamed,
    /// GetField returns null and the call throws NullReferenceException.
    /// </summary>
    private static int Value(UiNumber number)
    {
        return (int)typeof(UiNumber).GetField("mCurValue", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(number);
    }

    /// <summary>
    /// Fetched from the manager on every call, so a check made after an action sees the entry for
    /// that id as it is now.
    /// </summary>
    private static Achievement Achv(uint id)
    {
        return AchievementManager.Instance().GetAchivFromBag(id);
    }

    // A race won reaches the collector as the game's race end gives it (spending: WalletTests).
    private static void Win(uint count)
    {
        AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_Victor, count);
    }

    [Fact]
    public void WinningFinishesAnAchievementAtItsCount()
    {
        const uint id = 101;
        StartGame();
        Recorder recorder = new Recorder();
        AchievementManager.Instance().RegisterNotify(recorder);
        Assert.Equal(1u, Achv(id).mTotalCnt);

        // A zero increment must leave an achievement whose count is 1 unfinished.
        Win(0);
        Assert.Equal(EAchvState.State_Unlock, Achv(id).mState);
        Win(1);
        // The second win goes past the count; the recorder's exact list shows that 101 is reported
        // finished only once.
        Win(1);

        Assert.Equal(EAchvState.State_Finish, Achv(id).mState);
        Assert.Equal(new List<uint> { id }, recorder.AchvFinished);
        // Finishing 101 does not open 102; the next one unlocks only when 101 is accepted, as a
        // later test shows.
        Assert.Equal(EAchvState.State_Lock, Achv(id + 1).mState);
        Assert.Equal(1u, AchievementManager.Instance().GetCanAcceptCnt());
    }

    /// <summary>
    /// Rows in the list's child order, not screen order, which the tests read with GetY; Cast
    /// throws if a child is not a UiAchievement.
    /// </summary>
    private static List<UiAchievement> Rows(UipAchievement page)
    {
        return page.mAchivList.GetChildList().Cast<UiAchievement>().ToList();
    }

    [Fact]
    public void PageListsFinishedFirstAcceptedLastAndAcceptingPaysAndResorts()
    {
        StartGame();
        // Ten shadow uses and one win finish 701 and 101, the two rows that must come first.
        AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_UseShadowCnt, 10);
        AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_Victor, 1);
        UipAchievement page = (UipAchievement)Singleton<UiManager>.Instance().GetUiPage(typeof(UipAchievement));
        // With a row height of 40 the expected positions are 0, 40, 80 and so on, checked again
        // after the resort below.
        page.mAchvElem.SetHeight(40f);
        page.ShowWithCallback(null);

        List<UiAchievement> rows = Rows(page);
        Assert.Equal(0f, rows[0].GetY());
        Assert.Equal(new[] { 101, 701 }, rows.Take(2).Select(r => r.GetUserData()).OrderBy(i => i));
        // Every other row is still Unlock, neither finished nor accepted.
        Assert.All(rows.Skip(2), r => Assert.Equal(EAchvState.State_Unlock, Achv((uint)r.GetUserData()).mState));

        uint money = WalletManager.Instance().GetCurrMoney();
        UiAchievement winRow = rows.First(r => r.GetUserData() == 101);
        // The list is scrolled 120 down before the accept, yet the row positions checked
        // afterwards must still run from 0 in steps of 40.
        page.mAchivList._scrolloffset.y = 120f;
        // Accepting 101 pays its 200 and reuses the same row for the next achievement, 102, now
        // Unlock; that row moves to the lowest position and leaves no gap.
        page.OnButtonClick(winRow.mAcceptBtn, 0);
        Assert.Equal(money + 200, WalletManager.Instance().GetCurrMoney());
        Assert.Equal(102, winRow.GetUserData());
        Assert.Equal(EAchvState.State_Unlock, Achv(102).mState);
        Assert.Equal(rows.Max(r => r.GetY()), winRow.GetY());
        Assert.Equal(rows.Select((r, i) => i * 40f), rows.Select(r => r.GetY()).OrderBy(y => y));

        UiAchievement shadowRow = rows.First(r => r.GetUserData() == 701);
        // 701 pays 500 more, 700 in all; a second click on the same button must pay nothing.
        page.OnButtonClick(shadowRow.mAcceptBtn, 0);
        Assert.Equal(money + 700, WalletManager.Instance().GetCurrMoney());
        page.OnButtonClick(shadowRow.mAcceptBtn, 0);
        Assert.Equal(money + 700, WalletManager.Instance().GetCurrMoney());

        page.Hide();
        // Shown again, the page lists the accepted 701 last with its got flag visible, and 101 is
        // gone because its chain now stands at 102.
        page.ShowWithCallback(null);
        rows = Rows(page);
        Assert.Equal(701, rows.Last().GetUserData());
        Assert.True(rows.Last().mGotFlag.IsVisible());
        Assert.DoesNotContain(rows, r => r.GetUserData() == 101);
        // Both finished achievements are accepted, so none waits, and the finished count of 2
        // includes the accepted ones.
        Assert.Equal(0u, AchievementManager.Instance().GetCanAcceptCnt());
        Assert.Equal(2u, AchievementManager.Instance().GetFinishAchieveCnt());
    }

    [Fact]
    public void AFinishedAchievementPopsThePageOnceUntilItIsClosed()
    {
        StartGame();
        // Nothing has finished yet, so no pop is due.
        Assert.False(AchievementManager.Instance().CheckIFPopAchivUI());
        AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_Victor, 1);
        Assert.True(AchievementManager.Instance().CheckIFPopAchivUI());

        AchievementManager.Instance().PopAchivUI();
        UipAchievement page = (UipAchievement)Singleton<UiManager>.Instance().GetUiPage(typeof(UipAchievement));
        Assert.True(page.IsVisible());
        page.OnButtonClick(page.mCloseBtn, 0);
        // Thirty frames pass before the page is checked as hidden, so a close that takes several
        // frames has ended.
        Frames(30);

        Assert.False(page.IsVisible());
        // 101 is still finished and not accepted, yet once the page has been closed no further pop
        // is asked for.
        Assert.False(AchievementManager.Instance().CheckIFPopAchivUI());
    }

    [Fact]
    public void AcceptingUnlocksTheNextWhichFinishesAtOnceWhenItsCountIsReached()
    {
        StartGame();
        AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_Victor, 10);
        // Registered after the ten wins, so the recorder sees only what the accept causes and not
        // 101's own finish.
        Recorder recorder = new Recorder();
        AchievementManager.Instance().RegisterNotify(recorder);

        AchievementManager.Instance().OnAchieveAccepted(101);

        Assert.Equal(EAchvState.State_Accepted, Achv(101).mState);
        // The wins already counted reach 102's count, so it finishes at the moment it unlocks.
        Assert.Equal(EAchvState.State_Finish, Achv(102).mState);
        Assert.Equal(new List<uint> { 102 }, recorder.AchvFinished);
    }

    [Fact]
    public void ProgressAndCountsSurviveARestart()
    {
        StartGame();
        AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_Victor, 1);
        AchievementManager.Instance().OnAchieveAccepted(101);
        // Two purchases of the EPT_Acc prop advance task 1001, which is checked after the restart.
        PlayerInfoManager.Instance().BuyItem((int)PropType.EPT_Acc, 2);

        ResetGame();
        StartGame();
        AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_Victor, 1);

        Assert.Equal(EAchvState.State_Accepted, Achv(101).mState);
        // 102 counts both the win before the restart and the one after it: 2.
        Assert.Equal(2u, Achv(102).mFinishCnt);
        // The task's count from the two purchases made before the restart is kept.
        Assert.Equal(2u, TaskManager.Instance().GetTaskFromBag(1001).mFinishCnt);
    }

    [Fact]
    public void CountsReadBackAfterARestart()
    {
        StartGame();
        Win(1);
        Win(1);    // 101 waits to be taken: only the collector holds the second win

        ResetGame();
        StartGame();
        // No win follows the restart, so 102's count of 2 can only come from the saved collector
        // total.
        AchievementManager.Instance().OnAchieveAccepted(101);

        Assert.Equal(2u, Achv(102).mFinishCnt);
    }

    [Fact]
    public void ACarWonInAChestFinishesTheUnlockCarAchievement()
    {
        StartGame();
        Assert.Equal(EAchvState.State_Unlock, Achv(401).mState);

        // Calls the reward handler directly, skipping the wheel and the server.
        ChestManager.Instance().OnProcessChestReward(5);    // car 12005

        Assert.Equal(EAchvState.State_Finish, Achv(401).mState);
    }

    [Fact]
    public void BuyingPropsAdvancesTheMatchingTasks()
    {
        StartGame();
        Recorder recorder = new Recorder();
        TaskManager.Instance().RegisterNotify(recorder);

        // Two purchases and then one: three EPT_Acc props in all.
        PlayerInfoManager.Instance().BuyItem((int)PropType.EPT_Acc, 2);
        PlayerInfoManager.Instance().BuyItem((int)PropType.EPT_Acc, 1);

        TaskManager mgr = TaskManager.Instance();
        Assert.Equal(ETaskState.State_Finish, mgr.GetTaskFromBag(1001).mState);
        // 1004 counts all three but has not reached its count, so it stays Unlock.
        Assert.Equal(3u, mgr.GetTaskFromBag(1004).mFinishCnt);
        Assert.Equal(ETaskState.State_Unlock, mgr.GetTaskFromBag(1004).mState);
        // Neither 1002 nor 1003 gains anything from these purchases.
        Assert.Equal(0u, mgr.GetTaskFromBag(1003).mFinishCnt);
        Assert.Equal(0u, mgr.GetTaskFromBag(1002).mFinishCnt);
        // 1001 is reported only once, although both purchases count toward it.
        Assert.Equal(new List<uint> { 1001 }, recorder.TaskFinished);
        Assert.Equal(1u, mgr.GetCanAcceptCnt());
    }

    [Fact]
    public void TaskRowShowsItsStateAndRewardAndAcceptingMovesToTheNextTask()
    {
        StartGame();
        PlayerInfoManager.Instance().BuyItem((int)PropType.EPT_Acc, 3);
        UipTask page = (UipTask)Singleton<UiManager>.Instance().GetUiPage(typeof(UipTask));
        page.ShowModal();

        List<UiTask> rows = page.mTaskList.GetChildList().Cast<UiTask>().ToList();
        UiTask row = rows.First(r => r.GetUserData() == 1001);
        // The name comes from the task table entry for 1001.
        Assert.Equal("Nitro Buyer", row.mName.GetText());
        Assert.True(row.mAcceptBtn.mEnable);
        Assert.False(row.mAcceptedFlag.IsVisible());
        Assert.Equal(300, Value(row.mRewardNum));
        Assert.Equal(3, Value(row.mFinishNum));
        // 1003 is not finished, so its accept button is disabled.
        Assert.False(rows.First(r => r.GetUserData() == 1003).mAcceptBtn.mEnable);

        uint money = WalletManager.Instance().GetCurrMoney();
        // Accepting pays 1001's reward of 300 and reuses the row for the next task, 1002.
        page.OnButtonClick(row.mAcceptBtn, 0);

        Assert.Equal(money + 300, WalletManager.Instance().GetCurrMoney());
        Assert.Equal(1002, row.GetUserData());
        Assert.False(row.mAcceptBtn.mEnable);
        Assert.Equal(1000, Value(row.mRewardNum));
        Assert.Equal(0, Value(row.mFinishNum));
    }

    [Fact]
    public void TasksSavedOnAnotherDayAreOverdue()
    {
        StartGame();
        PlayerInfoManager.Instance().BuyItem((int)PropType.EPT_Acc, 3);
        TaskManager.Instance().Update(0f);
        // Before the restart exactly one task, 1001, waits to be accepted.
        Assert.Equal(1u, TaskManager.Instance().GetCanAcceptCnt());

        // Overwrites the saved day with 0, so the next start finds tasks that were saved on
        // another day.
        PlayerSettingsManager.Instance().SetInt("Task_Day", 0);
        ResetGame();
        StartGame();

        // The restart drops the old progress: 1001 is open again at count 0, and nothing waits to
        // be accepted.
        Assert.Equal(ETaskState.State_Unlock, TaskManager.Instance().GetTaskFromBag(1001).mState);
        Assert.Equal(0u, TaskManager.Instance().GetTaskFromBag(1001).mFinishCnt);
        Assert.Equal(0u, TaskManager.Instance().GetCanAcceptCnt());
    }
}
