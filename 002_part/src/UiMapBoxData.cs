/*
 * Holds one map entry's level data, star count, best time, lock flag and name, plus a texture that
 * is loaded on first request and then kept.
 */
using UnityEngine;

[System.Serializable]
public class UiMapBoxData
{
	public const int Total_Star = 3;

	public LevelData mLevelData;

	public int mStarCount;

	public float mBestTime;

	public bool mIsLock;

	public string mMapName;

	private Texture2D mMapTexture;

	/// <summary>
	/// Loads only while no texture is cached. After that, path is ignored and the first loaded
	/// texture is returned. A failed load leaves the cache null, so the next call tries again.
	/// </summary>
	public virtual Texture2D SetMapTexturePath(string path)
	{
		if (!((Object)this.mMapTexture != (Object)null))
		{
			Texture2D texture = ObjectLoader.LoadTexture2D(path);
			if ((Object)texture != (Object)null)
			{
				this.mMapTexture = texture;
			}
		}
		return this.mMapTexture;
	}

	public virtual Texture2D GetMapTexture()
	{
		return this.mMapTexture;
	}
}
