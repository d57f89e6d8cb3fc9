/*
 * Checks PlayerInfoManager's rules for props, chests, counters and gift bags through its public
 * calls, and that the values survive a restart on the same save folder. Start initialises the
 * character, pet and garage managers and registers the test class as an IPropertyUpdate listener,
 * so mChanges collects every (propType, count) reported. Restart runs ResetGame and then Start
 * again, and persistence checks read values back after it. Tests that need the root behaviour or
 * pages call StartGame and advance Frames instead.
 */
using System.Collections.Generic;
using com.FendaVex.IABForGooglePlay;
using UnityEngine;
using Xunit;

/// <summary>
/// The player's props, chests, counters and gift bags (PlayerInfoManager), with the character,
/// pet and garage managers it calls, started as the root behaviour starts them.
/// </summary>
public class PlayerInfoTests : GameTest, IPropertyUpdate
{
    /// <summary>
    /// Entries stay in call order. The reported count is the new total after clamping, for example
    /// (3, 99) after 95 plus 10.
    /// </summary>
    private readonly List<KeyValuePair<int, int>> mChanges = new List<KeyValuePair<int, int>>();

    void IPropertyUpdate.OnChangeProperty(int propType, int count)
    {
        mChanges.Add(new KeyValuePair<int, int>(propType, count));
    }

    private static PlayerInfoManager Info
    {
        get { return PlayerInfoManager.Instance(); }
    }

    /// <summary>The managers as HotBloodRacing.Init starts them, and a listener on the props.</summary>
    private void Start()
    {
        CharacterManager.Instance().Initialize();
        PetManager.Instance().Initialize();
        GarageManager.Instance().Initialize();
        Info.RegisterNotify(this);
    }

    /// <summary>A new run of the program on the same save folder.</summary>
    private void Restart()
    {
        // Start registers this listener again after the reset. Entries recorded before the restart
        // stay in mChanges.
        ResetGame();
        Start();
    }

    [Fact]
    public void PropAddition_ClampsTo0And99_TellsListeners_IsSaved()
    {
        Start();
        Info.PropAddition((int)PropType.EPT_Magnet, 95);
        // 95 + 10 = 105 is clamped to 99, and Shield at 0 minus 3 is clamped to 0. The asserted
        // pairs use 3 for Magnet and 4 for Shield.
        Info.PropAddition((int)PropType.EPT_Magnet, 10);
        Info.PropAddition((int)PropType.EPT_Shield, -3);

        Assert.Equal(new[] { Pair(3, 95), Pair(3, 99), Pair(4, 0) }, mChanges);
        Restart();
        Assert.Equal(99, Info.GetPropCount((int)PropType.EPT_Magnet));
        Assert.Equal(0, Info.GetPropCount((int)PropType.EPT_Shield));
    }

    [Fact]
    public void UsingProps_CountsEachUse_StarterCharacterWithoutPetPaysEveryUse()
    {
        Start();
        Info.PropAddition((int)PropType.EPT_Acc, 10);
        // There are twelve spends against ten props. The last two find the count already at 0 but
        // are still counted as uses.
        for (int i = 0; i < 12; i++) Info.PropAddition((int)PropType.EPT_Acc, -1);

        Assert.Equal(0, Info.GetPropCount((int)PropType.EPT_Acc));
        // Index 1 of the four-entry use array counts EPT_Acc uses.
        Assert.Equal(new uint[] { 0, 12, 0, 0 }, Info.GetItemUseCount());
        Restart();
        Assert.Equal(12u, Info.GetItemUseCount()[1]);
    }

    [Fact]
    public void UsingProps_FreePropSkillOfCharacterAndPet_MakesSomeUsesFree()
    {
        // A save whose current character (3, 0.15) and pet (2, 0.1) have the free-prop skill.
        PlayerSettingsManager.Instance().SetInt("CharacterManager_CurCharacter", 3);
        // These settings are written before Start so the managers load this character and pet.
        PlayerSettingsManager.Instance().SetInt("PetManager_CurPet", 2);
        Start();
        // A fixed seed makes the free-prop rolls repeat from run to run.
        UnityEngine.Random.seed = 7;
        Info.PropAddition((int)PropType.EPT_SkyFly, 99);
        for (int i = 0; i < 60; i++) Info.PropAddition((int)PropType.EPT_SkyFly, -1);

        // A free use leaves its prop in place. 99 - 60 = 39 would remain if no use were free, so
        // the excess counts the free uses.
        int free = Info.GetPropCount((int)PropType.EPT_SkyFly) - (99 - 60);
        Assert.InRange(free, 1, 40);
        // Free uses are still counted, at index 0 for EPT_SkyFly.
        Assert.Equal(60u, Info.GetItemUseCount()[0]);
    }

