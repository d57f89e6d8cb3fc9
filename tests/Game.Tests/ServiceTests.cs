/*
 * Runs the feedback, CD-key and server-notice flows end to end against the local game server that
 * ServerTest starts for each test. Each test presses buttons on pages fetched with Page<T>, types
 * through UnityPlayer, and then checks page texts, wallet and inventory counts, and the URL
 * UnityPlayer last opened. Server answers arrive over sockets, so any check that depends on them
 * waits with FramesUntil. UnityPlayer is reset in both the constructor and Dispose, so an open
 * dialog, typed text or last URL left by one test cannot leak into the next.
 */
using com.unity3d.player;
using Xunit;

/// <summary>
/// Feedback (UipCustomService), CD-key exchange (UipActiveExchange) and server notices
/// (GamePusherManager, UipPromotePage) with the first login's server flags, with texts typed on the device stand-in and the game
/// server stand-in over loopback.
/// </summary>
public class ServiceTests : ServerTest
{
    public ServiceTests()
    {
        // Reset comes before StartGame so the game starts with no device dialog or typed text left
        // over.
        UnityPlayer.Reset();
        StartGame();
        UseServer();
    }

    public override void Dispose()
    {
        UnityPlayer.Reset();
        base.Dispose();
    }

    // Home's feedback button, then the text typed into the field on the device.
    private static UipCustomService TypeFeedback(string text)
    {
        UipHome home = Page<UipHome>();
        home.OnButtonClick(home.mRightPad.mCustomService.mSendCustomServiceBtn, 0);
        UipCustomService page = Page<UipCustomService>();
        // Clicking the text field does not edit in place; it asks the device for its edit dialog,
        // which the next line checks by the name UnityPlayer recorded.
        page.OnButtonClick(page.mContent, 0);
        Assert.Equal("ShowEditDialog", UnityPlayer.mOpenDialog);
        UnityPlayer.TypeText(text);
        Assert.Equal(text, page.mContent.mContext.GetText());
        return page;
    }

    // A good text is sent and answered in NetworkTests.
    [Fact]
    public void FeedbackOverAHundredCharactersIsRefusedAndTheDialogStaysOpen()
    {
        // 101 characters is the shortest text over the hundred the test name sets as the limit.
        UipCustomService page = TypeFeedback(new string('a', 101));

        page.OnButtonClick(page.mSendBtn, 0);

        Assert.Equal(Msg(1249), page.mTips.GetText());
        Assert.True(page.IsVisible());
        // No game-server client exists, which shows the refused text never went out to mServer.
        Assert.Null(G.GameClient_GS);
    }

    // The CD-key page opened as its opener (not in the project) would, then the key typed on the device and sent.
    private static UipActiveExchange ExchangeKey(string typed)
    {
        UipActiveExchange page = Page<UipActiveExchange>();
        page.SetupPage(string.Empty);
        Assert.True(page.IsVisible());
        page.OnButtonClick(page.mCdkey, 0);
        UnityPlayer.TypeText(typed);
        page.OnButtonClick(page.mExchangeBtn, 0);
        return page;
    }

    [Fact]
    public void CdKeyIsExchangedOnceForWhatItsTableGives()
    {
        G2C_ActiveExChange award = new G2C_ActiveExChange();
        award.unAwardCoin = 500;
        award.unAwardDiamond = 5;
        // The two arrays pair by index: item 2 three times and item 5 once.
        award.caItemID = new uint[] { 2, 5 };     // Nitro, car 12003
        award.caItemCnt = new uint[] { 3, 1 };
        mServer.AddCdKey("SPRING2027", award);
        // Balances are read before the exchange, so the checks below compare against them rather
        // than against fixed amounts.
        uint coins = WalletManager.Instance().GetCurrMoney();
        uint gems = WalletManager.Instance().GetCurrentGem();
        int nitro = PlayerInfoManager.Instance().GetPropCount(2);

        // The space is typed on purpose: the page drops whitespace, as
        // CdkeyEditDialog_TypedOnDevice_ReachesTheField shows, so this matches the key added
        // without it.
        ExchangeKey("SPRING 2027");

        UipSystemDialog dialog = Page<UipSystemDialog>();
        // The dialog is fetched before the answer arrives; FramesUntil runs frames until the
        // server reply shows it.
        Assert.True(FramesUntil(() => dialog.IsVisible()));
        Assert.Equal(coins + 500, WalletManager.Instance().GetCurrMoney());
        Assert.Equal(gems + 5, WalletManager.Instance().GetCurrentGem());
        Assert.Equal(nitro + 3, PlayerInfoManager.Instance().GetPropCount(2));
        Assert.True(GarageManager.Instance().IsBuyCar(12003));
        Assert.Contains("Nitro X3", dialog.mText.GetText());

        // Closing the dialog first means the next FramesUntil sees it shown again by the second
        // answer, not still open from the first.
        dialog.OnButtonClick(dialog.mOKBtn, 0);
        ExchangeKey("SPRING2027");
        Assert.True(FramesUntil(() => dialog.IsVisible()));
        Assert.Equal(Msg(1301), dialog.mText.GetText());
        // Coins are unchanged after the refusal (message 1301), so the second exchange credited
        // nothing.
        Assert.Equal(coins + 500, WalletManager.Instance().GetCurrMoney());
    }

