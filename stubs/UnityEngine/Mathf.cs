namespace UnityEngine
{
    public struct Mathf
    {
        public static int Min(int a, int b) { return default; }
        public static float Min(float a, float b) { return default; }
        public static float Max(float a, float b) { return default; }
        public static float Clamp01(float value) { return default; }
        public static int CeilToInt(float f) { return default; }
        public static int RoundToInt(float f) { return default; }
        public static float PingPong(float t, float length) { return default; }
    }
}
