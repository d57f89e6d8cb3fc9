public class IAPOrderCode
{
    public string mTargetCode;
    public bool mOrdered;
    public int mOrderType;
    public IAPOrderCode() { }
    public IAPOrderCode(IAPOrderCode other) { }
}
