public class UnityTexture
{
    public static void InitShader() { }
}
