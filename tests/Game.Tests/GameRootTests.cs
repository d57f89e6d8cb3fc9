using UnityEngine;
using Xunit;

/// <summary>
/// The game root as the program starts it: Awake and OnEnable (Init starts every subsystem, then the
/// first scene begins), the frame ticks, and the pause path when time is stopped.
/// </summary>
public class GameRootTests : GameTest
{
    [Fact]
    public void StartAndFrames_StartEverySubsystemWithoutError()
    {
        HotBloodRacing root = StartGame();

        Assert.True(HotBloodRacing.IsLoadInstance());
        Assert.Same(root, HotBloodRacing.Instance());
        Assert.Equal(60, Application.targetFrameRate);
        Assert.NotNull(GameObject.Find("HotBloodRacingDummyListen"));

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

        Assert.False(oldListener);
        Assert.True(HotBloodRacing.IsLoadInstance());
        Assert.NotNull(GameObject.Find("HotBloodRacingDummyListen"));
        Assert.NotNull(GameObject.Find("/UiCommunicator"));
        Assert.Equal(0, Debug.errorCount);
    }
}
