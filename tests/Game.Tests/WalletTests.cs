/*
 * Exercises the wallet through its public calls and its pages. Each test starts a fresh game with
 * the billing purchaser set to answer unpaid and its request list emptied, and registers itself as
 * the wallet's listener so every notice lands in mTold. Restart runs the game again on the same
 * save to check what persists. Page layouts are given rects by hand so that Click can hit buttons.
 */
using System.Collections.Generic;
using com.FendaVex.IABForGooglePlay;
using UnityEngine;
using Xunit;

/// <summary>
/// The wallet: coins and gems, the gold exchange (its dialog and the gold meals of
/// config/Purchase/ExchangeData), gem orders and the gem shop page. Orders reach the billing
/// stand-in, which answers unpaid.
/// </summary>
public class WalletTests : PlayTest, IWallet
{
    /// <summary>
    /// Records each IWallet notice as a "kind:value" string in arrival order, so a test can compare
    /// the whole sequence with one Assert.Equal.
    /// </summary>
    private readonly List<string> mTold = new List<string>();

    /// <summary>
    /// The value is the new total, not the change: adding 5000 then spending 2000 is told as 5000
    /// and then 3000.
    /// </summary>
    void IWallet.OnChangeWallet(int curValue) { mTold.Add("gold:" + curValue); }
    void IWallet.OnChangeGem(int curValue) { mTold.Add("gem:" + curValue); }
    void IWallet.OnExchangeGoldSuccess(int curValue) { mTold.Add("exchanged:" + curValue); }
    void IWallet.OnExchangeGoldFail() { mTold.Add("exchange failed"); }

    public WalletTests()
    {
        // The purchaser's settings are static, so they are reset before the game starts in case an
        // earlier test left them changed.
        GooglePlayPurchaser.AnswerPaid = false;
        GooglePlayPurchaser.PurchaseRequests.Clear();
        StartGame();
        Frames(1);
        // Registered after StartGame and one frame, on the instance that the running game uses.
        WalletManager.Instance().RegisterNotify(this);
    }

    public override void Dispose()
    {
        // Resets the static purchaser state again so a paid answer or queued request cannot reach
        // the next test.
        GooglePlayPurchaser.AnswerPaid = false;
        GooglePlayPurchaser.PurchaseRequests.Clear();
        base.Dispose();
    }

    private static WalletManager Wallet { get { return WalletManager.Instance(); } }

    // A new run of the program on the same save.
    private static void Restart()
    {
        // Only the game is reset and started again; the save is kept, so anything written to it
        // shows up in the new run.
        ResetGame();
        StartGame();
        Frames(1);
    }

    [Fact]
    public void CoinsSetWithoutASaveAreReadInTheNextRun()
    {
        // ChangeMoney sets the balance itself rather than adding to it; the test checks it is
        // still 1234 after a restart.
        Wallet.ChangeMoney(1234);

        Restart();

        Assert.Equal(1234u, Wallet.GetCurrMoney());
    }

    [Fact]
    public void AddingAndSpending_IsToldAndSaved_SpendingCountsForAchievementsAndTasks()
    {
        Wallet.MoneyAddition(5000);
        Wallet.MoneyAddition(-2000);
        Wallet.GemAddition(50);
        Wallet.GemAddition(-20);

        // Spending 2000 coins and 20 gems also reaches the achievement and task counters checked
        // below.
        Assert.Equal(new[] { "gold:5000", "gold:3000", "gem:50", "gem:30" }, mTold);
        Assert.Equal(EAchvState.State_Finish, AchievementManager.Instance().GetAchivFromBag(301).mState);   // spend 1000 coins
        Assert.Equal(EAchvState.State_Finish, AchievementManager.Instance().GetAchivFromBag(1001).mState);  // spend 10 gems
        Assert.Equal(ETaskState.State_Finish, TaskManager.Instance().GetTaskFromBag(1005).mState);          // spend 2000 coins
        Assert.Equal(ETaskState.State_Finish, TaskManager.Instance().GetTaskFromBag(1006).mState);          // spend 20 gems

        Restart();
        Assert.Equal(3000u, Wallet.GetCurrMoney());
        Assert.Equal(30u, Wallet.GetCurrentGem());
    }

