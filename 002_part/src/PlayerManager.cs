/// <summary>
/// The players of a race. Outside a race there is no host player (null).
/// </summary>
public class PlayerManager
{
    private static PlayerManager mInstance = null;

    /// <summary>
    /// Nothing in this class sets it, so GetHostPlayer gives null.
    /// </summary>
    private object mHostPlayer = null;

    public static PlayerManager Instance()
    {
        if (mInstance == null) mInstance = new PlayerManager();
        return mInstance;
    }

    public object GetHostPlayer()
    {
        return mHostPlayer;
    }
}
