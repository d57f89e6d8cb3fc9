/*
 * Drives PlayerRankerManager and FirstManager against the loopback game server that ServerTest
 * provides, with a Listener collecting each callback. Run starts the game, points it at the server
 * and registers the listener. Tests that need a second run call ResetGame and then Run again. A
 * request that opens a connection leaves G.GameClient_GS non-null, and FramesUntil waits for the
 * reply to reach the listener. A request answered from cache leaves it null and calls the listener
 * at once.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The ranking race (PlayerRankerManager) and the first login (FirstManager) against the game
/// server stand-in over loopback.
/// </summary>
public class RankingTests : ServerTest
{
    private readonly Listener mListener = new Listener();

    private class Listener : IRanker
    {
        /// <summary>
        /// Replies are kept in arrival order, so tests can check whether a replay hands back the
        /// same object.
        /// </summary>
        public List<G2C_GetRankInfo> mInfos = new List<G2C_GetRankInfo>();
        public List<G2C_TopList> mLists = new List<G2C_TopList>();
        public List<int> mScores = new List<int>();
        public List<string> mImsis = new List<string>();
        public void UpdateRankerText(G2C_GetRankInfo rankInfo) { mInfos.Add(rankInfo); }
        public void UpdateWinnerList(G2C_WinnerList winnerList) { }
        public void UpdateRanker(G2C_TopList topList) { mLists.Add(topList); }
        public void UpdateRankScore(int result) { mScores.Add(result); }
        public void GetIMSI(string imsi) { mImsis.Add(imsi); }
    }

    public RankingTests()
    {
        Run();
    }

    // A run of the program on this device, with the ranking's listener.
    private void Run()
    {
        StartGame();
        UseServer();
        Ranker.RegisterNotify(mListener);
    }

    private static PlayerRankerManager Ranker
    {
        get { return PlayerRankerManager.Instance(); }
    }

    [Fact]
    public void RankInfoIsFetchedOnceThenReplayedToListeners()
    {
        Ranker.RequestInfo();
        Assert.True(FramesUntil(() => mListener.mInfos.Count == 1));
        Assert.Equal("Ranked race", Ranker.GetRankInfoTitle());

        Ranker.RequestInfo();
        // No connection is opened: the cached info goes straight to the listener as the same
        // object as before.
        Assert.Null(G.GameClient_GS);
        Assert.Equal(2, mListener.mInfos.Count);
        Assert.Same(mListener.mInfos[0], mListener.mInfos[1]);
    }

    [Fact]
    public void TopListIsCachedForThirtyMinutesThenFetchedAgain()
    {
        Ranker.RequestRankingList();
        Assert.True(FramesUntil(() => mListener.mLists.Count == 1));

        // 29 minutes after the first fetch, the list is still inside its 30 minutes.
        Frames(1, 29 * 60f);
        Ranker.RequestRankingList();
        Assert.Null(G.GameClient_GS);
        Assert.Equal(2, mListener.mLists.Count);
        Assert.Same(mListener.mLists[0], mListener.mLists[1]);

        // The replay keeps the list's time: 30 minutes from the first fetch.
        Frames(1, 60f + 1f);
        // 29 minutes plus 61 s is past 30 minutes, so a connection opens and a new list object
        // arrives.
        Ranker.RequestRankingList();
        Assert.NotNull(G.GameClient_GS);
        Assert.True(FramesUntil(() => mListener.mLists.Count == 3));
        Assert.NotSame(mListener.mLists[1], mListener.mLists[2]);
    }

    [Fact]
    public void TopListNamesFromTheDevice_AnEqualScoreIsNotUploaded_ABetterOneIsAndTheNextRunLearnsItsNameScoreAndMobile()
    {
        Ranker.RequestRankingList();
        Assert.True(FramesUntil(() => mListener.mLists.Count == 1));
        string deviceId = SysInfo.GetDeviceId();
        // With no name set, the player name is message 1047 followed by the last four characters
        // of the device id.
        Assert.Equal(Msg(1047) + deviceId.Substring(deviceId.Length - 4), Ranker.GetPlayerName());
        Assert.Equal(string.Empty, Ranker.GetUserMobileNum());

        Ranker.SetCurScore(0);
        Ranker.UploadScore();
        // A score of 0 is no better than the best score, so no connection opens and the tips page
        // shows message 1048.
        Assert.Null(G.GameClient_GS);
        Assert.Equal(Msg(1048), Page<UitSysTips>().mText.GetText());

        // The encoded upload is undone by the server: the refreshed list holds its score.
        Ranker.UpdateUserName("Ann");
        Ranker.UpdateUserMobileNum("13800138000");
        Ranker.SetCurScore(5200);
        Ranker.UploadScore();
        Assert.True(FramesUntil(() => mListener.mLists.Count == 2));
        // The upload's result code 1 reaches UpdateRankScore exactly once.
        Assert.Equal(new[] { 1 }, mListener.mScores);
        Assert.Equal(5200u, Ranker.GetBestScore());
        Assert.Equal(5200u, Ranker.GetPlayerScore());
        Assert.Equal(1u, Ranker.GetPlayerRank());

        // The next run of the program learns them from the server.
        ResetGame();
        Run();
        Ranker.RequestRankingList();
        Assert.True(FramesUntil(() => mListener.mLists.Count == 3));
        Assert.Equal("Ann", Ranker.GetPlayerName());
        Assert.Equal(5200u, Ranker.GetBestScore());
        Assert.Equal("13800138000", Ranker.GetUserMobileNum());
    }

    [Fact]
    public void AwardIsClaimedOnceAndCreditsCoinsGemsAndItemsByTheExchangeTable()
    {
        UipStations stations = Page<UipStations>();
        stations.Show();
        Assert.True(FramesUntil(() => Ranker.IsGotRankingInfo()));
        // The award button is enabled once the ranking info has arrived, and it is disabled after
        // the claim.
        Assert.True(stations.mGetAwardBtn.mEnable);
        uint coins = WalletManager.Instance().GetCurrMoney();
        uint gems = WalletManager.Instance().GetCurrentGem();
        int skyFly = PlayerInfoManager.Instance().GetPropCount(1);

        // The server gives a player with no rank 1000 coins, 10 gems and item 1 (Sky Fly) x1.
        stations.OnButtonClick(stations.mGetAwardBtn, 0);
        UipSystemDialog dialog = Page<UipSystemDialog>();
        Assert.True(FramesUntil(() => dialog.IsVisible()));
        Assert.Equal(coins + 1000, WalletManager.Instance().GetCurrMoney());
        Assert.Equal(gems + 10, WalletManager.Instance().GetCurrentGem());
        Assert.Equal(skyFly + 1, PlayerInfoManager.Instance().GetPropCount(1));
        Assert.EndsWith("Sky Fly X1", dialog.mText.GetText());
        Assert.False(stations.mGetAwardBtn.mEnable);

        dialog.OnButtonClick(dialog.mOKBtn, 0);
        // A second claim goes to the server again. Its answer shows message 1301 and credits
        // nothing.
        Ranker.BeginRequestGetAward();
        Assert.True(FramesUntil(() => dialog.IsVisible()));
        Assert.Equal(Msg(1301), dialog.mText.GetText());
        Assert.Equal(coins + 1000, WalletManager.Instance().GetCurrMoney());

        // Any other code is a failed claim.
        dialog.OnButtonClick(dialog.mOKBtn, 0);
        // A default G2C_GetRankAward is passed in directly, without the server, and shows message
        // 1302.
        Ranker.Process_ReceiveRankAward(new G2C_GetRankAward(), 0);
        Assert.Equal(Msg(1302), dialog.mText.GetText());
    }

    [Theory]
    [InlineData(true, 60.5f, 29000)]    // limit 90 s: 29 whole seconds under it
    [InlineData(true, 95f, 0)]          // over the limit
    [InlineData(false, 60.5f, 0)]       // no top list, no limit
    public void RaceTimeScoresAThousandPerWholeSecondUnderTheLimit(bool gotList, float time, int score)
    {
        if (gotList)
            Ranker.ReceiveRankingList(new G2C_TopList(1, 0, 9000, "Ann", string.Empty));
        // 90 - 60.5 = 29.5 s under the limit, truncated to 29, times 1000 gives 29000. Over the
        // limit or with no list, the score is 0.
        Assert.Equal(score, Ranker.GetRaceTimeScore(time));
    }

    [Theory]
    [InlineData(true, EGameCtrlMode.Rank, 1, 1u)]
    [InlineData(false, EGameCtrlMode.NotPlaying, 0, 0u)]   // no event: map 0 has no level
    public void BeginMatchStartsTheRankedRaceOnTheEventsMapAndCountsTheChallenge(bool gotInfo, EGameCtrlMode mode, int level, uint times)
    {
        if (gotInfo)
        {
            Ranker.RequestInfo();
            Assert.True(FramesUntil(() => Ranker.IsGotRankingInfo()));
        }

        // Without the ranking info there is no event map. The mode stays NotPlaying, level 0 stays
        // loaded and the challenge count is not raised.
        Ranker.BeginMatch();
        Assert.Equal(mode, Singleton<GameCtrlManager>.Instance().GetCurMode());
        Assert.Equal(level, Application.loadedLevel);
        Assert.Equal(times, Ranker.GetChanllengeTimes());

        // The count is read again after a reset, so it must have been saved.
        ResetGame();
        Assert.Equal(times, PlayerRankerManager.Instance().GetChanllengeTimes());
    }

    [Theory]
    [InlineData("460030912121001")]
    [InlineData("")]
    public void FirstLoginGetsTheSimCodeForListeners_AnEmptyOneTellsNone(string imsi)
    {
        HotBloodRacing.Instance().mIMSI = imsi;
        // The device id, read first, does not stand in for the SIM code.
        Ranker.GetIMEICode();

        FirstManager.Instance().FirstLoadToDo();

        // A non-empty SIM code is passed to GetIMSI once, and an empty one calls no listener.
        // GetIMSICode returns the code in both cases.
        Assert.Equal(imsi == string.Empty ? new string[0] : new[] { imsi }, mListener.mImsis);
        Assert.Equal(imsi, Ranker.GetIMSICode());
    }
}
