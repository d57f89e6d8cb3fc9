using System;
using System.Threading;

/// <summary>
/// Watches worker threads; only its event arguments are used (HotBloodRacing.OnThreadMonitorEvent).
/// </summary>
public class ThreadMonitor
{
    /// <summary>
    /// This carries one report, and every field stays null until the raiser sets it.
    /// </summary>
    public class ThreadMonitorEvent : EventArgs
    {
        public string Name;
        public string Status;
        public Thread Thread;
        public string StackTrace;
    }
}
