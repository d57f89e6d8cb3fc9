namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass() { }
        public AndroidJavaClass(string className) { }
    }
}
