/// <summary>
/// The game's sounds. The sound device is a host this build does not have, so the sounds asked
/// for are not played.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    /// <summary>
    /// Every play call is empty, so callers get neither sound nor error.
    /// </summary>
    public void PlayGuiSound(ESndUiSound sound)
    {
    }

    public void PlaySound(ESndGameSound sound)
    {
    }

    public void OnChangeSceneListener()
    {
    }

    public void OnBeforeSceneDestroy()
    {
    }
}
