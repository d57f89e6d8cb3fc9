using System;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// GameTest with the steps the tests drive the game by: its pages and messages, clicks on the
/// screen, frames until something holds, and the game's server address.
/// </summary>
public abstract class PlayTest : GameTest
{
    protected static T Page<T>() where T : UiPage
    {
        // Null when the page found is not of type T.
        return Singleton<UiManager>.Instance().GetUiPage(typeof(T)) as T;
    }

    protected static string Msg(int id)
    {
        return GameMessageManager.Instance().GetString(id);
    }

    // A message that must be loaded.
    protected static string Text(int id)
    {
        string text = Msg(id);
        Assert.False(string.IsNullOrEmpty(text), "message " + id + " is not loaded");
        return text;
    }

    // A press and release at pos, then a frame.
    protected static void Click(Vector2 pos)
    {
        Engine.QueueEvent(EventType.MouseDown, pos);
        Engine.QueueEvent(EventType.MouseUp, pos);
        // Down and up are both queued before the one frame, so the click lands within it.
        Frames(1);
    }

    protected static void Click(UiControl ctrl)
    {
        Click(ctrl.GetGlobalRect().center);
    }

    // Replies come in from the server's thread: runs frames until the condition holds (bounded).
    protected static bool FramesUntil(Func<bool> done)
    {
        // Up to 300 frames with a 1 ms sleep each, giving the server's thread time to answer.
        for (int i = 0; i < 300 && !done(); i++)
        {
            Frames(1);
            Thread.Sleep(1);
        }
        return done();
    }

    // Points the game's server address at a port on this machine.
    protected static void UseServer(int port)
    {
        IPManager.Instance().SetServer("127.0.0.1", port);
    }
}
