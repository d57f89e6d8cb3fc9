/*
 * Drives SystemCaller's dialogs, toast and loading block, UiCommunicator's device callbacks and
 * pause handling. The constructor builds the scene as StartGame would, but with LeaveRecorder as
 * the UiCommunicator component, so a quit only counts instead of ending the test process. Device
 * input arrives through UnityPlayer.UnitySendMessage, TypeText and PressCancel. Results are read
 * from page labels, Time.timeScale, Time.deltaTime and recorded fields. Dispose clears UnityPlayer
 * and the static UiCommunicator.mWantExit, which a quit sets and which would otherwise carry into
 * later tests.
 */
using com.unity3d.player;
using UnityEngine;
using Xunit;

/// <summary>
/// System dialogs, toasts, the loading block, the device's dialogs and the back key / process pause,
/// through SystemCaller and UiCommunicator. The device stand-in answers with what a test gives it.
/// </summary>
public class SystemDialogTests : PlayTest
{
    /// <summary>
    /// Holds the object a callback received, so the test can check it after the click returns.
    /// </summary>
    private object mAnswered;

    // The program's UiCommunicator, except that its last quit (which ends the process) is counted.
    private class LeaveRecorder : UiCommunicator
    {
        public int mQuits;
        /// <summary>
        /// The base LastQuit is not called, so the process stays up and only the count changes.
        /// </summary>
        public override void LastQuit() { mQuits++; }
    }

    private readonly LeaveRecorder mCommunicator;

    public SystemDialogTests()
    {
        UnityPlayer.Reset();
        // As StartGame, with the recorder as the UiCommunicator object.
        new GameObject("HotBloodRacing").AddComponent<HotBloodRacing>();
        // The object must be named UiCommunicator: DeviceKey and UnityPlayer address their
        // messages to that name.
        mCommunicator = new GameObject("UiCommunicator").AddComponent<LeaveRecorder>();
        // One frame lets the new components start before any test uses them.
        Frames(1);
    }

    public override void Dispose()
    {
        UnityPlayer.Reset();
        // mWantExit is static and survives the test object. The quit test leaves it true.
        UiCommunicator.mWantExit = false;
        base.Dispose();
    }

    // The device presses a key: UnitySendMessage to the UiCommunicator object.
    private static void DeviceKey(string key)
    {
        UnityPlayer.UnitySendMessage("UiCommunicator", "OnSystemKeyPress", key);
    }

    [Fact]
    public void WarningDialog_ShowsTexts_OkRunsCallbackWithObject_AndCloses()
    {
        CallSysDialog sd = new CallSysDialog();
        sd.mTitle = "T";
        sd.mText = "body";
        sd.mOKText = "fine";
        sd.mObject = 7;
        // The callback gets mObject (7) back and returns true.
        sd.mOKCallBack = obj => { mAnswered = obj; return true; };
        SystemCaller.Instance().CreateWarningDialog(sd);

        UipSystemDialog dlg = Page<UipSystemDialog>();
        Assert.True(dlg.IsVisible());
        Assert.Equal("T", dlg.mTitle.GetText());
        Assert.Equal("body", dlg.mText.GetText());
        Assert.Equal("fine", dlg.mOKBtn.mContext.GetText());
        Assert.False(dlg.mCancelBtn.IsVisible());     // a warning has OK only

        dlg.OnButtonClick(dlg.mOKBtn, 0);
        // The boxed 7 passed through mObject arrives unchanged.
        Assert.Equal(7, mAnswered);
        Assert.False(dlg.IsVisible());
    }

    [Fact]
    public void OkCallback_MayOpenTheNextDialog()
    {
        // WalletManager's exchange dialog opens the age warning from its OK.
        CallSysDialog next = new CallSysDialog();
        next.mTitle = "next";
        CallSysDialog sd = new CallSysDialog();
        // The callback reuses the same UipSystemDialog page for the next dialog and returns false.
        // The checks below see the page still visible with the new title.
        sd.mOKCallBack = obj => { SystemCaller.Instance().CreateWarningDialog(next); return false; };
        SystemCaller.Instance().CreateSysDialog(sd);

        UipSystemDialog dlg = Page<UipSystemDialog>();
        dlg.OnButtonClick(dlg.mOKBtn, 0);
        Assert.True(dlg.IsVisible());
        Assert.Equal("next", dlg.mTitle.GetText());
    }

