using System;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        public WWW() { }
        public WWW(string url) { }
        public WWW(string url, WWWForm form) { }
        public string error { get; }
        public bool isDone { get; }
        public string text { get; }
        public Texture2D textureNonReadable { get; }
        public void Dispose() { }
    }
}
