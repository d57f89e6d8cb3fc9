public enum EI_ITEM_CLASS
{
    IC_DAMAGE,
    IC_SHIELD,
    IC_INVISIBLE,
    IC_N2O,
}
