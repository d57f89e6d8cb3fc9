public class SceneObjectManager
{
    private static SceneObjectManager mInstance = null;
    public static SceneObjectManager Instance()
    {
        if (mInstance == null) mInstance = new SceneObjectManager();
        return mInstance;
    }
    public void Initialize() { }
    public void Terminate() { }
}
