/// <summary>
/// Gem prices.
/// </summary>
public enum GemNumber
{
    // A pack of PlayerInfoManager.BUY_PROP_COUNT props bought with gems during a race.
    GEMNUMBER_BUYPROP = 20,
}
