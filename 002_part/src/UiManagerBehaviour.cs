using UnityEngine;

/// <summary>
/// The GUI root that UiManager puts in the scene: the engine's GUI events reach the pages
/// through it.
/// </summary>
public class UiManagerBehaviour : MonoBehaviour
{
	public void OnGUI()
	{
		// Every GUI event, from layout and repaint to mouse, goes to the manager.
		Singleton<UiManager>.Instance().OnGUI();
	}
}
