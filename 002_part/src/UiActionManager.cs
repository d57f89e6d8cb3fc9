public class UiActionManager
{
    private static UiActionManager mInstance = null;
    public static UiActionManager Instance()
    {
        if (mInstance == null) mInstance = new UiActionManager();
        return mInstance;
    }
    public void Initialize() { }
    public void Update(float deltaTime) { }
    public void UpdatePause(float deltaTime) { }
}
