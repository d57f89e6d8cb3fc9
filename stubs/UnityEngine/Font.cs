namespace UnityEngine
{
    public class Font : Object
    {
    }
}
