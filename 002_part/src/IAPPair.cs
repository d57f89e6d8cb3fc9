/// <summary>
/// A bill result "code@result": the IAP code, then the result, all zeros for a failed bill.
/// </summary>
public class IAPPair
{
    private const char SPLIT = '@';

    public string mOrderId;
    private string mResult;

    public IAPPair(string str)
    {
        // Last '@', so "a@b@1" gives code "a@b" and result "1".
        int index = str.LastIndexOf(SPLIT);
        if (index < 0)
        {
            mOrderId = str;
            // No '@': the result is empty, so the bill counts as unpaid.
            mResult = string.Empty;
        }
        else
        {
            mOrderId = str.Substring(0, index);
            mResult = str.Substring(index + 1);
        }
    }

    /// <summary>
    /// A paid bill: a result with a digit other than 0.
    /// </summary>
    public bool IsVaild()
    {
        // "000" and "" are unpaid; "010" is paid.
        return mResult.Trim('0').Length > 0;
    }
}
