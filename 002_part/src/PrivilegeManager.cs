using UnityEngine;

/// <summary>
/// The privileges of a player who has bought gems (the first purchase is made): props bought with
/// gold cost WalletManager.PURCHASE_DISCOUNT of their price.
/// </summary>
public class PrivilegeManager
{
    private static PrivilegeManager mInstance = null;

    public static PrivilegeManager Instance()
    {
        if (mInstance == null) mInstance = new PrivilegeManager();
        return mInstance;
    }

    /// <summary>
    /// Nothing to load: the privileges follow the wallet's first purchase.
    /// </summary>
    public void Initialize()
    {
    }

    /// <summary>
    /// Double rewards do not change what props cost: nothing to do.
    /// </summary>
    public void NotifyPurchaseDoubleReward(bool purchased)
    {
    }

    /// <summary>
    /// The gold that count props of that price cost, as a wallet addition (negative), discounted
    /// once the first purchase is made, as the prop dialog shows it.
    /// </summary>
    public int CalculatePropPayment(int propType, int price, int count)
    {
        // propType plays no part. The product is plain int arithmetic.
        int payment = price * count;
        // CanFristPurchase true means no purchase has been made yet, so the full price applies.
        if (!WalletManager.Instance().CanFristPurchase())
            payment = Mathf.RoundToInt(payment * WalletManager.PURCHASE_DISCOUNT);
        return -payment;
    }
}
