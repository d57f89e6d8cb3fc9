public enum ETaskID
{
    ETASKID_UseOrBuyTenItems,
}
