public class ExChangeCfg
{
    public int mItemType;
    public int mInnerId;
    public string mitemName;
}
