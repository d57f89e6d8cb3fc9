namespace UnityEngine
{
    public class Resources
    {
        public static Object Load(string path) { return default; }
        public static void UnloadUnusedAssets() { }
    }
}
