namespace UnityEngine
{
    public class Application
    {
        public static string persistentDataPath { get; }
        public static int targetFrameRate { get; set; }
        public static bool runInBackground { get; set; }
        public static bool isPlaying { get; }
    }
}
