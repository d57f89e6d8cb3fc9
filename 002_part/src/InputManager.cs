/// <summary>
/// Per-frame input state: read first in the frame, kept while the frame runs, cleared last (the root's
/// LateUpdate). Clicks on the UI reach the pages through OnGUI events, not through here.
/// </summary>
public class InputManager
{
    private static InputManager mInstance = null;

    private bool mInited = false;
    private bool mHasInput = false;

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
        mInited = true;
        mHasInput = false;
    }

    public void OnChangeScene()
    {
        mHasInput = false;
    }

    public void GetInputState()
    {
        if (!mInited)
            return;
        mHasInput = UnityEngine.Event.current != null && UnityEngine.Event.current.type == UnityEngine.EventType.MouseDown;
    }

    public void Update(float deltaTime)
    {
    }

    public void ResetInputState()
    {
        mHasInput = false;
    }
}