    [Fact]
    public void TryExchangeGold_ShowsGoldNeededAndGemPrice_OkTradesGemsForGold()
    {
        Wallet.MoneyAddition(100000);
        Wallet.GemAddition(200);
        mTold.Clear();
        UipExchange dlg = Page<UipExchange>();

        // Needing 50000 while holding 100000 leaves no shortfall, so no dialog opens and the call
        // returns false.
        Assert.False(Wallet.TryExchangeGold(50000));     // enough gold already
        Assert.False(dlg.IsVisible());

        Assert.True(Wallet.TryExchangeGold(1100000));
        Assert.True(dlg.IsVisible());
        Assert.Equal(Msg(1144), dlg.mTitle.GetText());
        // The text shows the shortfall: 1100000 needed minus 100000 held is 1000000.
        Assert.Equal(StringEx.ComposeString(Msg(1145), 1000000), dlg.mText.GetText());
        // The OK button shows the gem price of that shortfall; 98 of the 200 gems are taken,
        // leaving 102.
        Assert.Equal("98", dlg.mOKBtn.mContext.GetText());

        dlg.OnButtonClick(dlg.mOKBtn, 0);
        Assert.False(dlg.IsVisible());
        Assert.Equal(102u, Wallet.GetCurrentGem());
        Assert.Equal(1100000u, Wallet.GetCurrMoney());
        // Gems are told before gold, and the exchange notice carries the new gold total.
        Assert.Equal(new[] { "gem:102", "gold:1100000", "exchanged:1100000" }, mTold);
    }

    /// <summary>The price bands of Exchange, each rounded up to whole gems (the middle band: TryExchangeGold above).</summary>
    [Theory]
    [InlineData(600000, "60")]        // the first band's top
    [InlineData(5000000, "403")]      // 500 * 0.805 = 402.5
    public void ExchangePrice_FollowsTheRateBands(int gold, string gems)
    {
        // Gold starts at zero, so the whole amount is the shortfall: 600000 costs 60 gems, and
        // 5000000 comes to 402.5, rounded up to 403.
        Wallet.TryExchangeGold(gold);
        Assert.Equal(gems, Page<UipExchange>().mOKBtn.mContext.GetText());
    }

    [Fact]
    public void ExchangeOk_WithTooFewGems_Fails_AndOffersTheGemShop()
    {
        Wallet.GemAddition(10);
        mTold.Clear();
        Wallet.TryExchangeGold(1000000);
        UipExchange dlg = Page<UipExchange>();
        // With 10 gems against a price of 98, OK trades nothing and shows the shortage dialog.
        dlg.OnButtonClick(dlg.mOKBtn, 0);

        Assert.Equal(10u, Wallet.GetCurrentGem());
        Assert.Equal(0u, Wallet.GetCurrMoney());
        Assert.Equal(new[] { "exchange failed" }, mTold);
        UipSystemDialog offer = Page<UipSystemDialog>();
        Assert.True(offer.IsVisible());
        Assert.Equal(Msg(1146), offer.mText.GetText());

        // Its OK goes on to the gem shop, which first asks for the age confirmation.
        offer.OnButtonClick(offer.mOKBtn, 0);
        Assert.True(offer.IsVisible());
        Assert.Equal(Msg(1304), offer.mTitle.GetText());
    }

