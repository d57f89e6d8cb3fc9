namespace UnityEngine
{
    public enum EventType
    {
        Repaint,
        repaint,
    }
}
