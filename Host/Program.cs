using System;
using UnityEngine;

// The start: does the engine's part and no more. Creates the game root and the UiCommunicator
// object, then runs frames at 60 per second for the count given on the command line.
public static class Program
{
    public static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 300;
        new GameObject("HotBloodRacing").AddComponent<HotBloodRacing>();
        new GameObject("UiCommunicator").AddComponent<UiCommunicator>();
        for (int i = 0; i < frames; i++)
            Engine.Frame(1f / 60f);
        return 0;
    }
}
