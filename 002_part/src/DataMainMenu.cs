/// <summary>
/// What the main menu chose for the next match: its game mode (GameCtrlManager.BeginNewMatch
/// starts the match in this mode).
/// </summary>
public class DataMainMenu
{
    /// <summary>
    /// NotPlaying until the main menu sets a mode.
    /// </summary>
    private EGameCtrlMode mMode = EGameCtrlMode.NotPlaying;

    public void SetMode(EGameCtrlMode mode)
    {
        mMode = mode;
    }

    public EGameCtrlMode GetMode()
    {
        return mMode;
    }
}
