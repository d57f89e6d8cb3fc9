/// <summary>
/// Kinds of player progress counted toward achievements, such as wins, coins and unlocks.
/// </summary>
public enum EAchvDataType
{
    DT_None,
    DT_Victor,
    DT_CoinPick,
    DT_CoinPay,
    DT_UnlockCarCnt,
    DT_ChestPick,
    DT_N2OPick,
    DT_UseShadowCnt,
    DT_UseMissileCnt,
    DT_UnlockRoleCnt,
    DT_DiamondPay,
}
