using Xunit;

/// <summary>
/// The network client against the game server stand-in over loopback: connecting, sending, the
/// reply reaching its receiver on a later frame, and the loading block.
/// </summary>
public class NetworkTests : ServerTest
{
    public NetworkTests()
    {
        StartGame();
        UseServer();
    }

    [Fact]
    public void RequestWhoseConnectionFailsRunsItsFailToDoAndShowsItsDialog()
    {
        ServerGone();

        Assert.Equal(string.Empty, CustomServiceManager.Instance().DoSend("The brakes feel late"));

        Assert.True(Page<UipSystemDialog>().IsVisible());
        Assert.Equal(Text(1253), Page<UipSystemDialog>().mText.GetText());
        Assert.Null(G.GameClient_GS);
        Frames(30);
        Assert.False(Page<UipSystemBlock>().IsVisible());
    }

    [Theory]
    [InlineData("The brakes feel late", 1252)]   // the server takes it: code 1
    [InlineData("   ", 1251)]                    // nothing to read: code 1018
    public void RequestIsSentAndItsReplyReachesTheReceiverOnALaterFrame(string text, int resultText)
    {
        Assert.Equal(string.Empty, CustomServiceManager.Instance().DoSend(text));
        Assert.NotNull(G.GameClient_GS);
        Assert.True(Page<UipSystemBlock>().IsVisible());
        Assert.False(Page<UipSystemDialog>().IsVisible());

        Assert.True(FramesUntil(() => Page<UipSystemDialog>().IsVisible()));
        Assert.Equal(Text(resultText), Page<UipSystemDialog>().mText.GetText());
        Assert.Null(G.GameClient_GS);
        Frames(30);
        Assert.False(Page<UipSystemBlock>().IsVisible());
    }

    [Fact]
    public void EncodedScoreIsUndoneByTheServerAndComesBackInTheTopList()
    {
        PlayerRankerManager ranker = PlayerRankerManager.Instance();
        ranker.UpdateUserName("Ann");
        ranker.SetCurScore(4200);

        ranker.UploadScore();

        // UploadSuccess refetches the list over a second connection.
        Assert.True(FramesUntil(() => ranker.IsGotRankingList()));
        Assert.Equal("Ann", ranker.GetPlayerName());
        Assert.Equal(4200u, ranker.GetPlayerScore());
        Assert.Equal(1u, ranker.GetPlayerRank());
    }

    [Fact]
    public void FirstLoginGetsTheServerFlagsAndTheNoticeSentBeforeThem()
    {
        CheatManager.Instance().UploadChestBag(20003);
        Assert.True(FramesUntil(() => G.GameClient_GS == null));
        Assert.False(CheatManager.Instance().IsShowExchangeAndRankAndActivity());

        FirstManager.Instance().ConnectToServer();

        Assert.True(FramesUntil(() => CheatManager.Instance().IsShowExchangeAndRankAndActivity()));
        Assert.True(CheatManager.Instance().IsNoConfirm(20003));
        Assert.False(CheatManager.Instance().IsNoConfirm(20004));
        Assert.True(GamePusherManager.Instance().IsAutoShow());
    }
}
