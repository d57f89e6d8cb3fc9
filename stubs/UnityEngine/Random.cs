namespace UnityEngine
{
    public class Random
    {
        public static int seed { get; set; }
        public static float value { get; }
    }
}
