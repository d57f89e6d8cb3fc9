/// <summary>
/// The page shown (modal) while a bill is on its way; PurchaseManager hides it when the orders are
/// done. It has no controls of its own.
/// </summary>
[System.Serializable]
public class UipPurchase : UiPage
{
}
