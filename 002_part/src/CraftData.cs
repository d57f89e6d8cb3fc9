/// <summary>
/// One car of the car table.
/// </summary>
public class CraftData
{
    /// <summary>
    /// 0 when the table's CarID attribute is missing or unreadable.
    /// </summary>
    public int mCarID;
    // The car's price; FragmentManager also takes it as the fragments a car costs.
    public int mCarPrice;
}
