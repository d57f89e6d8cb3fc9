namespace UnityEngine
{
    public enum ScaleMode
    {
        StretchToFill,
        ScaleToFit,
    }
}
