public class CGameConvert
{
    public static uint StringToUInt(string s, uint defaultVal) { return default; }
    public static int StringToInt(string s, int defaultVal) { return default; }
}
