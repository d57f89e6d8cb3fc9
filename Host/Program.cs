using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

// The start: does the engine's part and no more. Makes the first scene's objects, then runs frames at
// 60 per second for the count given on the command line (default 300). The game's log goes to standard
// output.
public static class Program
{
    public static int Main(string[] args)
    {
        // A non-number argument makes int.Parse throw; 0 or less runs no frames.
        int frames = args.Length > 0 ? int.Parse(args[0]) : 300;
        const float frameTime = 1f / 60f;

        Start();

        Stopwatch clock = Stopwatch.StartNew();
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(frameTime);
            // Timed from the start, not per frame: frame i should end at (i+1) × 16.7 ms, so a
            // slow frame is made up by shorter waits later.
            int wait = (int)((i + 1) * frameTime * 1000 - clock.ElapsedMilliseconds);
            if (wait > 0)
                Thread.Sleep(wait);
        }
        // Flushed so buffered log lines are out before exit.
        Console.Out.Flush();
        return 0;
    }

    // The first scene's objects as it holds them: the UiCommunicator object, the main-menu entry, and
    // the game root with the device's SIM id set before it wakes, as a scene's values are.
    public static void Start()
    {
        new GameObject("UiCommunicator").AddComponent<UiCommunicator>();
        new GameObject("MainMenuLoader").AddComponent<LoaderBase>();
        GameObject root = new GameObject("HotBloodRacing");
        // Inactive, so the component's Awake waits until SetActive(true), after mIMSI is set.
        root.SetActive(false);
        root.AddComponent<HotBloodRacing>().mIMSI = com.unity3d.player.UnityPlayer.SimSubscriberId;
        root.SetActive(true);
    }
}