    [Fact]
    public void ExchangeCancel_TellsFailed_ChangesNothing()
    {
        Wallet.GemAddition(200);
        mTold.Clear();
        Wallet.TryExchangeGold(1000000);
        UipExchange dlg = Page<UipExchange>();
        dlg.OnButtonClick(dlg.mCancelBtn, 0);

        Assert.False(dlg.IsVisible());
        Assert.Equal(new[] { "exchange failed" }, mTold);
        Assert.Equal(200u, Wallet.GetCurrentGem());
        // Cancel reports failure but opens no shortage dialog.
        Assert.False(Page<UipSystemDialog>().IsVisible());
    }

    [Fact]
    public void ExChangeGoldMeal_TradesAsTheTableSays_UnknownOrUnaffordableGivesNothing()
    {
        Wallet.GemAddition(60);
        // 60 gems less 50 leaves 10, and the gold is added to a balance of zero.
        Wallet.ExChangeGoldMeal(10004);                  // 50 gems for 600000 gold
        Assert.Equal(10u, Wallet.GetCurrentGem());
        Assert.Equal(600000u, Wallet.GetCurrMoney());

        mTold.Clear();
        Wallet.ExChangeGoldMeal(99999);
        Wallet.ExChangeGoldMeal(10003);                  // 30 gems
        // The unknown id and the unaffordable meal together produce only one failure notice, and
        // balances stay as they were.
        Assert.Equal(new[] { "exchange failed" }, mTold);
        Assert.Equal(10u, Wallet.GetCurrentGem());
        Assert.Equal(600000u, Wallet.GetCurrMoney());
    }

    [Fact]
    public void FirstGemPurchase_IsDoubledWithADialog_AndStaysUsedAfterARestart()
    {
        // The first purchase adds twice the amount, 60 becoming 120, and the dialog shows the
        // bought 60.
        Wallet.PurchaseGemAddition(60);
        Assert.Equal(120u, Wallet.GetCurrentGem());
        Assert.Equal(StringEx.ComposeString(Msg(1053), 60), Page<UipSystemDialog>().mText.GetText());

        Restart();
        // The first-purchase mark survived the restart: 60 adds only 60, for 180, with no dialog.
        Wallet.PurchaseGemAddition(60);
        Assert.Equal(180u, Wallet.GetCurrentGem());
        Assert.False(Page<UipSystemDialog>().IsVisible());
    }

    [Fact]
    public void PurchaseGem_AsksForTheAgeConfirmationOnce()
    {
        Wallet.PurchaseGem();
        UipSystemDialog age = Page<UipSystemDialog>();
        Assert.Equal(Msg(1305), age.mText.GetText());
        Assert.False(Page<UipBuyGems>().IsVisible());

        age.OnButtonClick(age.mOKBtn, 0);
        Assert.True(Page<UipBuyGems>().IsVisible());

        Restart();
        // The agreement given before the restart is kept, so the shop opens directly.
        Wallet.PurchaseGem();
        Assert.False(Page<UipSystemDialog>().IsVisible());
        Assert.True(Page<UipBuyGems>().IsVisible());
    }

    [Fact]
    public void PurchaseOrderByGem_WithEnoughGems_SpendsThem()
    {
        Wallet.GemAddition(100);
        // 100 gems cover a price of 40, so they are spent and no billing request is made.
        Wallet.PurchaseOrderByGem(40);
        Assert.Equal(60u, Wallet.GetCurrentGem());
        Assert.Empty(GooglePlayPurchaser.PurchaseRequests);
    }

    /// <summary>Short of gems, the smallest listed gem meal that covers the shortfall is ordered.</summary>
    [Theory]
    [InlineData(5, 65, "gem_meal_1")]      // 60 short: exactly the 60 meal
    [InlineData(0, 300, "gem_meal_3")]     // the 300 of the month card is not a listed meal: 330
    [InlineData(0, 5000, "gem_meal_5")]    // more than any meal: the biggest
    public void PurchaseOrderByGem_ShortOfGems_OrdersTheFittingMeal(int gems, int gemPay, string sku)
    {
        Wallet.GemAddition(gems);
        Wallet.PurchaseOrderByGem(gemPay);
        // One frame is run before the purchaser's request list is read.
        Frames(1);
        Assert.Equal(new[] { sku }, GooglePlayPurchaser.PurchaseRequests);
        // The purchaser answered unpaid, so the gems held are unchanged and nothing is spent.
        Assert.Equal((uint)gems, Wallet.GetCurrentGem());   // answered unpaid
    }

