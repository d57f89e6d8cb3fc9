namespace UnityEngine
{
    public class Event
    {
        public static Event current { get; }
        public EventType type { get; set; }
    }
}
