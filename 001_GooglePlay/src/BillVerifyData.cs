/*
 * Holds one purchase's product id and purchase token, both read-only after construction, plus a
 * parameter table that callers fill through pParam; the parameterless constructor sets both
 * strings to empty.
 */
using CGUnity;

/// <summary>
/// 计费凭证数据.
/// </summary>
public class BillVerifyData
{
    string mBillProductId;
    string mBillPurcahseToken;

    PDTable mParam;

    public BillVerifyData()
    {
        mBillProductId = string.Empty;
        mBillPurcahseToken = string.Empty;
        mParam = new PDTable();
    }

    /// <summary>
    /// Stores the arguments as given; a null argument is not replaced with an empty string.
    /// </summary>
    public BillVerifyData(string billProductId, string purchaseToken)
    {
        mBillProductId = billProductId;
        mBillPurcahseToken = purchaseToken;

        mParam = new PDTable();
    }

    public string pBillProductId
    {
        get { return mBillProductId; }
    }

    public string pBillPurcahseToken
    {
        get { return mBillPurcahseToken; }
    }

    public PDTable pParam
    {
        get { return mParam; }
    }
 }
