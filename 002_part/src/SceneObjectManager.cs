using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The objects that belong to the current scene: started once by the root, let go before the
/// scene is destroyed.
/// </summary>
public class SceneObjectManager
{
    private static SceneObjectManager mInstance = null;

    private List<GameObject> mObjects = new List<GameObject>();

    public static SceneObjectManager Instance()
    {
        if (mInstance == null) mInstance = new SceneObjectManager();
        return mInstance;
    }

    public void Initialize()
    {
        // The list is cleared on start as well as on terminate, so no object of an earlier scene
        // is kept.
        mObjects.Clear();
    }

    public void Terminate()
    {
        mObjects.Clear();
    }
}
