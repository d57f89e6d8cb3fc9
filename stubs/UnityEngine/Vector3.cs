namespace UnityEngine
{
    public struct Vector3
    {
        public Vector3(float x, float y, float z) { }
        public static Vector3 one { get; }
    }
}
