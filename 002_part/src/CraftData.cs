public class CraftData
{
    public int mCarPrice;
}