    [Fact]
    public void GemShop_MonthCardItem_OrdersTheCard_AndShowsItsDaysOncePaid()
    {
        BuyGemPad pad = Page<UipBuyGems>().mBuyGemPad;
        // The pad covers the whole 1280x720 screen so the card's button, placed inside it, can be
        // hit by Click.
        pad.mRect = new Rect(0, 0, 1280, 720);
        UiBuyMouthCard card = pad.mBuyMouthCard;
        card.mRect = new Rect(0, 50, 200, 90);
        card.mClickBtn.mRect = new Rect(0, 0, 200, 90);
        // Marks the age as agreed so PurchaseGem opens the shop without the confirmation dialog.
        Wallet.SetIsAgreeAge(true, false);
        Wallet.PurchaseGem();
        // Set after the shop opens and before the click, so the card order comes back paid.
        GooglePlayPurchaser.AnswerPaid = true;

        Click(card.mClickBtn);
        Frames(1);

        Assert.Equal(new[] { "month_card" }, GooglePlayPurchaser.PurchaseRequests);
        Assert.Equal("30", card.mDaysLbl.GetText());
    }

    [Fact]
    public void GemShop_TitleButtonsSwitchPads_ARechargeItemExchangesItsGoldMeal()
    {
        // The layout (the page's prefab in the game): title buttons, and five gold meals on the gold pad.
        UipBuyGems shop = Page<UipBuyGems>();
        shop.mGemTitleBtn.mRect = new Rect(0, 0, 100, 40);
        shop.mMoneyTitleBtn.mRect = new Rect(100, 0, 100, 40);
        shop.mBuyMoneyPad.mRect = new Rect(0, 50, 600, 100);
        // Five items spaced 100 apart along the gold pad; item i's button covers x from i*100 to
        // i*100+90.
        UiRecharge[] items = new UiRecharge[5];
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = new UiRecharge { mRect = new Rect(i * 100, 0, 90, 90) };
            items[i].mClickBtn = new UiFancyButton();
            items[i].mClickBtn.mRect = new Rect(0, 0, 90, 90);
        }
        shop.mBuyMoneyPad.mRechargeItem = items;
        shop.mBuyMoneyPad.AddChild(items);
        Wallet.GemAddition(150);
        Wallet.SetIsAgreeAge(true, false);

        Wallet.PurchaseGem();                            // opens on the gem pad
        Assert.True(shop.mBuyGemPad.IsVisible());
        // The gold pad is still hidden, so the click reaches no item and 150 gems remain.
        Click(items[1].mClickBtn);                       // hidden gold pad: nothing
        Assert.Equal(150u, Wallet.GetCurrentGem());

        Click(shop.mMoneyTitleBtn);
        Assert.True(shop.mBuyMoneyPad.IsVisible());
        Assert.False(shop.mBuyGemPad.IsVisible());
        Click(shop.mGemTitleBtn);
        Assert.True(shop.mBuyGemPad.IsVisible());
        Click(shop.mMoneyTitleBtn);

        // 150 gems less the 100-gem price leaves 50; gold goes from zero to 1300000.
        Click(items[1].mClickBtn);                       // the second item is meal 10005: 100 gems for 1300000
        Assert.Equal(50u, Wallet.GetCurrentGem());
        Assert.Equal(1300000u, Wallet.GetCurrMoney());
        // After a successful exchange the shop closes by itself within 30 frames.
        Frames(30);
        Assert.False(shop.IsVisible());
    }
}
