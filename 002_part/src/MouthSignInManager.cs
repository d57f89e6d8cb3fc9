/// <summary>
/// The month sign-in. The game only starts it; the sign-in itself has no code in the project.
/// </summary>
public class MouthSignInManager
{
    private static MouthSignInManager mInstance = null;
    public static MouthSignInManager Instance()
    {
        if (mInstance == null) mInstance = new MouthSignInManager();
        return mInstance;
    }

    /// <summary>
    /// Called once at start; it has nothing to load.
    /// </summary>
    public void Initialize()
    {
    }
}
