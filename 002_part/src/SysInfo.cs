public class SysInfo
{
    public static string GetDeviceId() { return default; }
}
