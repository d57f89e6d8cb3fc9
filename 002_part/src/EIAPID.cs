public enum EIAPID
{
    EIAPID_cb_buyDiamond,
}
