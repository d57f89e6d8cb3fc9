/*
 * Tests the UI framework's parts directly, mostly without starting the game. Actions are stepped
 * through UiActionManager.Update by Step. Pages come from UiManager.GetUiPage, and input is queued
 * with Click or Engine.QueueEvent and then run by Frames. Private state is read by reflection or
 * through FancyProbe, which exposes protected lists. Several tests set Time.timeScale to 0 to show
 * that UI updates and clicks still run while the game is paused. Two tests end by requiring
 * Debug.errorCount to be 0, so any error logged along the way fails them.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The UI framework through the first commit's controls, pages and actions.
/// </summary>
public class UiFrameworkTests : PlayTest
{
    /// <summary>
    /// Splits the time into equal updates, so Step(0.5f, 10) makes ten updates of 0.05 s. Calling
    /// Update directly runs actions whatever the time scale is.
    /// </summary>
    private static void Step(float seconds, int steps)
    {
        for (int i = 0; i < steps; i++)
            UiActionManager.Instance().Update(seconds / steps);
    }

    [Fact]
    public void SpawnRunsTwoActionsSideBySideAndPadsTheShorter()
    {
        UiBox box = new UiBox();
        // The spawn lasts as long as its longer action: max(0.2, 0.5) = 0.5 s.
        UiSpawn spawn = UiSpawn.CreateWithTwoActions(UiMoveTo.Create(0.2f, new Vector2(100, 0)), UiFadeOut.Create(0.5f));
        Assert.Equal(0.5f, spawn.GetDuration(), 3);
        box.RunUiAction(spawn);

        // Halfway through the 0.2 s move, x is 50 of the way from 0 to 100. At 0.2 s it reaches
        // 100, but the fade keeps the spawn running until 0.5 s.
        Step(0.1f, 1);
        Assert.Equal(50f, box.GetX(), 2);
        Step(0.1f, 1);
        Assert.Equal(100f, box.GetX(), 2);
        Assert.False(spawn.IsDone());
        Step(0.3f, 1);
        Assert.True(spawn.IsDone());
        Assert.Equal(100f, box.GetX(), 2);
    }

    [Fact]
    public void SpawnArrayFormFoldsAllActionsAndPairsALoneOne()
    {
        UiBox box = new UiBox();
        UiSpawn three = UiSpawn.Create(new UiIntervalAction[] {
            UiMoveTo.Create(0.2f, new Vector2(10, 20)),
            UiSizeTo.Create(0.4f, 30, 40),
            UiFadeOut.Create(0.5f) });
        // Three actions fold into one spawn lasting as long as the longest, 0.5 s.
        Assert.Equal(0.5f, three.GetDuration(), 3);
        box.RunUiAction(three);
        Step(0.5f, 10);
        // The move sets x and y (10, 20) and the size action sets width and height (30, 40),
        // giving one rect.
        Assert.Equal(new Rect(10, 20, 30, 40), box.GetRect());

        UiSpawn one = UiSpawn.Create(new UiIntervalAction[] { UiMoveTo.Create(0.2f, new Vector2(0, 0)) });
        // A single action still makes a spawn, lasting as long as that action.
        Assert.Equal(0.2f, one.GetDuration(), 3);
        box.RunUiAction(one);
        Step(0.2f, 4);
        Assert.Equal(new Vector2(0, 0), box.GetPos());
        // An empty array gives no spawn at all.
        Assert.Null(UiSpawn.Create(new UiIntervalAction[0]));
    }

    [Fact]
    public void HomeContainersSlideTheirChildrenAndResize()
    {
        ExtentRightContainer right = new ExtentRightContainer();
        right.mChest = new UiButton(); right.mChestBg = new UiBox(); right.mChestCount = new UiLabel();
        right.mFreeModeBtn = new UiButton(); right.mSignIn = new UiButton();
        // Positions are set before CreateChild, which takes them as the open layout that
        // ShowAnimation returns to.
        right.mSignIn.SetPos(400, 12);
        right.mChest.SetPos(100, 10);
        right.CreateChild();
        right.SetHeight(90);

        ExtentDownContainer down = new ExtentDownContainer();
        down.mMissionBtn = new UiButton(); down.mAchievementBtn = new UiButton(); down.mActivityBtn = new UiButton();
        down.mMissionCountBg = new UiBox(); down.mAchievementCountBg = new UiBox(); down.mActivityBg = new UiBox();
        down.mMissionCount = new UiLabel(); down.mAchievementCount = new UiLabel(); down.mActivityCnt = new UiLabel();
        down.mActivityBtn.SetPos(5, 300);
        down.CreateChild();
        down.SetWidth(80);

        right.HideAnimation();
        down.HideAnimation();
        Step(0.2f, 4);
        // Hiding slides each child along its container's axis to 0. The right container moves x
        // and keeps y, and the down container moves y and keeps x. Each container's size on that
        // axis collapses to 0.
        Assert.Equal(new Vector2(0, 12), right.mSignIn.GetPos());
        Assert.Equal(new Vector2(0, 10), right.mChest.GetPos());
        Assert.Equal(new Rect(0, 0, 0, 90), right.GetRect());
        Assert.Equal(new Vector2(5, 0), down.mActivityBtn.GetPos());
        Assert.Equal(new Rect(0, 0, 80, 0), down.GetRect());

        // A show issued halfway through stops the running moves and reaches the open layout.
        right.ShowAnimation();
        // 0.1 s is halfway through the 0.2 s show. The hide then runs for 0.05 s before the final
        // show.
        Step(0.1f, 2);
        right.HideAnimation();
        Step(0.05f, 1);
        right.ShowAnimation();
        down.ShowAnimation();
        Step(0.2f, 4);
        Assert.Equal(new Vector2(400, 12), right.mSignIn.GetPos());
        Assert.Equal(new Vector2(100, 10), right.mChest.GetPos());
        Assert.Equal(new Rect(0, 0, 726, 90), right.GetRect());
        Assert.Equal(new Vector2(5, 300), down.mActivityBtn.GetPos());
        Assert.Equal(new Rect(0, 0, 80, 398), down.GetRect());
    }

    private class FancyProbe : UiFancyLabel
    {
        /// <summary>
        /// Exposes the protected piece list and child list, so layout and pooled buttons can be
        /// checked.
        /// </summary>
        public List<FancyTextPiece> Pieces { get { return mTextPieces; } }
        public List<UiControl> Buttons { get { return _ChildList; } }
    }

    [Fact]
    public void FancyLabelLaysTaggedTextOutInPiecesAndLines()
    {
        // The result alternates a header with its text. The '#' in "cd #x" does not end a header,
        // so it stays in the text.
        Assert.Equal(new[] { "1", "ab", "2,1", "cd #x", "img,1", "k" },
            FancyStyleConverter.ConvertToFancyText("1#ab2,1#cd #ximg,1#k", EConvertType.TextAndImage));

        // Font size 20: a character is 10 wide and a line 20 high; a piece is one wider.
        FancyProbe label = new FancyProbe();
        // Two styles are added because the text uses headers 1 and 2.
        label.mTextStyle.Add(new FancyStyle());
        label.mTextStyle.Add(new FancyStyle());
        label.SetWidth(100);
        // At width 100, "abc" is 31 wide at x 0 and "de" starts at x 31. After the newline,
        // "fghijklmn" takes 91. A tenth character would make 101, so "opq" wraps to a third line.
        // Lines sit 20 apart, for a height of 60.
        label.SetFancyText("1#abc2,1,0,7#de\nfghijklmnopq");

        // GetText returns the text without its headers.
        Assert.Equal("abcde\nfghijklmnopq", label.GetText());
        string[] texts = label.Pieces.ConvertAll(p => p.GetText()).ToArray();
        Assert.Equal(new[] { "abc", "de", "fghijklmn", "opq" }, texts);
        Assert.Equal(new[] { 0, 0, 1, 2 }, label.Pieces.ConvertAll(p => p.mLineIndex).ToArray());
        Assert.Equal(new[] { 0, 31, 0, 0 }, label.Pieces.ConvertAll(p => p.GetX()).ToArray());
        Assert.Equal(new[] { 0, 0, 20, 40 }, label.Pieces.ConvertAll(p => p.GetY()).ToArray());
        Assert.Equal(60f, label.GetHeight());

        // The clickable run (click type 1, user data 7) got one pooled button per piece.
        Assert.Equal(3, label.Buttons.Count);
        Assert.All(label.Buttons, b => Assert.Equal(7, b.GetUserData()));
    }

    [Fact]
    public void FancyLabelLinesAreAtLeastTheImageHigh()
    {
        FancyProbe label = new FancyProbe { mImageWH = new Vector2(0, 32) };
        label.mTextStyle.Add(new FancyStyle());
        label.SetWidth(100);
        label.SetFancyText("1#ab\ncd");
        // Text 20 high in 32-high lines sits 6 below each line's top.
        Assert.Equal(new[] { 6, 32 }, label.Pieces.ConvertAll(p => p.GetY()).ToArray());
    }

    [Fact]
    public void FancyLabelWrapsWhereNoCharacterFitsAndCentresEachLinePastAnEmptyOne()
    {
        // Narrower than a character: one character a line.
        FancyProbe narrow = new FancyProbe();
        narrow.mTextStyle.Add(new FancyStyle());
        narrow.SetWidth(5);
        narrow.SetFancyText("1#ab");
        // Each character is still placed, one per line, so wrapping goes forward even when nothing
        // fits.
        Assert.Equal(new[] { "a", "b" }, narrow.Pieces.ConvertAll(p => p.GetText()).ToArray());

        // The last line holds two pieces, 21 wide each: together they are centred in 100.
        FancyProbe label = new FancyProbe { mCenterText = true };
        label.mTextStyle.Add(new FancyStyle());
        label.SetWidth(100);
        label.SetFancyText("1#ab\n\ncd1#ef");
        Assert.Equal(new[] { 0, 2, 2 }, label.Pieces.ConvertAll(p => p.mLineIndex).ToArray());
        // "ab" is 21 wide: (100 - 21) / 2 = 39.5, giving 39. The last line is 42 wide: (100 - 42)
        // / 2 = 29, and "ef" follows at 29 + 21 = 50.
        Assert.Equal(new[] { 39, 29, 50 }, label.Pieces.ConvertAll(p => p.GetX()).ToArray());
    }

    [Fact]
    public void FancyPieceMovedByIncPosTakesItsButtonAndImageAlong()
    {
        FancyTextPiece piece = new FancyTextPiece();
        piece.Init();
        piece.SetTexture(new Texture2D(4, 4));
        piece.SetButtonCache(new ButtonCacheData());
        // With a zero width and height given, the rect comes out 4 by 4, the texture's own size.
        piece.SetTextureWH(Vector2.zero);
        piece.SetImagePos(10, 20);
        piece.IncPosX(5);
        piece.IncPosY(7);
        // The image at (10, 20) moved by 5 and 7 lands at (15, 27). Both the click button and the
        // private image rect follow.
        Assert.Equal(new Rect(15, 27, 4, 4), piece.GetClickButton().GetRect());
        Assert.Equal(new Rect(15, 27, 4, 4), typeof(FancyTextPiece).GetField("_imgRect", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(piece));
    }

    [Fact]
    public void ClickOnAButtonOfTheTopPageReachesItsOnButtonClick()
    {
        UipTutorialMask mask = (UipTutorialMask)Singleton<UiManager>.Instance().GetUiPage(typeof(UipTutorialMask));
        // GetUiPage returns the same instance on every call.
        Assert.Same(mask, Singleton<UiManager>.Instance().GetUiPage(typeof(UipTutorialMask)));
        mask.mActionBtn.SetRect(new Rect(100, 100, 50, 50));
        mask.mActionBtn.Show();
        mask.Show();
        // Time is stopped, so the last click must restore it.
        Time.timeScale = 0f;

        // A modal page above takes the input: the mask's button is not reached.
        UipActiveExchange dialog = (UipActiveExchange)Singleton<UiManager>.Instance().GetUiPage(typeof(UipActiveExchange));
        dialog.SetupPage(string.Empty);
        // The open modal dialog takes the input, so the mask stays visible.
        Click(new Vector2(120, 120));
        Assert.True(mask.IsVisible());
        dialog.Hide();

        // A disabled or hidden button takes no click; a click beside the button neither.
        mask.mActionBtn.Enable(false);
        Click(new Vector2(120, 120));
        mask.mActionBtn.Enable(true);
        // x 160 lies past the button's right edge at 150.
        Click(new Vector2(160, 120));
        Assert.True(mask.IsVisible());

        // This click lands inside the enabled button, which hides the mask and sets the time scale
        // back to 1.
        Click(new Vector2(120, 120));
        Assert.False(mask.IsVisible());
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, Debug.errorCount);
    }

    [Fact]
    public void ARowOfADraggedListIsHitWhereItIsDrawn()
    {
        StartGame();
        PlayerInfoManager.Instance().BuyItem((int)PropType.EPT_Shield, 3);   // finishes 1003, the second row
        UipTask page = Page<UipTask>();
        // The list spans y 100 to 200 with rows 100 high. A row's accept button covers x 500 to
        // 580 and y 20 to 80 inside the row.
        page.mTaskList.mRect = new Rect(100, 100, 600, 100);
        page.mTaskElem.mRect = new Rect(0, 0, 600, 100);
        page.mTaskElem.mAcceptBtn.mRect = new Rect(500, 20, 80, 60);
        page.ShowModal();
        uint money = WalletManager.Instance().GetCurrMoney();

        // Dragged up by a row, the second row lies where the first was.
        Engine.QueueEvent(EventType.MouseDown, new Vector2(200, 190));
        // Dragging from y 190 to 90 moves the list up one 100-high row.
        Engine.QueueEvent(EventType.MouseDrag, new Vector2(200, 90));
        Engine.QueueEvent(EventType.MouseUp, new Vector2(200, 90));
        Frames(1);
        // (640, 150) is x 540 and y 50 inside the top row's area, on its accept button. After the
        // drag that button belongs to the second row, so its 300 coins are paid.
        Click(new Vector2(640, 150));
        Assert.Equal(money + 300, WalletManager.Instance().GetCurrMoney());
    }

    [Fact]
    public void FadeOutOfADialogEndsInItsAnimCallBackHide()
    {
        UipActiveExchange dialog = (UipActiveExchange)Singleton<UiManager>.Instance().GetUiPage(typeof(UipActiveExchange));
        dialog.mCancel.SetRect(new Rect(10, 10, 40, 40));
        dialog.SetupPage(string.Empty);
        Frames(1);
        Assert.True(dialog.IsVisible());

        // The cancel button begins the hide; its animations run on while the game is paused.
        Time.timeScale = 0f;
        // (20, 20) lies inside the cancel button's rect, from 10 to 50 on each axis.
        Click(new Vector2(20, 20));
        // Explicit update times run the animation although time is stopped. The page is still up
        // after 0.1 s and hidden after 0.25 s in total.
        Singleton<UiPageAnimationManager>.Instance().Update(0.1f);
        Assert.True(dialog.IsVisible());
        Singleton<UiPageAnimationManager>.Instance().Update(0.15f);
        Assert.False(dialog.IsVisible());
    }

    [Fact]
    public void CountDownShowsThreeTwoOneAndStartThenEnds()
    {
        UipCountDown page = (UipCountDown)Singleton<UiManager>.Instance().GetUiPage(typeof(UipCountDown));
        FieldInfo curNum = typeof(UipCountDown).GetField("mCurNum", BindingFlags.Instance | BindingFlags.NonPublic);
        page.BeginCountDown();
        Assert.True(page.IsVisible());

        List<int> shown = new List<int>();
        // Each pass updates the page by 0.5 s and then runs a frame. The loop stops once the page
        // hides, capped at 9 passes.
        for (int i = 0; i < 9 && page.IsVisible(); i++)
        {
            shown.Add((int)curNum.GetValue(page));
            Singleton<UiManager>.Instance().Update(0.5f);
            Frames(1);
        }
        // Each number holds for two half-second updates, and 0 is the start. The page hides after
        // eight samples.
        Assert.Equal(new[] { 3, 3, 2, 2, 1, 1, 0, 0 }, shown.ToArray());
        Assert.False(page.IsVisible());

        // A hidden page is not ticked.
        FieldInfo tickTime = typeof(UipCountDown).GetField("mTickTime", BindingFlags.Instance | BindingFlags.NonPublic);
        Singleton<UiManager>.Instance().Update(0.5f);
        // 8 updates of 0.5 s make 4 s. The update made after the page hid added nothing.
        Assert.Equal(4f, (float)tickTime.GetValue(page));
    }

    [Fact]
    public void SkillBarSizesItsBarsByItsValues()
    {
        UiSkillBar bar = new UiSkillBar();
        bar.mBg = new UiBox(); bar.mNextValue = new UiBox(); bar.mCurValue = new UiBox(); bar.mSplash = new UiBox();
        bar.mCurValue.mNineSlicing.mLeft = 8; bar.mCurValue.mNineSlicing.mRight = 8;
        bar.SetMaxWidth(200);
        bar.SetMaxValue(100);
        bar.SetCurValue(50);
        bar.SetNextValue(75);
        Assert.Equal(200f, bar.GetWidth());
        // With 8-wide slices on each side, the current bar is 108 wide rather than the 100 that
        // half of 200 would give. The unsliced next bar is exactly 75% of 200, 150.
        Assert.Equal(108f, bar.mCurValue.GetWidth());
        Assert.Equal(150f, bar.mNextValue.GetWidth());
        Assert.True(bar.mCurValue.IsVisible() && bar.mNextValue.IsVisible());

        // A zero current value hides that bar. A zero maximum hides the whole control.
        bar.SetCurValue(0);
        Assert.False(bar.mCurValue.IsVisible());
        bar.SetMaxValue(0);
        Assert.False(bar.IsVisible());
    }

    /// <summary>Holds one of each first-commit control, blank-filled as the engine loads a page.</summary>
    public class AllControlsPage : UiPage
    {
        public UiRootStage mRootStage; public UiRank mRank; public UiRankNumber mRankNumber;
        public UiPlayerRank mPlayerRank; public UiResultRank mResultRank; public UiMyMedal mMyMedal;
        public UiGiftItem mGiftItem; public UiMapBox mMapBox; public UiNewMapBox mNewMapBox;
        public UiSkillBar mSkillBar; public UiRecharge mRecharge; public UiTask mTask;
        public HomeBottomPad mBottomPad; public HomeLeftPad mLeftPad; public HomeRightPad mRightPad;
        public BuyGemPad mGemPad; public BuyMoneyPad mMoneyPad; public UiFancyLabel mFancy;

        public override void CreateChild()
        {
            // Every field is added, so the page ticks and draws each control.
            AddControl(mRootStage); AddControl(mRank); AddControl(mRankNumber); AddControl(mPlayerRank);
            AddControl(mResultRank); AddControl(mMyMedal); AddControl(mGiftItem); AddControl(mMapBox);
            AddControl(mNewMapBox); AddControl(mSkillBar); AddControl(mRecharge); AddControl(mTask);
            AddControl(mBottomPad); AddControl(mLeftPad); AddControl(mRightPad); AddControl(mGemPad);
            AddControl(mMoneyPad); AddControl(mFancy);
        }
    }

    [Fact]
    public void FirstCommitControlsBuildTickAndDraw()
    {
        UiManager ui = Singleton<UiManager>.Instance();
        AllControlsPage page = (AllControlsPage)ui.GetUiPage(typeof(AllControlsPage));
        // Each control gets a value before Show, so ticking and drawing run with data in place.
        page.mRank.SetRank(2); page.mRank.SetName("x"); page.mRankNumber.SetCurRank(3);
        page.mPlayerRank.SetPlayerName("p"); page.mResultRank.SetCurValue(1); page.mMyMedal.SetTime(61.5f);
        page.mGiftItem.SetNumber(4); page.mMapBox.ChangeSelect(true); page.mNewMapBox.SetCareerLogo(new Texture2D(4, 4));
        page.mFancy.SetFancyText("1#hi");
        page.Show();
        ((UipXMLabel)ui.GetUiPage(typeof(UipXMLabel))).Show();
        ((UipCountDown)ui.GetUiPage(typeof(UipCountDown))).BeginCountDown();

        // A copy made in code gets its children when it joins a list.
        UiMapBox source = MapBoxWithStars();
        source.SetRect(new Rect(0, 30, 50, 60));
        page.mRightPad.mGiftList.AddControl(new UiMapBox(source));
        page.mRightPad.mGiftList.AutoCaclContainRect();
        // The copy's rect reaches from y 30 down to 90, so the list's contained rect grows to 50
        // by 90 from the origin.
        Assert.Equal(new Rect(0, 0, 50, 90), page.mRightPad.mGiftList.GetContainRect());
        // Copies keep every part: the new map box its stars, the stage its button.
        UiNewMapBox mapCopy = new UiNewMapBox(page.mNewMapBox);
        mapCopy.ChangeMapData(new UiMapBoxData { mStarCount = 2 });
        // A star count of 2 shows the first two of three stars.
        Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(mapCopy.mRaceStar, s => s.IsVisible()));
        Assert.NotNull(new UiRootStage(page.mRootStage).mStageBtn);

        // Three rounds of a 0.2 s update, a mouse-up and a frame exercise input and drawing with
        // every control shown.
        for (int i = 0; i < 3; i++)
        {
            ui.Update(0.2f);
            Engine.QueueEvent(EventType.MouseUp, new Vector2(1, 1));
            Frames(1);
        }
        // A pause and resume round trip runs across all open pages before the error count is
        // checked.
        ui.OnProcessPause();
        ui.OnProcessResume();
        Assert.Equal(0, Debug.errorCount);
    }

    /// <summary>
    /// Fills in the parts a loaded map box would have: three stars in each star list.
    /// </summary>
    private static UiMapBox MapBoxWithStars()
    {
        return new UiMapBox { mBgBox = new UiBox(), mMapBox = new UiBox(), mLock = new UiBox(),
            mMapName = new UiLabel(), mBestTime = new UiLabel(),
            mStarList = new[] { new UiBox(), new UiBox(), new UiBox() },
            mGetStartList = new[] { new UiBox(), new UiBox(), new UiBox() } };
    }
}
