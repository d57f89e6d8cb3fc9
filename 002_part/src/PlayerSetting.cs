/// <summary>
/// Player-facing switches: whether the operator logo shows (the device side turns it off).
/// ReadConfig restores the defaults at start.
/// </summary>
public class PlayerSetting
{
    private static bool mShowMMLogo = true;

    public static void SetShowMMLogo(bool show)
    {
        mShowMMLogo = show;
    }

    public static void ReadConfig()
    {
        mShowMMLogo = true;
    }
}
