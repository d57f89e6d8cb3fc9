/// <summary>
/// The two kinds of activity: first purchase and unlock gift.
/// </summary>
public enum EActivityType
{
    FirstPay,
    UnlockGift,
}
