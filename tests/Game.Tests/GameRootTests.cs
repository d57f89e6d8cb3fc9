using com.unity3d.player;
using UnityEngine;
using Xunit;

/// <summary>
/// The game root as the program starts it: Awake and OnEnable (Init starts every subsystem, the
/// main-menu entry loads home, then the first scene begins), the frame ticks, and the pause path when
/// time is stopped.
/// </summary>
public class GameRootTests : ServerTest
{
    [Fact]
    public void HostStartAndFrames_StartEverySubsystem_ShowHome_SendTheFirstLoginRequest()
    {
        // The server is set before the start so the first login request goes to it.
        UseServer();
        Program.Start();

        Assert.True(HotBloodRacing.IsLoadInstance());
        Assert.Equal(60, Application.targetFrameRate);
        Assert.NotNull(GameObject.Find("HotBloodRacingDummyListen"));
        Assert.True(Page<UipHome>().IsVisible());
        Assert.Equal(UnityPlayer.SimSubscriberId, PlayerRankerManager.Instance().GetIMSICode());

        // The server's answer to the first login's request turns on what it allows.
        Assert.True(FramesUntil(() => CheatManager.Instance().IsShowExchangeAndRankAndActivity()));
        Frames(30);

        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal(0, Debug.errorCount);
    }

    [Fact]
    public void SecondRoot_DestroysItselfAndKeepsTheFirst()
    {
        HotBloodRacing root = StartGame();
        GameObject copy = new GameObject("HotBloodRacing");
        copy.AddComponent<HotBloodRacing>();
        Frames(2);

        // A destroyed Unity object compares false, so this checks that the copy was destroyed.
        Assert.False(copy);
        Assert.Same(root, HotBloodRacing.Instance());
        Assert.Equal(0, Debug.errorCount);
    }

    [Fact]
    public void StoppedTime_TakesThePausePath_UiActionsGoOnWithRealTime()
    {
        StartGame();
        Frames(5);
        UiControl control = new UiControl();
        control.RunUiAction(UiMoveTo.Create(1f, new Vector2(100f, 0f)));
        float gameTime = Time.time;

        Time.timeScale = 0f;
        Frames(30);

        Assert.Equal(gameTime, Time.time);
        // 30 frames at 1/60 s are 0.5 s of real time: half of the 1 s move over 100, about 50,
        // while Time.time stands still.
        Assert.InRange(control.GetX(), 45f, 55f);
        Assert.Equal(0, Debug.errorCount);
    }

    [Fact]
    public void LevelLoad_EndsTheSceneAndBeginsTheNextOnTheKeptRoot()
    {
        StartGame();
        Frames(2);
        GameObject oldListener = GameObject.Find("HotBloodRacingDummyListen");

        Application.LoadLevel(1);
        Frames(2);

        // The load destroys the old listener; a new one is made for the next scene.
        Assert.False(oldListener);
        Assert.True(HotBloodRacing.IsLoadInstance());
        Assert.NotNull(GameObject.Find("HotBloodRacingDummyListen"));
        Assert.NotNull(GameObject.Find("/UiCommunicator"));
        Assert.Equal(0, Debug.errorCount);
    }
}
