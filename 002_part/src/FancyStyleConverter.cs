public class FancyStyleConverter
{
    public static string[] ConvertToFancyText(string text, EConvertType type) { return default; }
}
