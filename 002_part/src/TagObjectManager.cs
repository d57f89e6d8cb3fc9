public class TagObjectManager
{
    private static TagObjectManager mInstance = null;
    public static TagObjectManager Instance()
    {
        if (mInstance == null) mInstance = new TagObjectManager();
        return mInstance;
    }
    public void Initialize() { }
    public void Terminate() { }
    public void Update(float deltaTime) { }
}
