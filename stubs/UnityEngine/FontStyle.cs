namespace UnityEngine
{
    public enum FontStyle
    {
    }
}
