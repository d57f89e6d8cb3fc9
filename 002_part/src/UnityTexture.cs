public class UnityTexture
{
    // Shaders belong to the engine's renderer; the engine stand-in draws nothing, so none are set up.
    public static void InitShader()
    {
    }
}