    [Theory]
    [InlineData(false, 200000)]
    [InlineData(true, 160000)]
    public void PopBuyProp_PaysThePack_AtFourFifthsOnceTheFirstPurchaseOfferIsGone(bool offerGone, int price)
    {
        Start();
        // The test expects PurchaseMoneyAddition to end the first-purchase offer, while
        // MoneyAddition only adds gold.
        if (offerGone) WalletManager.Instance().PurchaseMoneyAddition(500000);
        else WalletManager.Instance().MoneyAddition(500000);
        uint before = WalletManager.Instance().GetCurrMoney();

        Assert.True(Info.PopBuyProp((int)PropType.EPT_Shield));

        // A pack of ten Shields costs 200000 while the offer stands. After it is gone the price is
        // 200000 * 4 / 5 = 160000.
        Assert.Equal(before - (uint)price, WalletManager.Instance().GetCurrMoney());
        Assert.Equal(10, Info.GetPropCount((int)PropType.EPT_Shield));
        // Index 3 counts Shield pack purchases. GetIsOnceBuyItem is expected to be true after
        // either price.
        Assert.Equal(new byte[] { 0, 0, 0, 1 }, Info.GetBuyPropCount());
        Assert.True(Info.GetIsOnceBuyItem());
    }

    [Fact]
    public void PopBuyProp_ShortOfGold_StartsExchange_PastTheCap_Refuses()
    {
        Start();
        WalletManager.Instance().MoneyAddition(1000);

        // 1000 gold is short of the price, so nothing is bought and the exchange page opens
        // instead.
        Assert.False(Info.PopBuyProp((int)PropType.EPT_Acc));
        Assert.True(Singleton<UiManager>.Instance().GetUiPage(typeof(UipExchange)).IsVisible());
        Assert.Equal(0, Info.GetPropCount((int)PropType.EPT_Acc));

        WalletManager.Instance().MoneyAddition(500000);
        Info.PropAddition((int)PropType.EPT_Acc, 90);
        uint before = WalletManager.Instance().GetCurrMoney();
        // 90 + 10 = 100 would pass the cap of 99. The call still returns true but takes no gold
        // and adds no props.
        Assert.True(Info.PopBuyProp((int)PropType.EPT_Acc));
        Assert.Equal(before, WalletManager.Instance().GetCurrMoney());
        Assert.Equal(90, Info.GetPropCount((int)PropType.EPT_Acc));
    }

    [Theory]
    [InlineData(true, 100 - (int)GemNumber.GEMNUMBER_BUYPROP, 10)]
    [InlineData(false, 100, 0)]
    public void PopBuyPropInGame_DialogOKTakesGemsAddsTen_CancelBuysNothing_BothResume(bool ok, int gems, int props)
    {
        Start();
        WalletManager.Instance().GemAddition(100);
        // Pausing first lets the test show that both answers set the time scale back to 1.
        Singleton<PauseManager>.Instance().Pause();

        Info.PopBuyPropInGame((int)PropType.EPT_Magnet);
        UipBuyItems dialog = (UipBuyItems)Singleton<UiManager>.Instance().GetUiPage(typeof(UipBuyItems));
        Assert.True(dialog.IsVisible());
        dialog.OnButtonClick(ok ? dialog.mOKBtn : dialog.mCancelBtn, 0);

        Assert.False(dialog.IsVisible());
        Assert.Equal((uint)gems, WalletManager.Instance().GetCurrentGem());
        Assert.Equal(props, Info.GetPropCount((int)PropType.EPT_Magnet));
        Assert.Equal(1f, Time.timeScale);
        // The pending item is cleared to 0 after either answer.
        Assert.Equal(0, Info.GetToBuyItem());
    }

    [Fact]
    public void ChestAddition_AddsAndSpends_StopsAt0And99()
    {
        Start();
        // Spending a chest when none are held is ignored and reports nothing, so mChanges starts
        // with the +2.
        Info.ChestAddition(-1);
        Info.ChestAddition(2);
        Info.ChestAddition(-1);
        Assert.Equal(1u, Info.GetChestCount());
        Assert.Equal(new[] { Pair(5, 2), Pair(5, 1) }, mChanges);

        Info.ChestAddition(98);
        // 1 + 98 = 99, and the following +1 is held at 99.
        Info.ChestAddition(1);
        Restart();
        Assert.Equal(99u, Info.GetChestCount());
    }

