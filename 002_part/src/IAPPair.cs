public class IAPPair
{
    public IAPPair() { }
    public string mOrderId;
    public IAPPair(string str) { }
    public bool IsVaild() { return default; }
}
