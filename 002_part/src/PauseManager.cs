using UnityEngine;

/// <summary>
/// Stops and restarts game time. While Time.timeScale is 0 the root behaviour runs its pause
/// update (menus, dialogs and the network go on; the race stands still).
/// </summary>
public class PauseManager : Singleton<PauseManager>
{
    public void Pause()
    {
        // deltaTime becomes 0 and physics steps stop; unscaled time still runs.
        Time.timeScale = 0f;
    }

    public void Resume()
    {
        Time.timeScale = 1f;
    }
}
