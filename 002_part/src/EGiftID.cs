/// <summary>
/// Ids of the six gift kinds, numbered from 0 in declaration order.
/// </summary>
public enum EGiftID
{
    EGID_GiftLucky,
    EGID_GiftHighCar,
    EGID_NewYearGiftBag,
    EGID_BuyNewCar,
    EGID_ItemBag,
    EGID_GiftRole,
}
