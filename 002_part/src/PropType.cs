/// <summary>
/// The four props the player buys and uses, by prop id (1..4, the ids PlayerInfoManager stores).
/// </summary>
public enum PropType
{
    /// <summary>
    /// Values must stay 1 to 4 to match the prop ids already stored.
    /// </summary>
    EPT_SkyFly = 1,
    EPT_Acc = 2,
    EPT_Magnet = 3,
    EPT_Shield = 4,
}