    [Fact]
    public void TooLongCdKeyIsFlaggedAndStillSent_TheServerRefusesIt()
    {
        // 31 characters is one over the edit dialog's 30-character length.
        UipActiveExchange page = ExchangeKey(new string('K', 31));

        // The page shows tip 1217 locally but still sends the key. The dialog below carries the
        // server's answer, which is the same message.
        Assert.Equal(Msg(1217), page.mTips.GetText());
        UipSystemDialog dialog = Page<UipSystemDialog>();
        Assert.True(FramesUntil(() => dialog.IsVisible()));
        Assert.Equal(Msg(1217), dialog.mText.GetText());
    }

    [Fact]
    public void WithNoNoticeHomeShowsTheDefaultText()
    {
        UipHome home = Page<UipHome>();
        home.OnButtonClick(home.mExtentRightContainer.mPromoteBtn, 0);

        UipPromotePage page = Page<UipPromotePage>();
        Assert.True(page.IsVisible());
        // mServer was given no notice, so the page falls back to message 1133.
        Assert.Equal(Msg(1133), page.mContent.GetText());
        page.OnButtonClick(page.mOKBtn, 0);
        Assert.False(page.IsVisible());
        // No URL was opened, so OK on the default text opens no link.
        Assert.Null(UnityPlayer.mLastUrl);
    }

    [Theory]
    [InlineData(2, "http://localhost/news")]
    [InlineData(1, null)]
    public void FirstLoginGetsTheServerFlagsAndTheNoticeBeforeThem_ShownOnceOnItsOwnAndAgainFromHome_OkOpensTheLinkOfType2(byte dialogType, string opened)
    {
        // Waits until the upload's game-server client is gone, so the first login below starts
        // with no client open.
        CheatManager.Instance().UploadChestBag(20003);
        Assert.True(FramesUntil(() => G.GameClient_GS == null));
        Assert.False(CheatManager.Instance().IsShowExchangeAndRankAndActivity());
        G2C_NoticeMsg notice = new G2C_NoticeMsg("Update", "New tracks this week", "http://localhost/news");
        // ucSwitch 1 turns the notice on. Dialog type 2 makes OK open the link, while type 1 opens
        // nothing, as the two InlineData rows check.
        notice.ucSwitch = 1;
        notice.ucDialogType = dialogType;
        mServer.SetNotice(notice);
        FirstManager.Instance().ConnectToServer();
        Assert.True(FramesUntil(() => CheatManager.Instance().IsShowExchangeAndRankAndActivity()));
        // Only the chest uploaded above, 20003, is flagged. 20004 is a neighbour that was never
        // uploaded.
        Assert.True(CheatManager.Instance().IsNoConfirm(20003));
        Assert.False(CheatManager.Instance().IsNoConfirm(20004));
        Assert.True(GamePusherManager.Instance().IsAutoShow());
        UipPromotePage page = Page<UipPromotePage>();

        // With auto-show set, this call shows the notice once on its own.
        GamePusherManager.Instance().ShowPushUnit();
        Assert.True(page.IsVisible());
        Assert.Equal("New tracks this week", page.mContent.GetText());
        page.OnButtonClick(page.mOKBtn, 0);
        Assert.False(page.IsVisible());
        Assert.Equal(opened, UnityPlayer.mLastUrl);

        // A second call shows nothing, because the one automatic showing is spent.
        GamePusherManager.Instance().ShowPushUnit();
        Assert.False(page.IsVisible());

        UipHome home = Page<UipHome>();
        // The mail button reopens the same stored notice.
        home.OnButtonClick(home.mExtentRightContainer.mMailBtn, 0);
        Assert.True(page.IsVisible());
        Assert.Equal("New tracks this week", page.mContent.GetText());
    }
}
