namespace UnityEngine
{
    public class WWWForm
    {
        public void AddField(string fieldName, string value) { }
    }
}
