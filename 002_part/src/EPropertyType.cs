public enum EPropertyType
{
    PropAcc,
    PropAttack,
    PropShadow,
    PropShield,
    Chest,
}
