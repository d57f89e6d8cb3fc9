/// <summary>
/// Listener of PurchaseManager: told of each bill that grants (with its action) or fails.
/// </summary>
public interface IPurchase
{
    /// <summary>
    /// type is the action of the bill that granted.
    /// </summary>
    void onPurchaseSuccessed(int type);
    void onPurchaseFailed();
}
