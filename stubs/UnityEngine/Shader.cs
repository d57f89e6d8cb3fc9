namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name) { return default; }
    }
}
