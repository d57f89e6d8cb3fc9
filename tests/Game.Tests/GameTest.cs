using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test class: a fresh engine, fresh game singletons and an empty save folder, as a
/// new start of the program would have.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataDir;

    protected GameTest()
    {
        // Each test gets its own folder, passed on through the environment variable below, so
        // saved values never carry from one test to another.
        DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataDir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        ResetGame();
    }

    /// <summary>Drops every singleton of the game, as a new run of the program starts without them.</summary>
    protected static void ResetGame()
    {
        Engine.Reset();
        foreach (Type type in typeof(HotBloodRacing).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters) continue;
            // Walk up the bases so a class deriving from Singleton<T> reaches its closed
            // Singleton<T> and its DeleteInstance.
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Singleton<>))
                    t.GetMethod("DeleteInstance").Invoke(null, null);
            }
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // Only writable static fields typed as their own class, the self-held singletons.
                if (f.IsLiteral || f.IsInitOnly || f.FieldType != type) continue;
                // A field named instance gets a fresh object, non-public constructor allowed; any
                // other is set to null.
                f.SetValue(null, f.Name == "instance" ? Activator.CreateInstance(type, true) : null);
            }
        }
    }

    /// <summary>Runs frames of the engine stand-in at 60 per second.</summary>
    protected static void Frames(int count, float deltaTime = 1f / 60f)
    {
        for (int i = 0; i < count; i++) Engine.Frame(deltaTime);
    }

    /// <summary>Starts the game root and the UiCommunicator object, without the scene's main-menu entry that the Host adds.</summary>
    protected static HotBloodRacing StartGame()
    {
        HotBloodRacing root = new GameObject("HotBloodRacing").AddComponent<HotBloodRacing>();
        new GameObject("UiCommunicator").AddComponent<UiCommunicator>();
        return root;
    }

    public virtual void Dispose()
    {
        ResetGame();
        // An IOException leaves the folder behind rather than failing the test.
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }
}
