public enum ETaskDataType
{
    DT_Special_FTT,
    DT_Currency_Buy,
    DT_Currency_Use,
    DT_Item_Buy,
}
