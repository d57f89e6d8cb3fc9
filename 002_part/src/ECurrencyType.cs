/// <summary>
/// The two currencies: gold coins and diamonds, with values 0 and 1.
/// </summary>
public enum ECurrencyType
{
    CT_GoldCoin,
    CT_Diamond,
}
