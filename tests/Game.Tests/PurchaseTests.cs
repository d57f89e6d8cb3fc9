/*
 * Checks gem-meal purchases end to end. WalletManager.PurchaseOrderGem sends the meal's code to
 * GooglePlayPurchaser, which answers paid or unpaid according to AnswerPaid, and PurchaseManager
 * reports the outcome to the registered IPurchase listener. The constructor clears the purchaser's
 * static state, starts the game, runs one frame and records the gem count, so GemsGained measures
 * only what a test grants. Dispose clears the static state again, so later tests start unpaid with
 * no requests.
 */
using System.Collections.Generic;
using com.FendaVex.IABForGooglePlay;
using UnityEngine;
using Xunit;

/// <summary>
/// In-app purchase on the Google Play platform (the game's default), through the billing stand-in.
/// Gem meal 10002 is "gem_meal_1" in config/Purchase/IAP_CODE: 60 gems for 6.
/// </summary>
public class PurchaseTests : GameTest, IPurchase
{
    private const int MEAL = 10002;
    private const string MEAL_SKU = "gem_meal_1";
    private const int MEAL_GEMS = 60;
    private const uint MEAL_MONEY = 6;

    private readonly List<string> mResults = new List<string>();
    /// <summary>
    /// Taken after the first frame, so gems granted at start are excluded.
    /// </summary>
    private readonly uint mGemsBefore;

    void IPurchase.onPurchaseSuccessed(int type) { mResults.Add("ok:" + type); }
    void IPurchase.onPurchaseFailed() { mResults.Add("failed"); }

    public PurchaseTests()
    {
        GooglePlayPurchaser.AnswerPaid = false;
        GooglePlayPurchaser.PurchaseRequests.Clear();
        StartGame();
        Frames(1);
        PurchaseManager.Instance().RegisterNotify(this);
        mGemsBefore = WalletManager.Instance().GetCurrentGem();
    }

    public override void Dispose()
    {
        GooglePlayPurchaser.AnswerPaid = false;
        GooglePlayPurchaser.PurchaseRequests.Clear();
        base.Dispose();
    }

    private uint GemsGained()
    {
        return WalletManager.Instance().GetCurrentGem() - mGemsBefore;
    }

    [Fact]
    public void GemMeal_AnsweredUnpaid_GrantsNothing_TellsFailed()
    {
        WalletManager.Instance().PurchaseOrderGem(MEAL);
        // One frame lets the purchaser's answer reach the listener.
        Frames(1);

        Assert.Equal(new[] { MEAL_SKU }, GooglePlayPurchaser.PurchaseRequests);
        Assert.Equal(new[] { "failed" }, mResults);
        Assert.Equal(0u, GemsGained());
        Assert.Equal(0u, PurchaseManager.Instance().GetPurchaseCount());
    }

    [Fact]
    public void GemMeal_AnsweredPaid_GrantsDoubledGemsOnFirstPurchase_CountsMoney()
    {
        GooglePlayPurchaser.AnswerPaid = true;
        WalletManager.Instance().PurchaseOrderGem(MEAL);
        Frames(1);

        Assert.Equal(new[] { "ok:" + MEAL }, mResults);
        // The first purchase doubles the meal: 2 * 60 = 120 gems. The purchase count adds the
        // meal's money, 6.
        Assert.Equal((uint)(2 * MEAL_GEMS), GemsGained());
        Assert.Equal(MEAL_MONEY, PurchaseManager.Instance().GetPurchaseCount());
        Assert.False(WalletManager.Instance().CanFristPurchase());
    }

    [Fact]
    public void SecondOrderWithinTradeGap_WaitsThenGoesOut_NotDoubled()
    {
        GooglePlayPurchaser.AnswerPaid = true;
        WalletManager.Instance().PurchaseOrderGem(MEAL);
        Frames(1);
        WalletManager.Instance().PurchaseOrderGem(MEAL);
        // 60 frames fall within the gap between trades, so the second order is waiting and only
        // one request has gone out.
        Frames(60);
        Assert.Single(GooglePlayPurchaser.PurchaseRequests);

        // After 130 frames in all, the second order goes out. It is paid at the plain 60 gems, for
        // 120 + 60 = 180 in total.
        Frames(70);
        Assert.Equal(2, GooglePlayPurchaser.PurchaseRequests.Count);
        Assert.Equal(new[] { "ok:" + MEAL, "ok:" + MEAL }, mResults);
        Assert.Equal((uint)(3 * MEAL_GEMS), GemsGained());
        Assert.Equal(2 * MEAL_MONEY, PurchaseManager.Instance().GetPurchaseCount());
    }

    /// <summary>A paid bill from the device for a code the game does not know or did not order.</summary>
    [Theory]
    [InlineData("no_such_meal")]
    [InlineData(MEAL_SKU)]
    public void PaidBill_ForUnknownOrUnorderedCode_IsRefused(string code)
    {
        // The device's success message is sent straight to the game with no order made first.
        // MEAL_SKU is a known code but was never ordered here.
        GameObject.Find("UiCommunicator").SendMessage("PurchaseSuccessful", code);
        Frames(1);

        Assert.Equal(new[] { "failed" }, mResults);
        Assert.Equal(0u, GemsGained());
        Assert.Equal(0u, PurchaseManager.Instance().GetPurchaseCount());
    }

    [Fact]
    public void OrderOfUnknownMeal_NeverReachesThePurchaser()
    {
        GooglePlayPurchaser.AnswerPaid = true;
        // 99999 is not a meal, so no request goes out and the listener hears nothing, not even
        // "failed".
        WalletManager.Instance().PurchaseOrderGem(99999);
        Frames(1);

        Assert.Empty(GooglePlayPurchaser.PurchaseRequests);
        Assert.Empty(mResults);
    }
}
