public class TimeHelper
{
    public static bool CompareNowToTime(int year, int month, int day) { return default; }
    public static string GetMatchTimeString(float time) { return default; }
}
