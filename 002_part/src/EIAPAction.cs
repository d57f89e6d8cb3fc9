public enum EIAPAction
{
    PurchaseGem_Meal_B,
}
