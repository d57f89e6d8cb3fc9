// 宝箱奖励类型（宝箱配置 rewardType 的值）
public enum ERewardType
{
    /// <summary>
    /// The values are explicit, so reordering members keeps the configured numbers unchanged.
    /// </summary>
    RT_Money = 0,
    RT_Gem = 1,
    RT_Car = 2,
    RT_Character = 3,
    RT_AtkItem = 4,
    RT_ShieldItem = 5,
    RT_ShadowItem = 6,
    RT_N2OItem = 7,
    RT_MysteriGift = 8,
}
