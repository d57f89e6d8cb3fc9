public class PlayerSetting
{
    public static void SetShowMMLogo(bool show) { }
    public static void ReadConfig() { }
}
