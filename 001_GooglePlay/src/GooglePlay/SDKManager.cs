using UnityEngine;
using GooglePlay;

/// <summary>
/// Sets up the SDKs of the game: the Google Play bridge.
/// </summary>
public class SDKManager
{
    public static SDKManager instance = new SDKManager();

    public GooglePlayObject pGooglePlayObject;

    /// <summary>
    /// Creates the object the Java side answers to, then starts the billing setup.
    /// </summary>
    public void Initialize()
    {
        // Named OBJECT_NAME so UnitySendMessage from Java finds it. DontDestroyOnLoad keeps it
        // across scene loads, so answers still arrive.
        GameObject obj = new GameObject(GooglePlayObject.OBJECT_NAME);
        Object.DontDestroyOnLoad(obj);
        pGooglePlayObject = obj.AddComponent<GooglePlayObject>();

        // Runs after AddComponent, so the init answer already has its receiver.
        AndroidGooglePlay.Instance().Init();
    }

    /// <summary>
    /// Nothing to tick: the Java side answers through pGooglePlayObject.
    /// </summary>
    public void Update(float deltaTime)
    {
    }
}
