/// <summary>
/// One order of an IAP code, waiting for its bill.
/// </summary>
public class IAPOrderCode
{
    public string mTargetCode;
    public bool mOrdered;
    public int mOrderType;

    public IAPOrderCode()
    {
        mTargetCode = string.Empty;
        mOrdered = false;
        mOrderType = 0;
    }

    /// <summary>
    /// Copies each field, so changing this copy leaves other as it was.
    /// </summary>
    public IAPOrderCode(IAPOrderCode other)
    {
        mTargetCode = other.mTargetCode;
        mOrdered = other.mOrdered;
        mOrderType = other.mOrderType;
    }
}
