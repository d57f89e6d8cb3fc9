using System.Threading;

public class ThreadMonitor
{
    public class ThreadMonitorEvent
    {
        public string Name;
        public string Status;
        public Thread Thread;
        public string StackTrace;
    }
}
