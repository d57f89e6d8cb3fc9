/// <summary>
/// The new car gift bag's offer page (car 12002 and 10 of each prop).
/// </summary>
[System.Serializable]
public class UipBuyNewCar : UipGiftBagPage
{
    protected override void Order()
    {
        // This page's order is the car bag, placed through PlayerInfoManager.
        PlayerInfoManager.Instance().OrderCarBag(true);
    }
}
