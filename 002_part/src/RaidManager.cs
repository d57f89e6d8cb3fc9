/// <summary>
/// Raid mode; ticked by the root every unpaused frame. No code of the project starts a raid.
/// </summary>
public class RaidManager
{
    private static RaidManager mInstance = null;

    public static RaidManager Instance()
    {
        if (mInstance == null) mInstance = new RaidManager();
        return mInstance;
    }

    /// <summary>
    /// This manager holds no raid state, so there is nothing to advance per frame.
    /// </summary>
    public void Update(float deltaTime)
    {
    }
}
