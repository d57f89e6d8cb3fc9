/// <summary>
/// Runs the 3D scene actions; the root starts it once and ticks it every unpaused frame. No code of
/// the project queues a 3D action, so a tick has nothing to advance.
/// </summary>
public class ActionManager3D
{
    private static ActionManager3D mInstance = null;

    private bool mInited = false;

    public static ActionManager3D Instance()
    {
        if (mInstance == null) mInstance = new ActionManager3D();
        return mInstance;
    }

    public void Initialize()
    {
        // Only marks the manager started; a second call changes nothing.
        mInited = true;
    }

    public void Update(float deltaTime)
    {
    }
}
