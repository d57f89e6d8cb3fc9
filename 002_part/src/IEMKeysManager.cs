public class IEMKeysManager
{
    private static IEMKeysManager mInstance = null;
    public static IEMKeysManager Instance()
    {
        if (mInstance == null) mInstance = new IEMKeysManager();
        return mInstance;
    }
    public byte[] GetKeys(int id) { return default; }
}
