/// <summary>
/// Player-facing switches that the start (ReadConfig) and the device side (the operator logo) set;
/// nothing in the game reads them.
/// </summary>
public class PlayerSetting
{
    /// <summary>
    /// Takes the setting and keeps nothing.
    /// </summary>
    public static void SetShowMMLogo(bool show)
    {
    }

    public static void ReadConfig()
    {
    }
}
