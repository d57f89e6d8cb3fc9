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
        // The server is gone, so the connection fails.
        ServerGone();

        // DoSend returns an empty string whether or not the connection works; the outcome shows
        // only in the dialog.
        Assert.Equal(string.Empty, CustomServiceManager.Instance().DoSend("The brakes feel late"));

        Assert.True(Page<UipSystemDialog>().IsVisible());
        Assert.Equal(Text(1253), Page<UipSystemDialog>().mText.GetText());
        Assert.Null(G.GameClient_GS);
        Frames(30);
        // The loading block is gone within 30 frames of the result.
        Assert.False(Page<UipSystemBlock>().IsVisible());
    }

    [Theory]
    [InlineData("The brakes feel late", 1252)]   // the server takes it: code 1
    [InlineData("   ", 1251)]                    // nothing to read: code 1018
    public void RequestIsSentAndItsReplyReachesTheReceiverOnALaterFrame(string text, int resultText)
    {
        Assert.Equal(string.Empty, CustomServiceManager.Instance().DoSend(text));
        Assert.NotNull(G.GameClient_GS);
        // Right after sending, only the block is up; the dialog waits for the reply.
        Assert.True(Page<UipSystemBlock>().IsVisible());
        Assert.False(Page<UipSystemDialog>().IsVisible());

        Assert.True(FramesUntil(() => Page<UipSystemDialog>().IsVisible()));
        Assert.Equal(Text(resultText), Page<UipSystemDialog>().mText.GetText());
        Assert.Null(G.GameClient_GS);
        Frames(30);
        Assert.False(Page<UipSystemBlock>().IsVisible());
    }
}
