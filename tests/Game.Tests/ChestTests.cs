/*
 * Tests of the chest lottery that run the game against ServerTest's server (mServer), pressing
 * page buttons and running frames as a player would. Each test gets a fresh instance. The
 * constructor resets UnityPlayer, starts the game, runs one frame, switches to the server, passes
 * a fixed code to SetIMSICode and registers a Listener whose counters record the IChest callbacks;
 * Dispose resets UnityPlayer again. An opening goes from ChestManager.OpenChest or the page's open
 * button through a coin check, through a gold exchange when the coins fall short, and on to a
 * server answer that sets the open count, the coins and the chests. The wheel is rolled with
 * RollChestToReward, and the reward is checked once the wheel stops; server replies are waited for
 * by running frames with FramesUntil.
 */
using com.unity3d.player;
using UnityEngine;
using Xunit;

/// <summary>
/// The chest lottery (ChestManager and its pages) against the game server stand-in over loopback:
/// the chest page from the server's info, opening a chest for coins, the wheel rolling to the
/// server's reward and the reward granted.
/// </summary>
public class ChestTests : ServerTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so these counters start at zero every time.
    /// </summary>
    private readonly Listener mListener = new Listener();

    private class Listener : IChest
    {
        public int mRefresh, mUpload, mGiveUp;
        public void OnRefreshChest() { mRefresh++; }
        public void OnUploadPhoneNum() { mUpload++; }
        public void OnGiveUpUploadPhoneNum() { mGiveUp++; }
    }

    public ChestTests()
    {
        // Reset here and again in Dispose, so state such as the last opened dialog does not carry
        // over between tests.
        UnityPlayer.Reset();
        StartGame();
        Frames(1);
        UseServer();
        PlayerRankerManager.Instance().SetIMSICode("460001234567890");
        ChestManager.Instance().RegisterNotify(mListener);
    }

    public override void Dispose()
    {
        UnityPlayer.Reset();
        base.Dispose();
    }

    private static void SetChestsAndCoins(int chests, uint coins)
    {
        // ChestAddition is given the difference, so the count ends exactly at chests: with 3 held
        // and 1 wanted it adds -2.
        PlayerInfoManager.Instance().ChestAddition(chests - (int)PlayerInfoManager.Instance().GetChestCount());
        // Sets the balance to coins, as EachRewardIsGrantedWhenTheWheelStops reads 100 back after
        // ChangeMoney(100).
        WalletManager.Instance().ChangeMoney(coins);
    }

    // The chest page from the server's info, as the home screen's chest button opens it.
    private static UipChest ShowChestPage()
    {
        ChestManager.Instance().ShowChestPage();
        // The page shows only after the server's info arrives, so frames run until it is visible.
        Assert.True(FramesUntil(() => Page<UipChest>().IsVisible()));
        return Page<UipChest>();
    }

    // Runs frames until the wheel has stopped; the reward under it.
    private static ChestRewardData RollToTheEnd(UipChest page)
    {
        // NaN compares unequal to every value, so the loop always runs its first frame; it then
        // stops once the rotation stays the same across a frame, or after 1000 frames.
        float last = float.NaN;
        for (int i = 0; i < 1000 && page.mWheel.mRotation != last; i++)
        {
            last = page.mWheel.mRotation;
            Frames(1);
        }
        // The bands are inclusive at both ends, so an angle on a shared edge maps to the lower id;
        // the result is null if no band holds the angle.
        for (int id = 1; id <= 9; id++)
        {
            ChestRewardData data = ChestManager.Instance().GetRewardData(id);
            if (data.mMinAngle <= last && last <= data.mMaxAngle) return data;
        }
        return null;
    }

    [Fact]
    public void WithNoChestThePlayerIsToldSo()
    {
        // There are plenty of coins, so only the missing chest can stop the opening.
        SetChestsAndCoins(0, 50000);

        ChestManager.Instance().OpenChest();

        Assert.True(Page<UipSystemDialog>().IsVisible());
        Assert.Equal(Text(1030), Page<UipSystemDialog>().mText.GetText());
        Assert.Null(G.GameClient_GS);
    }

    [Fact]
    public void WithTooFewCoinsAGoldExchangeIsOfferedAndOnceItSucceedsTheChestOpens()
    {
        // 5000 coins are too few to open a chest, and the 10000 gems make the exchange payable.
        SetChestsAndCoins(1, 5000);
        WalletManager.Instance().GemAddition(10000);

        ChestManager.Instance().OpenChest();
        UipExchange exchange = Page<UipExchange>();
        Assert.True(exchange.IsVisible());
        Assert.Null(G.GameClient_GS);

        exchange.OnButtonClick(exchange.mOKBtn, 0);

        // The exchange brings the coins to 20000, and only then is the pending opening sent.
        Assert.Equal(20000u, WalletManager.Instance().GetCurrMoney());
        Assert.NotNull(G.GameClient_GS);
        Assert.True(FramesUntil(() => ChestManager.Instance().GetOpenChestTimes() == 1));
        // The opening spent all 20000 coins and the one chest.
        Assert.Equal(0u, WalletManager.Instance().GetCurrMoney());
        Assert.Equal(0u, PlayerInfoManager.Instance().GetChestCount());
    }

    [Fact]
    public void FailedGoldExchangeLeavesTheChestClosedAndALaterExchangeDoesNotOpenIt()
    {
        SetChestsAndCoins(1, 5000);

        ChestManager.Instance().OpenChest();
        // Cancelling the offered exchange drops the pending opening.
        Page<UipExchange>().OnButtonClick(Page<UipExchange>().mCancelBtn, 0);
        WalletManager.Instance().GemAddition(10000);
        // An exchange started later on its own succeeds, yet no chest opening follows it.
        WalletManager.Instance().TryExchangeGold(20000);
        Page<UipExchange>().OnButtonClick(Page<UipExchange>().mOKBtn, 0);

        Assert.Equal(20000u, WalletManager.Instance().GetCurrMoney());
        Assert.Null(G.GameClient_GS);
        Assert.Equal(1u, PlayerInfoManager.Instance().GetChestCount());
    }

    [Fact]
    public void OpeningAChestCountsItSetsTheCoinsUsesAChestRefreshesAndRollsToTheServersReward()
    {
        UipChest page = ShowChestPage();
        // With the server's defaults, 10 of 10 chests are left today.
        Assert.StartsWith("Chests left today: 10/10", page.mInfo.GetText());
        SetChestsAndCoins(2, 20000);

        page.OnButtonClick(page.mOpenBtn, 0);
        Assert.NotNull(G.GameClient_GS);
        Assert.True(FramesUntil(() => ChestManager.Instance().GetOpenChestTimes() == 1));

        // With 2 chests and 20000 coins, the opening leaves no coins and one chest, refreshes the
        // listeners once and saves the count under Chest_Times.
        Assert.Equal(0u, WalletManager.Instance().GetCurrMoney());
        Assert.Equal(1u, PlayerInfoManager.Instance().GetChestCount());
        Assert.Equal(1, mListener.mRefresh);
        Assert.Equal(1u, PlayerSettingsManager.Instance().GetUInt("Chest_Times"));
        Assert.NotNull(RollToTheEnd(page));
    }

    [Fact]
    public void Code1003ShowsTheLimitDialogAndUsesNoChest()
    {
        // A daily limit of 0 makes the server refuse the opening with code 1003.
        mServer.mDailyChestLimit = 0;
        UipChest page = ShowChestPage();
        SetChestsAndCoins(1, 20000);

        page.OnButtonClick(page.mOpenBtn, 0);
        Assert.True(FramesUntil(() => Page<UipSystemDialog>().IsVisible()));

        Assert.Equal(Text(1038), Page<UipSystemDialog>().mText.GetText());
        // The attempt is still counted, yet no chest, no coins and no refresh are spent.
        Assert.Equal(1u, ChestManager.Instance().GetOpenChestTimes());
        Assert.Equal(1u, PlayerInfoManager.Instance().GetChestCount());
        Assert.Equal(20000u, WalletManager.Instance().GetCurrMoney());
        Assert.Equal(0, mListener.mRefresh);
    }

    [Theory]
    [InlineData(1)] // 5000 coins
    [InlineData(3)] // 10 gems
    [InlineData(5)] // car 12005
    [InlineData(7)] // character 3
    [InlineData(2)] // 3 attack props
    [InlineData(4)] // 3 shield props
    [InlineData(6)] // 3 shadow props
    [InlineData(8)] // 3 N2O props
    public void EachRewardIsGrantedWhenTheWheelStops(int rewardId)
    {
        // The table entry for the reward, compared by reference with the one under the stopped
        // wheel.
        ChestRewardData data = ChestManager.Instance().GetRewardData(rewardId);
        UipChest page = ShowChestPage();
        // 100 coins give a known base, so a win of 5000 coins shows as 5100.
        WalletManager.Instance().ChangeMoney(100);
        uint gems = WalletManager.Instance().GetCurrentGem();
        // Index i holds the count of prop type i for i from 1 to 4; index 0 is unused.
        int[] props = new int[5];
        for (int i = 1; i <= 4; i++) props[i] = PlayerInfoManager.Instance().GetPropCount(i);
        // Car 12005 and character 3 must not be owned yet, or the checks below would prove
        // nothing.
        Assert.False(GarageManager.Instance().IsBuyCar(12005));
        Assert.False(CharacterManager.Instance().IsOwnedCharacter(3));

        page.RollChestToReward(rewardId);
        Frames(10);
        Assert.Equal(100u, WalletManager.Instance().GetCurrMoney());   // nothing before the wheel stops
        // The wheel must stop inside the requested reward's band, found as the same table object.
        Assert.Same(data, RollToTheEnd(page));

        switch (data.mRewardType)
        {
        case ERewardType.RT_Money: Assert.Equal(5100u, WalletManager.Instance().GetCurrMoney()); break;
        case ERewardType.RT_Gem: Assert.Equal(gems + 10, WalletManager.Instance().GetCurrentGem()); break;
        case ERewardType.RT_Car: Assert.True(GarageManager.Instance().IsBuyCar(12005)); break;
        case ERewardType.RT_Character: Assert.True(CharacterManager.Instance().IsOwnedCharacter(3)); break;
        // The prop type numbers per reward are attack 2, shield 4, shadow 3 and N2O 1.
        case ERewardType.RT_AtkItem: Assert.Equal(props[2] + 3, PlayerInfoManager.Instance().GetPropCount(2)); break;
        case ERewardType.RT_ShieldItem: Assert.Equal(props[4] + 3, PlayerInfoManager.Instance().GetPropCount(4)); break;
        case ERewardType.RT_ShadowItem: Assert.Equal(props[3] + 3, PlayerInfoManager.Instance().GetPropCount(3)); break;
        case ERewardType.RT_N2OItem: Assert.Equal(props[1] + 3, PlayerInfoManager.Instance().GetPropCount(1)); break;
        default: Assert.Fail("unexpected reward type " + data.mRewardType); break;
        }
    }

    [Fact]
    public void MysteryGiftAsksForAPhoneNumberAndSendsTheTypedOne()
    {
        UipChest page = ShowChestPage();
        // Reward 9 is the one that asks for a phone number.
        page.RollChestToReward(9);
        RollToTheEnd(page);
        UipSubmitInfo submit = Page<UipSubmitInfo>();
        Assert.True(submit.IsVisible());

        submit.OnButtonClick(submit.mPhone, 0);
        // The phone field opens the native number dialog, which UnityPlayer records, and TypeText
        // answers it.
        Assert.Equal("ShowNumEditDialog", UnityPlayer.mOpenDialog);
        UnityPlayer.TypeText("13800138000");
        Assert.Equal("13800138000", submit.mPhone.mContext.GetText());
        // The number goes to the server, not to the log.
        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        try { submit.OnButtonClick(submit.mOKBtn, 0); }
        finally { System.Console.SetOut(console); }
        Assert.DoesNotContain("13800138000", log.ToString());

        Assert.False(submit.IsVisible());
        // The server's answer arrives over frames; the listeners hear of the upload once, and the
        // dialog shows text 1229.
        Assert.True(FramesUntil(() => mListener.mUpload == 1));
        Assert.Equal(Text(1229), Page<UipSystemDialog>().mText.GetText());
    }

    [Fact]
    public void GivingUpThePhoneNumberTellsTheListeners()
    {
        // The page is opened directly, without a roll.
        ChestManager.Instance().PopSubmitInfo();
        UipSubmitInfo submit = Page<UipSubmitInfo>();
        submit.OnButtonClick(submit.mCancelBtn, 0);

        Assert.False(submit.IsVisible());
        Assert.Equal(1, mListener.mGiveUp);
        Assert.Null(G.GameClient_GS);
    }

    [Fact]
    public void GetRandomRewardPicksTheRewardWhoseRatioBandHoldsTheDraw()
    {
        // The whole table is loaded and its ratios cover [0, 1].
        float sum = 0;
        for (int id = 1; id <= 9; id++) sum += ChestManager.Instance().GetRewardData(id).mRewardRatio;
        // Id 10 gives null, so the table has entries 1 to 9 and no 10.
        Assert.Null(ChestManager.Instance().GetRewardData(10));
        // Equal to 4 decimal places, which leaves room for float rounding in the sum.
        Assert.Equal(1f, sum, 4);

        // The draw is seeded from the clock. With all of the ratio on one reward its band is [0, 1]
        // and the bands before it are empty: whatever is drawn picks that reward, for each in turn.
        for (int id = 1; id <= 9; id++)
        {
            for (int other = 1; other <= 9; other++)
                ChestManager.Instance().GetRewardData(other).mRewardRatio = other == id ? 1f : 0f;
            Assert.Equal(id, ChestManager.Instance().GetRandomReward());
        }
    }

    [Fact]
    public void TheChestInfoIsAskedForOnceAndThenReused()
    {
        UipChest page = ShowChestPage();
        string info = page.mInfo.GetText();
        page.OnButtonClick(page.mCloseBtn, 0);
        Assert.False(page.IsVisible());

        // With the server gone the page still shows, at once, from the kept info.
        ServerGone();
        // No frames run, so the page must be visible at once.
        ChestManager.Instance().ShowChestPage();

        Assert.True(page.IsVisible());
        Assert.Equal(info, page.mInfo.GetText());
        Assert.False(Page<UipSystemDialog>().IsVisible());
    }

    [Fact]
    public void WhenTheServerCannotBeReachedThePlayerIsToldTheChestInfoFailed()
    {
        // The server is gone before any info has been fetched, so nothing is kept to show.
        ServerGone();

        ChestManager.Instance().ShowChestPage();

        Assert.False(Page<UipChest>().IsVisible());
        // Instead of the page, the player sees the dialog with text 1135.
        Assert.Equal(Text(1135), Page<UipSystemDialog>().mText.GetText());
    }
}
