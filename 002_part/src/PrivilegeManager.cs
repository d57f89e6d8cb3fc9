public class PrivilegeManager
{
    private static PrivilegeManager mInstance = null;
    public static PrivilegeManager Instance()
    {
        if (mInstance == null) mInstance = new PrivilegeManager();
        return mInstance;
    }
    public void Initialize() { }
    public void NotifyPurchaseDoubleReward(bool purchased) { }
    public int CalculatePropPayment(int propType, int price, int count) { return default; }
}
