namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; }
        public Transform transform { get; }
        public Renderer renderer { get; }
        public T GetComponent<T>() { return default; }
    }
}
