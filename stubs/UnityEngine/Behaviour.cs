namespace UnityEngine
{
    public class Behaviour : Component
    {
        public bool enabled { get; set; }
    }
}
