using UnityEngine;

public class ObjectLoader
{
    public static Texture2D LoadTexture2D(string path) { return default; }
    public static void Initialize() { }
    public static void PreLoadStatic() { }
}
