/// <summary>
/// The cache of UI pictures. Pictures load on demand through ObjectLoader, so there is nothing
/// to load ahead: Initialize only makes the cache.
/// </summary>
public class UiFramesCache
{
	private static UiFramesCache mInstance = null;

	public static UiFramesCache Instance()
	{
		if (mInstance == null) mInstance = new UiFramesCache();
		return mInstance;
	}

	/// <summary>
	/// Nothing to set up; Instance() alone makes the cache.
	/// </summary>
	public void Initialize()
	{
	}
}
