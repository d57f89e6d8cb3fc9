/// <summary>
/// Per-frame input steps that the root calls; nothing in the game reads an input state, since clicks on
/// the UI reach the pages through OnGUI events.
/// </summary>
public class InputManager
{
    private static InputManager mInstance = null;

    /// <summary>
    /// Made on first call; IsLoadInstance tells whether that has happened without making one.
    /// </summary>
    public static InputManager Instance()
    {
        if (mInstance == null) mInstance = new InputManager();
        return mInstance;
    }

    public static bool IsLoadInstance()
    {
        return mInstance != null;
    }

    public void Initialize()
    {
    }

    public void OnChangeScene()
    {
    }

    public void GetInputState()
    {
    }

    public void Update(float deltaTime)
    {
    }

    public void ResetInputState()
    {
    }
}
