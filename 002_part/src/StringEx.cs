public class StringEx
{
    public static string ComposeString(string format, params object[] args) { return default; }
}
