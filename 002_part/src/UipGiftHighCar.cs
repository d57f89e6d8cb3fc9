/// <summary>
/// The high car gift bag's offer page (car 12003 and 20 of each prop).
/// </summary>
[System.Serializable]
public class UipGiftHighCar : UipGiftBagPage
{
    protected override void Order()
    {
        // True: the order counts as confirmed on this page.
        PlayerInfoManager.Instance().OrderHighCarBag(true);
    }
}
