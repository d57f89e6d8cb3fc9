/// <summary>
/// IAP actions (the action values of config/Purchase/IAP_CODE).
/// </summary>
public enum EIAPAction
{
    /// <summary>
    /// Must equal the action value in config/Purchase/IAP_CODE.
    /// </summary>
    PurchaseGem_Meal_B = 10002,
}
