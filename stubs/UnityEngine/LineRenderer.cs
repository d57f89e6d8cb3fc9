namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
    }
}
