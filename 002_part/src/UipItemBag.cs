/// <summary>
/// The item gift bag's offer page (25 of each prop).
/// </summary>
[System.Serializable]
public class UipItemBag : UipGiftBagPage
{
    protected override void Order()
    {
        // True: the order counts as confirmed on this page.
        PlayerInfoManager.Instance().OrderItemBag(true);
    }
}
