using System.Collections;

namespace UnityScript.Lang
{
    public class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object obj) { return default; }
        public static void Update(IEnumerator e, object newValue) { }
    }
}
