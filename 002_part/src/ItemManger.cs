public class ItemManger
{
    private static ItemManger mInstance = null;
    public static ItemManger Instance()
    {
        if (mInstance == null) mInstance = new ItemManger();
        return mInstance;
    }
    public void Initialize() { }
}
