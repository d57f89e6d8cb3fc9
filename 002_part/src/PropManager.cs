/// <summary>
/// Props placed in a race; started once by the root and ticked every unpaused frame. Outside a race
/// there is no prop to update.
/// </summary>
public class PropManager
{
    private static PropManager mInstance = null;

    private bool mInited = false;

    public static PropManager Instance()
    {
        // The one instance is made on first use and lives for the rest of the run.
        if (mInstance == null) mInstance = new PropManager();
        return mInstance;
    }

    public void Initialize()
    {
        mInited = true;
    }

    public void Update(float deltaTime)
    {
    }
}
