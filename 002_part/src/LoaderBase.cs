using UnityEngine;

/// <summary>
/// Sits on a scene's entry object ("MainMenuLoader"); the root calls Load once it has started every
/// subsystem. Load does what comes between the login and the home page (FirstManager), then shows home.
/// </summary>
public class LoaderBase : MonoBehaviour
{
    public void Load()
    {
        // FirstLoadToDo and GetRecheckInReward both run before the home page is shown.
        FirstManager.Instance().FirstLoadToDo();
        FirstManager.Instance().GetRecheckInReward();
        Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome)).Show();
    }
}