    [Theory]
    [InlineData(" AB 12\nC", "AB12C", false)]
    [InlineData("  \n", "", true)]
    public void CdkeyEditDialog_TypedOnDevice_ReachesTheField(string typed, string key, bool tipShown)
    {
        UipActiveExchange page = Page<UipActiveExchange>();
        page.OnButtonClick(page.mCdkey, 0);
        Assert.Equal("ShowEditDialog", UnityPlayer.mOpenDialog);
        // The device dialog is opened with a 30-character limit.
        Assert.Equal(30, UnityPlayer.mDialogTextLength);

        UnityPlayer.TypeText(typed);
        // Typing closes the device dialog.
        Assert.Null(UnityPlayer.mOpenDialog);
        Assert.Equal(key, page.mCdkey.mContext.GetText());
        Assert.Equal(tipShown ? Msg(1217) : string.Empty, page.mTips.GetText());
    }

    [Fact]
    public void DeviceDialogCancel_ReachesItsCallbackWithItsObject_Once()
    {
        int calls = 0;
        CallSysDialog sd = new CallSysDialog();
        sd.mObject = "x";
        sd.mCancelCallBack = obj => { mAnswered = obj; calls++; return true; };
        SystemCaller.Instance().CreateNumEditDialog(sd, 6);
        Assert.Equal("ShowNumEditDialog", UnityPlayer.mOpenDialog);

        UnityPlayer.PressCancel();
        // PressCancel routes through UiCommunicator to the callback, which gets mObject "x".
        Assert.Equal("x", mAnswered);
        // The callback's true cleared the dialog: a late second cancel reaches nothing.
        mCommunicator.AndroidCancelBack();
        Assert.Equal(1, calls);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Toast_ShowsAndGoesAfterItsTime_EvenWhilePaused(bool paused)
    {
        // Pausing sets the time scale to 0. The toast must still end on time, so it cannot rely on
        // scaled time.
        if (paused) Singleton<PauseManager>.Instance().Pause();
        SystemCaller.Instance().CreateToast("hello");          // 3000 ms
        UitSysTips tips = Page<UitSysTips>();
        Assert.True(tips.IsVisible());
        Assert.Equal("hello", tips.mText.GetText());

        // At 60 frames a second, 170 frames is about 2.83 s, inside the 3000 ms. The 20 further
        // frames pass 3.17 s.
        Frames(170);
        Assert.True(tips.IsVisible());
        Frames(20);
        Assert.False(tips.IsVisible());
    }

    [Fact]
    public void LoadingBlock_HidesItselfAfter35Seconds()
    {
        SystemCaller.Instance().CreateLoadingDialog();
        UipSystemBlock block = Page<UipSystemBlock>();
        Assert.True(block.IsVisible());

        // SystemCaller.Update counts the frame time it is given: 35 s is 2100 frames at 60 a second.
        for (int i = 0; i < 2090; i++) SystemCaller.Instance().Update(1f / 60f);
        Assert.True(block.IsVisible());
        for (int i = 0; i < 20; i++) SystemCaller.Instance().Update(1f / 60f);
        Assert.False(block.IsVisible());
    }

    [Fact]
    public void LoadingBlock_ACancelEndsTheTimeout()
    {
        SystemCaller.Instance().CreateLoadingDialog();
        // 50 steps before the cancel plus 1450 after it make 25 s. The second block then runs
        // another 350 steps, about 5.8 s, and is still up.
        for (int i = 0; i < 50; i++) SystemCaller.Instance().Update(1f / 60f);
        SystemCaller.Instance().CancelLoadingDialog();
        for (int i = 0; i < 1450; i++) SystemCaller.Instance().Update(1f / 60f);

        SystemCaller.Instance().CreateLoadingDialog();
        for (int i = 0; i < 350; i++) SystemCaller.Instance().Update(1f / 60f);
        Assert.True(Page<UipSystemBlock>().IsVisible());
    }

    [Fact]
    public void BackKey_InMenu_PausesAndOffersQuit_CancelResumes()
    {
        DeviceKey("BACK");
        UipSystemDialog dlg = Page<UipSystemDialog>();
        // The back key pauses the game by setting the time scale to 0 before offering the quit
        // dialog.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(dlg.IsVisible());
        // Message 1000 is the menu's quit title. In a match, message 1001 is shown instead.
        Assert.Equal(Msg(1000), dlg.mTitle.GetText());
        Assert.True(dlg.mCancelBtn.IsVisible());

        dlg.OnButtonClick(dlg.mCancelBtn, 0);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(dlg.IsVisible());
        Assert.False(UiCommunicator.mWantExit);
    }

    [Fact]
    public void BackKey_InMenu_QuitOk_LeavesTheGame_AndTakesNoMoreBackKeys()
    {
        DeviceKey("BACK");
        UipSystemDialog dlg = Page<UipSystemDialog>();
        dlg.OnButtonClick(dlg.mOKBtn, 0);
        // OK sets the static flag and calls LastQuit once, which LeaveRecorder counts.
        Assert.True(UiCommunicator.mWantExit);
        Assert.Equal(1, mCommunicator.mQuits);

        // After the quit, with mWantExit still true, a further BACK neither pauses the game nor
        // shows the dialog.
        Singleton<PauseManager>.Instance().Resume();
        DeviceKey("BACK");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(dlg.IsVisible());
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void BackKey_InMatch_OkAbortsTheMatch_CancelKeepsRacing_BothResume(bool ok)
    {
        // The mode is chosen on the main-menu data before BeginNewMatch, which then runs the match
        // under GCStandaloneMain.
        Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetMode(EGameCtrlMode.Rank);
        Assert.True(Singleton<GameCtrlManager>.Instance().BeginNewMatch(new LevelData(), new GameCtrlData()));
        Assert.Equal(EGameCtrlMode.Rank, Singleton<GameCtrlManager>.Instance().GetCurMode());
        Assert.IsType<GCStandaloneMain>(Singleton<GameCtrlManager>.Instance().GetCurGameCtrl());

        DeviceKey("BACK");
        UipSystemDialog dlg = Page<UipSystemDialog>();
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(Msg(1001), dlg.mTitle.GetText());

        dlg.OnButtonClick(ok ? dlg.mOKBtn : dlg.mCancelBtn, 0);
        Assert.Equal(1f, Time.timeScale);
        // OK ends the match, leaving no game controller and the NotPlaying mode. Cancel keeps the
        // Rank match.
        Assert.Equal(ok ? EGameCtrlMode.NotPlaying : EGameCtrlMode.Rank, Singleton<GameCtrlManager>.Instance().GetCurMode());
        Assert.Equal(ok, Singleton<GameCtrlManager>.Instance().GetCurGameCtrl() == null);
        // Aborting returns to level 0.
        if (ok) Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void BackKey_InTutorial_IsIgnored()
    {
        Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetMode(EGameCtrlMode.Tutorial);
        Singleton<GameCtrlManager>.Instance().BeginNewMatch(new LevelData(), new GameCtrlData());

        DeviceKey("BACK");
        // A process pause is ignored in the tutorial too, so time keeps running.
        UiCommunicator.Instance().OnProcessPause();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Page<UipSystemDialog>().IsVisible());
    }

    [Fact]
    public void ProcessPause_StopsTime_ProcessResume_RestartsIt()
    {
        UiCommunicator.Instance().OnProcessPause();
        Assert.Equal(0f, Time.timeScale);
        // Two frames while paused both give a zero deltaTime.
        Frames(2);
        Assert.Equal(0f, Time.deltaTime);

        UiCommunicator.Instance().OnProcessResume();
        // One frame after the resume is needed before deltaTime shows time running again.
        Frames(1);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Time.deltaTime > 0f);
    }
}
