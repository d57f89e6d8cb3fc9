using System;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public GameObject() { }
        public GameObject(string name) { }
        public Transform transform { get; }
        public bool active { get; set; }
        public T GetComponent<T>() { return default; }
        public T AddComponent<T>() where T : Component { return default; }
        public Component GetComponentInChildren(Type type) { return default; }
        public void SetActiveRecursively(bool state) { }
        public static GameObject Find(string name) { return default; }
    }
}
