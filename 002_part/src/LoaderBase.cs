using UnityEngine;

/// <summary>
/// Sits on a scene's entry object ("MainMenuLoader"); the root calls Load once it has started every
/// subsystem. Load runs once.
/// </summary>
public class LoaderBase : MonoBehaviour
{
    private bool mLoaded = false;

    public void Load()
    {
        mLoaded = true;
    }
}
