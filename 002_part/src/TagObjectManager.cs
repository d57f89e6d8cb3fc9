using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tagged objects of the current scene: collected when the scene begins, ticked every unpaused
/// frame, let go before the scene is destroyed. Objects destroyed meanwhile drop out.
/// </summary>
public class TagObjectManager
{
    private static TagObjectManager mInstance = null;

    private List<GameObject> mObjects = new List<GameObject>();

    public static TagObjectManager Instance()
    {
        if (mInstance == null) mInstance = new TagObjectManager();
        return mInstance;
    }

    public void Initialize()
    {
        mObjects.Clear();
    }

    public void Terminate()
    {
        mObjects.Clear();
    }

    public void Update(float deltaTime)
    {
        // Unity's bool test is false for destroyed objects, so they drop out even though the
        // reference is not null.
        mObjects.RemoveAll(obj => !obj);
    }
}
