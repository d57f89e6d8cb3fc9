public class InputManager
{
    private static InputManager mInstance = null;
    public static InputManager Instance()
    {
        if (mInstance == null) mInstance = new InputManager();
        return mInstance;
    }
    public static bool IsLoadInstance() { return default; }
    public void Initialize() { }
    public void OnChangeScene() { }
    public void GetInputState() { }
    public void Update(float deltaTime) { }
    public void ResetInputState() { }
}
