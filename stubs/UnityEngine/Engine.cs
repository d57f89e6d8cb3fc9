namespace UnityEngine
{
    // The host-side frame step of the engine stand-in.
    public static class Engine
    {
        public static void Frame(float deltaTime) { }
    }
}
