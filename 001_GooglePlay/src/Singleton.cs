/// <summary>
/// Singleton模式的一种简便写法.
/// </summary>
public class Singleton<T> where T : class , new()
{
    private static volatile T mInstance_ = null;
    protected Singleton()
    {
    }
    /// <summary>
    /// Double-checked locking on typeof(T): only the first caller creates the instance, and later
    /// calls skip the lock.
    /// </summary>
    public static T Instance()
    {
        if (mInstance_ == null)
        {
            lock (typeof(T))
            {
                if (mInstance_ == null)
                {
                    mInstance_ = new T();
                }
            }
        }
        return mInstance_;
    }
    /// <summary>
    /// The next Instance call creates a fresh T.
    /// </summary>
    public static void DeleteInstance()
    {
        mInstance_ = null;
    }
    /// <summary>
    /// Ignored when an instance already exists; it never replaces one.
    /// </summary>
    public static void SetInstance(T instance)
    {
        if (mInstance_ == null)
        {
            mInstance_ = instance;
        }        
    }
    public static bool IsLoadInstance()
    {
        return mInstance_ != null;
    }
}
