namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; }
        public virtual int height { get; }
    }
}
