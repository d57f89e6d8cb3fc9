namespace UnityEngine
{
    public class Time
    {
        public static float deltaTime { get; }
        public static float fixedDeltaTime { get; set; }
        public static float realtimeSinceStartup { get; }
        public static float time { get; }
        public static float timeScale { get; set; }
        public static float unscaledDeltaTime { get; }
    }
}
