namespace UnityEngine
{
    public class Texture2D : Texture
    {
    }
}
