/// <summary>
/// Parses trimmed text to uint or int, giving the default on null, blank, non-numeric or
/// out-of-range input.
/// </summary>
public class CGameConvert
{
    public static uint StringToUInt(string s, uint defaultVal)
    {
        uint value;
        return uint.TryParse(s == null ? null : s.Trim(), out value) ? value : defaultVal;
    }

    public static int StringToInt(string s, int defaultVal)
    {
        int value;
        return int.TryParse(s == null ? null : s.Trim(), out value) ? value : defaultVal;
    }
}
