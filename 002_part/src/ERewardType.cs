public enum ERewardType
{
    RT_Money,
    RT_Gem,
    RT_Car,
    RT_Character,
    RT_AtkItem,
    RT_ShieldItem,
    RT_ShadowItem,
    RT_N2OItem,
    RT_MysteriGift,
}
