using System;

public class TimeHelper
{
    // True when today is past the given day (the deadline has passed).
    public static bool CompareNowToTime(int year, int month, int day)
    {
        // The comparison is strict, so on the given day itself this is still false.
        return DateTime.Now.Date > new DateTime(year, month, day);
    }

    // A race time in seconds as "mm:ss.ff".
    public static string GetMatchTimeString(float time)
    {
        // For example, 75.456 s is 7546 hundredths and shows "01:15.46"; a negative time shows
        // "00:00.00".
        int hundredths = (int)Math.Round(Math.Max(time, 0f) * 100f);
        return string.Format("{0:00}:{1:00}.{2:00}", hundredths / 6000, hundredths / 100 % 60, hundredths % 100);
    }
}
