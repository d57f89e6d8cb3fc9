/// <summary>
/// The controller of a match played on this device (GameCtrlManager.GetCurGameCtrl while a match
/// scene is loaded). The race itself has no code in the project.
/// </summary>
public class GCStandaloneMain
{
    /// <summary>
    /// Shows the next automatic popup, as the home page does: at most one per call, achievements
    /// before tasks.
    /// </summary>
    public void CheckAutoShowUI()
    {
        // Achievements come first; a pending task popup waits for a later call.
        if (AchievementManager.Instance().CheckIFPopAchivUI())
        {
            AchievementManager.Instance().PopAchivUI();
        }
        else if (TaskManager.Instance().CheckIFPopTaskUI())
        {
            TaskManager.Instance().PopTaskUI();
        }
    }
}
