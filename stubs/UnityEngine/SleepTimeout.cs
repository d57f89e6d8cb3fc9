namespace UnityEngine
{
    public class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
