using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Objects made ahead of use for the current scene; a new scene starts with none.
/// </summary>
public class ObjectPreCreator
{
    private static List<GameObject> mObjects = new List<GameObject>();

    public static void Clear()
    {
        foreach (GameObject obj in mObjects)
        {
            // Objects already destroyed elsewhere compare as null and are skipped.
            if (obj)
                Object.Destroy(obj);
        }
        mObjects.Clear();
    }
}
