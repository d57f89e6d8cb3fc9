/*
 * Drives the home page as a player would. Each test starts the game, shows home through ShowHome,
 * taps buttons with OnButtonClick or Click, and runs frames so eased movements can finish. It then
 * reads the badges, containers, car view and other pages, along with the managers behind them.
 * Tests that use Click give the control a rect first. Saved settings and manager calls made before
 * the page is shown set up the state it should reflect. The tutorial tests walk the guided steps
 * from the talk page through the mask's hole to the next page.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The home screen (UipHome) driven as the program does: made by UiManager, shown, its buttons
/// clicked, frames run; with the managers behind its badges, car view, pages and the tutorial.
/// </summary>
public class HomeTests : PlayTest
{
    /// <summary>
    /// One frame after Show lets the page's per-frame update run before the caller asserts.
    /// </summary>
    private static UipHome ShowHome()
    {
        UipHome home = Page<UipHome>();
        home.Show();
        Frames(1);
        return home;
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ShowingHomeFillsTheBadgesAndGiftListAndShowsOnlyABoughtCar(bool selectNotBought)
    {
        // A save whose selected car was never bought.
        if (selectNotBought) PlayerSettingsManager.Instance().SetInt("GarageManager_SelectedCar", 12002);
        StartGame();
        // Three chests give the chest badge "3", and the first purchase leaves one activity
        // waiting, hence the activity badge "1".
        PlayerInfoManager.Instance().ChestAddition(3);
        AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_Victor, 1);
        WalletManager.Instance().PurchaseMoneyAddition(1000);   // the first purchase: an activity waits

        UipHome home = ShowHome();

        Assert.Equal("3", home.mExtentRightContainer.mChestCount.GetText());
        Assert.True(home.mExtentRightContainer.mChestBg.IsVisible());
        // The race won, the chests picked and the gold bought finish achievements (and tasks).
        Assert.True(AchievementManager.Instance().GetCanAcceptCnt() > 0);
        Assert.Equal(AchievementManager.Instance().GetCanAcceptCnt().ToString(), home.mExtentDownContainer.mAchievementCount.GetText());
        Assert.True(home.mExtentDownContainer.mAchievementCountBg.IsVisible());
        Assert.Equal(TaskManager.Instance().GetCanAcceptCnt().ToString(), home.mExtentDownContainer.mMissionCount.GetText());
        Assert.Equal(TaskManager.Instance().GetCanAcceptCnt() > 0, home.mExtentDownContainer.mMissionCountBg.IsVisible());
        Assert.Equal("1", home.mExtentDownContainer.mActivityCnt.GetText());
        Assert.True(home.mExtentDownContainer.mActivityBg.IsVisible());
        Assert.True(home.mExtendBg.IsVisible());
        Assert.True(home.mRaidTip.IsVisible());
        // Every Is*Bag check of PlayerInfoManager answers false: no bag is on offer, the list stays empty.
        Assert.Empty(home.mRightPad.mGiftList.GetChildList());
        Assert.False(home.mRightPad.mBotBg2.IsVisible());

        // Selected car 12002 was never bought, so the car view stays hidden with craft and
        // character ids 0. Otherwise it shows car 12001 with character 1 playing its animation.
        Assert.Equal(!selectNotBought, home.mCarView.IsVisible());
        Assert.Equal(selectNotBought ? 0 : 12001, home.mCarView.GetCraftId());
        Assert.Equal(selectNotBought ? 0 : 1, home.mCarView.GetCharacterId());
        Assert.Equal(!selectNotBought, home.mCarView.IsCharacterAnimPlaying());

        // Hiding home clears the car view's craft id back to 0.
        home.Hide();
        Assert.Equal(0, home.mCarView.GetCraftId());
        Assert.Equal(0, Debug.errorCount);
    }

    [Fact]
    public void ExtendButtonTogglesBothContainersAndOnlyAnOpenOneTakesTaps()
    {
        StartGame();
        UipHome home = Page<UipHome>();
        // The container's rect is 80 wide and 0 high, and the achievement button is given a rect
        // inside it, so Click has a place to tap.
        home.mExtentDownContainer.mRect = new Rect(1100, 100, 80, 0);
        home.mExtentDownContainer.mAchievementBtn.mRect = new Rect(0, 0, 80, 80);
        ShowHome();
        Frames(30);
        // Both containers start closed at size 0, and a tap on a button inside the closed
        // container opens nothing.
        Assert.Equal(0f, home.mExtentRightContainer.GetWidth());
        Assert.Equal(0f, home.mExtentDownContainer.GetHeight());
        Click(home.mExtentDownContainer.mAchievementBtn);
        Assert.False(Page<UipAchievement>().IsVisible());

        // Thirty frames (0.5 s) let the extend animation finish. Both containers reach their full
        // size, the button turns to 135 degrees, and the achievement tap now opens its page.
        home.OnButtonClick(home.mExtendBtn, 0);
        Frames(30);
        Assert.Equal(home.mExtentRightContainer.ExtentWidth, home.mExtentRightContainer.GetWidth(), 2);
        Assert.Equal(home.mExtentDownContainer.ExtentHeight, home.mExtentDownContainer.GetHeight(), 2);
        Assert.Equal(135f, home.mExtendBtn.mRotation, 2);
        Click(home.mExtentDownContainer.mAchievementBtn);
        Assert.True(Page<UipAchievement>().IsVisible());

        // A second tap reverses the animation, back to size 0 and rotation 0.
        home.OnButtonClick(home.mExtendBtn, 0);
        Frames(30);
        Assert.Equal(0f, home.mExtentRightContainer.GetWidth(), 2);
        Assert.Equal(0f, home.mExtentDownContainer.GetHeight(), 2);
        Assert.Equal(0f, home.mExtendBtn.mRotation, 2);
    }

    [Fact]
    public void AfterAReturnToHomeOneTapOnExtendOpensThePanels()
    {
        StartGame();
        UipHome home = ShowHome();
        home.OnButtonClick(home.mExtendBtn, 0);
        Frames(30);
        // After a hide and a fresh show, a single tap on extend opens the panels again.
        home.Hide();
        ShowHome();
        Frames(30);

        home.OnButtonClick(home.mExtendBtn, 0);
        Frames(30);
        Assert.Equal(home.mExtentRightContainer.ExtentWidth, home.mExtentRightContainer.GetWidth(), 2);
        Assert.Equal(135f, home.mExtendBtn.mRotation, 2);
    }

    [Fact]
    public void AfterHomeIsShownTwiceTheServiceButtonEndsEachCycleWhereItBegan()
    {
        StartGame();
        UiControl button = Page<UipHome>().mRightPad.mCustomService;
        // The resting X is read before home is ever shown, and each cycle's check must find the
        // button back there.
        float place = button.GetX();
        ShowHome().Hide();
        Frames(30);
        ShowHome();
        for (int cycle = 0; cycle < 3; cycle++)
        {
            Frames(cycle == 0 ? 50 : 96);                  // both shakes in their wait; a cycle is 96 frames
            Assert.Equal(place, button.GetX(), 2);
        }
    }

    [Fact]
    public void HomeShownAgainWhileItsPadsSlideInRestsThemAtTheirPlaces()
    {
        StartGame();
        UipHome home = ShowHome();
        home.Hide();
        Frames(12);                                        // 0.2 s: the slide-in still runs
        ShowHome();
        // Two seconds of frames let every pad settle at position zero, even though the earlier
        // slide-in was cut short.
        Frames(120);
        Assert.Equal(Vector2.zero, home.mLeftPad.GetPos());
        Assert.Equal(Vector2.zero, home.mRightPad.GetPos());
        Assert.Equal(Vector2.zero, home.mBottomPad.GetPos());
    }

    [Fact]
    public void TapOnTheShownExchangeButtonOpensTheCdKeyPage()
    {
        StartGame();
        UipHome home = ShowHome();
        home.mExtentRightContainer.mActiveExchangeBtn.mRect = new Rect(1000, 600, 80, 80);
        // ShowExchange puts the exchange button up; its rect was set first so Click can reach it.
        home.ShowExchange();
        Click(home.mExtentRightContainer.mActiveExchangeBtn);
        Assert.True(Page<UipActiveExchange>().IsVisible());
    }

    [Fact]
    public void ChestButtonOpensTheChestPage()
    {
        GameServer server = GameServer.Start(0);
        try
        {
            StartGame();
            UseServer(server.Port);
            PlayerRankerManager.Instance().SetIMSICode("460001234567890");
            UipHome home = ShowHome();

            home.OnButtonClick(home.mExtentRightContainer.mChest, 0);
            // The chest page appears only after some frames, so FramesUntil keeps running frames
            // until it is visible.
            Assert.True(FramesUntil(() => Page<UipChest>().IsVisible()));
        }
        finally
        {
            // Sockets are closed before the server stops, whether or not the assertion passed.
            Singleton<NetworkManager>.Instance().CloseAllSocket();
            server.Stop();
        }
    }

    // Each of these pages hides the car view while it is open and shows it again when it closes.
    [Theory]
    [InlineData("achievement")]
    [InlineData("signin")]
    [InlineData("activity")]
    public void PageButtonOpensItsPageAndHidesTheCarViewUntilItCloses(string which)
    {
        StartGame();
        UipHome home = ShowHome();
        // The case name picks the matching button, page and close button.
        home.OnButtonClick(which == "achievement" ? home.mExtentDownContainer.mAchievementBtn
            : which == "signin" ? home.mExtentRightContainer.mSignIn : home.mExtentDownContainer.mActivityBtn, 0);
        UiPage page = which == "achievement" ? Page<UipAchievement>()
            : which == "signin" ? Page<UipMouthSignIn>() : (UiPage)Page<UipActivity>();
        UiButton close = which == "achievement" ? Page<UipAchievement>().mCloseBtn
            : which == "signin" ? Page<UipMouthSignIn>().mCloseBtn : Page<UipActivity>().mCloseBtn;
        Assert.True(page.IsVisible());
        Assert.False(home.mCarView.IsVisible());

        // Closing the page and running 30 frames brings the car view back.
        page.OnButtonClick(close, 0);
        Frames(30);
        Assert.False(page.IsVisible());
        Assert.True(home.mCarView.IsVisible());
    }

    [Fact]
    public void AcceptingAWaitingActivityPaysItsRewardAndClearsTheBadge()
    {
        StartGame();
        WalletManager.Instance().PurchaseMoneyAddition(1000);
        uint gold = WalletManager.Instance().GetCurrMoney();
        UipHome home = ShowHome();
        home.OnButtonClick(home.mExtentDownContainer.mActivityBtn, 0);
        UipActivity page = Page<UipActivity>();

        UiButton first = (UiButton)page.mActivityList.GetChildList()[0];
        UiButton second = (UiButton)page.mActivityList.GetChildList()[1];
        // The first list item is the activity left waiting by the purchase, and the second is not
        // done yet.
        page.OnButtonClick(second, 0);                 // not done yet: nothing happens
        Assert.Equal(1u, ActivityManager.Instance().GetWaitAcceptCount());
        page.OnButtonClick(first, 0);
        // Tapping the first item twice pays 5000 gold only once and clears the waiting count and
        // the activity badge.
        page.OnButtonClick(page.mActivityList.GetChildList()[0] as UiButton, 0);   // taken once only

        Assert.Equal(gold + 5000, WalletManager.Instance().GetCurrMoney());
        Assert.Equal(0u, ActivityManager.Instance().GetWaitAcceptCount());
        Assert.False(home.mExtentDownContainer.mActivityCnt.IsVisible());
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void StationsButtonOpensTheRankingPageOnlyWhenUnlocked(bool unlocked)
    {
        StartGame();
        if (unlocked) CareerManager.Instance().UnLockAllCareer();
        UipHome home = ShowHome();

        // While locked, the tap keeps home up and shows a system tip with message 1258. Once
        // unlocked, home gives way to the stations page.
        home.OnButtonClick(home.mBottomPad.mStationsBtn, 0);

        Assert.Equal(unlocked, Page<UipStations>().IsVisible());
        Assert.Equal(!unlocked, home.IsVisible());
        Assert.Equal(!unlocked, Page<UitSysTips>().IsVisible());
        if (!unlocked) Assert.Equal(Msg(1258), Page<UitSysTips>().mText.GetText());
    }

    [Theory]
    [InlineData("garage", typeof(UipCarShop))]
    [InlineData("driver", typeof(UipCharacter))]
    [InlineData("raid", typeof(UipRaid))]
    [InlineData("career", typeof(UipStory))]
    [InlineData("free", typeof(UipFreeMatch))]
    [InlineData("pet", typeof(UipPetMain))]
    public void NavigationButtonHidesHomeAndShowsItsPage(string which, Type pageType)
    {
        StartGame();
        UipHome home = ShowHome();
        UiButton button = which == "garage" ? home.mBottomPad.mGarageBtn
            : which == "driver" ? home.mBottomPad.mDriverBtn
            : which == "raid" ? home.mBottomPad.mRaidBtn
            : which == "career" ? home.mBottomPad.mCareerBtn
            : which == "free" ? home.mExtentRightContainer.mFreeModeBtn
            : home.mBottomPad.mPetBtn;
        // Pets open with the second race of the career.
        if (which == "pet") CareerManager.Instance().FinishCareerChild(1, 1);

        // Each button hides home and shows its own page.
        home.OnButtonClick(button, 0);

        Assert.False(home.IsVisible());
        Assert.True(Singleton<UiManager>.Instance().GetUiPage(pageType).IsVisible());
        // Opening the raid page clears the raid tip for good.
        Assert.Equal(which != "raid", HomeManager.Instance().IsShowRaidTip());
    }

    [Fact]
    public void FirstPlayTutorialTalksAtStep12ThenLeadsToTheGarageAndTheStory()
    {
        StartGame();
        UipHome home = Page<UipHome>();
        // The layout names the two controls the tutorial points at; the pad holds them.
        home.mBottomPad.mRect = new Rect(0, 0, 1280, 720);
        home.mBottomPad.mGarageBtn.SetName("CarShop");
        home.mBottomPad.mGarageBtn.SetRect(new Rect(100, 600, 120, 80));
        home.mBottomPad.mCareerBtn.SetName("GotoStroy");
        home.mBottomPad.mCareerBtn.SetRect(new Rect(300, 600, 120, 80));
        home.mBottomPad.mDriverBtn.SetRect(new Rect(500, 600, 120, 80));
        TutorialMaskManager.Instance().GoOnTutorial(12);   // where the race tutorial leaves it
        // The mask is fetched once and reused for both guided steps.
        UipTutorialMask mask = TutorialMaskManager.Instance().GetUipTutorialMask();

        ShowHome();
        Frames(90);                                        // the pads ease in
        UipTutorial talk = Page<UipTutorial>();
        Assert.True(talk.IsVisible());
        // At step 12, once the pads are in, the talk page shows message 1176.
        Assert.Equal(Msg(1176), talk.mText.GetText());

        // Next moves the tutorial to step 13 and opens the mask with its hole over the garage
        // button.
        talk.OnButtonClick(talk.mNextBtn, 0);
        Assert.Equal(13, TutorialMaskManager.Instance().GetCurrStep());
        Assert.True(mask.IsVisible());
        Assert.True(mask.ContainGuestControl(home.mBottomPad.mGarageBtn));

        Click(home.mBottomPad.mDriverBtn);                 // the mask holds away from its hole
        Assert.False(Page<UipCharacter>().IsVisible());
        Click(home.mBottomPad.mGarageBtn);                 // through the mask's hole
        Assert.True(Page<UipCarShop>().IsVisible());
        // Tapping through the hole opens the car shop, closes the mask and moves the tutorial to
        // step 14.
        Assert.False(mask.IsVisible());
        Assert.Equal(14, TutorialMaskManager.Instance().GetCurrStep());

        // Back home the car shop's steps are done: step 18 talks and leads to the story button.
        Page<UipCarShop>().Hide();
        ShowHome();
        Frames(90);
        // Jumping to step 18 reuses the same talk page, now with message 1179, and Next moves the
        // hole over the career button.
        TutorialMaskManager.Instance().GoOnTutorial(18);
        Assert.Equal(Msg(1179), talk.mText.GetText());
        talk.OnButtonClick(talk.mNextBtn, 0);
        Assert.True(mask.ContainGuestControl(home.mBottomPad.mCareerBtn));

        // The career tap opens the story page, closes the mask and moves the tutorial to step 20.
        Click(home.mBottomPad.mCareerBtn);
        Assert.True(Page<UipStory>().IsVisible());
        Assert.False(mask.IsVisible());
        Assert.Equal(20, TutorialMaskManager.Instance().GetCurrStep());
    }

    [Fact]
    public void AfterTheFirstPlayHomeStartsNoTutorial()
    {
        StartGame();
        // With the first play marked done, steps 12 and 13 bring up neither the talk page nor the
        // mask, and a garage tap leaves the step at 13.
        PlayerInfoManager.Instance().SetIsFirstInGame(false, true);
        TutorialMaskManager.Instance().GoOnTutorial(12);
        UipHome home = ShowHome();

        Assert.False(Page<UipTutorial>().IsVisible());
        TutorialMaskManager.Instance().GoOnTutorial(13);
        Assert.False(TutorialMaskManager.Instance().GetUipTutorialMask().IsVisible());
        home.OnButtonClick(home.mBottomPad.mGarageBtn, 0);
        Assert.Equal(13, TutorialMaskManager.Instance().GetCurrStep());
    }
}
