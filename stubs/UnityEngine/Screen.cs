namespace UnityEngine
{
    public class Screen
    {
        public static int width { get; }
        public static int height { get; }
        public static int sleepTimeout { get; set; }
    }
}
