public enum PropType
{
    EPT_SkyFly,
    EPT_Acc,
    EPT_Magnet,
    EPT_Shield,
}
