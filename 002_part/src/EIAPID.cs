/// <summary>
/// IAP units looked up by action (PurchaseManager.GetIAPUnit(int)).
/// </summary>
public enum EIAPID
{
    /// <summary>
    /// Used as the action number in PurchaseManager.GetIAPUnit.
    /// </summary>
    EIAPID_cb_buyDiamond = 10001,
}
