public class ActiveExChangeManager
{
    private static ActiveExChangeManager mInstance = null;
    public static ActiveExChangeManager Instance()
    {
        if (mInstance == null) mInstance = new ActiveExChangeManager();
        return mInstance;
    }
    public void DoExchange(string cdkey) { }
    public ExChangeCfg LookupByOuterId(int outerId) { return default; }
}
