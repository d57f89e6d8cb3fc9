// Task data kinds; the sub type tells them apart further (currency 1 gold / 2 gems, prop id, task id).
public enum ETaskDataType
{
    DT_Special_FTT,
    DT_Currency_Buy,
    DT_Currency_Use,
    DT_Item_Buy,
}
