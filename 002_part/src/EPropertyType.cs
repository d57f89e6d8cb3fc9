/// <summary>
/// The ids of the player's counted properties: the four props (the same ids as PropType) and the
/// chest count. Listeners of PlayerInfoManager receive these ids.
/// </summary>
public enum EPropertyType
{
    PropAcc = 1,
    PropAttack = 2,
    PropShadow = 3,
    PropShield = 4,
    /// <summary>
    /// Not a prop; the prop ids are 1 to 4 only.
    /// </summary>
    Chest = 5,
}
