using UnityEngine;

/// <summary>
/// One row of the level table: a map, the scene a match on it loads and its picture.
/// </summary>
public class LevelData
{
    public int mId;
    public int mLevelId;
    public string mMapTexture = string.Empty;

    /// <summary>
    /// Goes through ObjectLoader, so the texture is cached and never null.
    /// </summary>
    public Texture2D GetDefaultMapTexture()
    {
        return ObjectLoader.LoadTexture2D(mMapTexture);
    }

    public int GetLevelID()
    {
        return mLevelId;
    }
}
