namespace UnityEngine
{
    // The host-side frame step of the engine stand-in (what the Unity player does between frames).
    public static class Engine
    {
        // One frame: advance Time, then Update, FixedUpdate, LateUpdate and OnGUI on every enabled
        // behaviour; OnGUI runs once per queued input event, then once for Repaint.
        public static void Frame(float deltaTime) { }

        // Queues one input event (MouseDown / MouseUp at a point, in GUI coordinates) for the next frame.
        public static void QueueEvent(EventType type, Vector2 mousePosition) { }

        // Destroys every object and resets Time, Screen and the input queue (a fresh player).
        public static void Reset() { }
    }
}
