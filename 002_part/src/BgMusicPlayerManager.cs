/// <summary>
/// Background music across scenes: each scene change stops the track of the scene that ended. This
/// build plays no audio, so the manager only keeps which track is current.
/// </summary>
public class BgMusicPlayerManager
{
    private static BgMusicPlayerManager mInstance = null;

    private string mCurMusic = string.Empty;

    public static BgMusicPlayerManager Instance()
    {
        if (mInstance == null) mInstance = new BgMusicPlayerManager();
        return mInstance;
    }

    /// <summary>
    /// Called on every scene change: afterwards no track counts as current.
    /// </summary>
    public void OnChangeScene()
    {
        mCurMusic = string.Empty;
    }
}
