/// <summary>
/// One gem meal of config/GemCfg/GemCfg: the IAP action that buys it (config/Purchase/IAP_CODE),
/// the gems it gives and whether the gem shop lists it.
/// </summary>
public class GemCfg
{
    public uint mIAPCode;
    public int mGemCount;
    /// <summary>
    /// False keeps the meal out of the shop and out of shortfall orders.
    /// </summary>
    public bool mValid;
}