    [Fact]
    public void FragmentCount_TakingMoreThanItHoldsChangesNothing()
    {
        FragmentManager.Instance().Initialize();
        FragmentManager.Instance().AddFragmentCnt(5);
        // Taking 6 from 5 would go negative, so the whole change is refused rather than stopping
        // at 0.
        FragmentManager.Instance().AddFragmentCnt(-6);
        Assert.Equal(5u, FragmentManager.Instance().GetCurFragmentCnt());
    }

    [Fact]
    public void GiftBags_GrantTheirPropsCarAndCharacter()
    {
        Start();
        Assert.True(GarageManager.Instance().IsBuyCar(GarageManager.Instance().GetSelectedCarId()));
        Assert.False(GarageManager.Instance().IsBuyCar(12002));
        Assert.False(CharacterManager.Instance().IsOwnedCharacter(2));

        Info.PurchaseItemBag();
        Info.PurchaseBuyNewCar();
        Info.PurchaseRoleGift();

        Restart();
        // After the three gifts, each of the prop types 1 to 4 holds 35.
        for (int prop = 1; prop <= 4; prop++) Assert.Equal(35, Info.GetPropCount(prop));
        Assert.True(GarageManager.Instance().IsBuyCar(12002));
        Assert.True(CharacterManager.Instance().IsOwnedCharacter(2));
        // A car already bought or not in the car table is not added again.
        Assert.False(GarageManager.Instance().AddBuyCar(12002));
        Assert.False(GarageManager.Instance().AddBuyCar(99999));
    }

    [Theory]
    [InlineData(false, 0)]
    [InlineData(true, 25)]
    public void ItemBagPage_OrdersThroughBilling_GrantsOnlyWhenPaid(bool paid, int props)
    {
        StartGame();
        Frames(1);
        // AnswerPaid decides how the billing purchaser answers the order. The finally block resets
        // it, so a failed assertion cannot leave it set for later tests.
        GooglePlayPurchaser.AnswerPaid = paid;
        try
        {
            Info.ShowItemBagPage();
            UipItemBag page = (UipItemBag)Singleton<UiManager>.Instance().GetUiPage(typeof(UipItemBag));
            Assert.True(page.IsVisible());
            page.OnButtonClick(page.mOKBtn, 0);
            // One frame lets the purchase answer arrive before the props are read.
            Frames(1);
        }
        finally
        {
            GooglePlayPurchaser.AnswerPaid = false;
            GooglePlayPurchaser.PurchaseRequests.Clear();
        }
        for (int prop = 1; prop <= 4; prop++) Assert.Equal(props, Info.GetPropCount(prop));
    }

    [Fact]
    public void InitGiftAndTheRootsEnterCountAndPlayTimeAreSavedForTheNextRun()
    {
        StartGame();                      // Init counts the entry, OnEnable the time (none yet)
        Assert.False(Info.IsPresentInitGift());
        Frames(150);                      // 2.5 s
        Application.LoadLevel(0);         // the root adds the whole seconds played
        Info.PresentInitGift();           // and saves the settings

        ResetGame();                      // the next run on the same save folder
        StartGame();
        Assert.True(Info.IsPresentInitGift());
        // A run after PresentInitGift starts with 250000 gold and 5 of each prop.
        Assert.Equal(250000u, WalletManager.Instance().GetCurrMoney());
        for (int prop = 1; prop <= 4; prop++) Assert.Equal(5, Info.GetPropCount(prop));
        // One entry is counted per StartGame, two in all.
        Assert.Equal(2, Info.GetEnterGameTimeCount());
        Assert.Equal(2u, Info.GetTotalTime());
    }

    [Fact]
    public void PlayTimeCarriesTheFractionOfASecondToTheNextCall()
    {
        StartGame();
        Info.UpdateTotalTime();
        uint before = Info.GetTotalTime();
        float from = Time.time;
        for (int i = 0; i < 10; i++)
        {
            // 54 frames are 0.9 s, the same rate as the 150 frames for 2.5 s above. Truncating
            // each call to whole seconds would add 0 every time.
            Frames(54);                   // 0.9 s
            Info.UpdateTotalTime();
        }
        // Comparing with the whole seconds Time.time moved shows the fractions were carried
        // between calls instead of dropped.
        Assert.Equal(before + (uint)Time.time - (uint)from, Info.GetTotalTime());
    }

    private static KeyValuePair<int, int> Pair(int propType, int count)
    {
        return new KeyValuePair<int, int>(propType, count);
    }
}
