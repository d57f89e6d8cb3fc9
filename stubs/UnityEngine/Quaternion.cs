namespace UnityEngine
{
    public struct Quaternion
    {
    }
}
