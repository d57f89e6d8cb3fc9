/// <summary>
/// The item classes of chest rewards, by the prop id they add to (EPropertyType: Acc, Attack,
/// Shadow, Shield).
/// </summary>
public enum EI_ITEM_CLASS
{
    /// <summary>
    /// Same numbers as the matching EPropertyType props.
    /// </summary>
    IC_N2O = 1,
    IC_DAMAGE = 2,
    IC_INVISIBLE = 3,
    IC_SHIELD = 4,
}
