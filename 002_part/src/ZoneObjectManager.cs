/// <summary>
/// Objects shown by track zone; ticked by the root every unpaused frame. Outside a race there is no zone.
/// </summary>
public class ZoneObjectManager
{
    private static ZoneObjectManager mInstance = null;

    public static ZoneObjectManager Instance()
    {
        // Made on the first call.
        if (mInstance == null) mInstance = new ZoneObjectManager();
        return mInstance;
    }

    /// <summary>
    /// Called every unpaused frame; nothing here uses deltaTime.
    /// </summary>
    public void Update(float deltaTime)
    {
    }
}
