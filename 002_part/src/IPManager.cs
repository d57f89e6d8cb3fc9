public class IPManager
{
    private static IPManager mInstance = null;
    public static IPManager Instance()
    {
        if (mInstance == null) mInstance = new IPManager();
        return mInstance;
    }
}
