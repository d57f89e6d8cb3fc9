using UnityEngine;

/// <summary>
/// Keeps the main camera, made once at start and kept across scenes, and the player camera on it.
/// </summary>
public class CameraManager
{
    const string MAIN_CAMERA_NAME = "MainCamera";

    private static CameraManager mInstance = null;

    private PlayerCamera mPlayerCamera;

    public static CameraManager Instance()
    {
        if (mInstance == null) mInstance = new CameraManager();
        return mInstance;
    }

    public static void CreateMainCamera()
    {
        CameraManager manager = Instance();
        // A camera already made and still alive: nothing to do. A destroyed camera tests false, so
        // a new one is made.
        if (manager.mPlayerCamera != null && manager.mPlayerCamera.GetCamera())
            return;

        GameObject cameraObj = new GameObject(MAIN_CAMERA_NAME);
        Camera camera = cameraObj.AddComponent<Camera>();
        // Kept across scene loads, so one camera serves every scene.
        Object.DontDestroyOnLoad(cameraObj);
        manager.mPlayerCamera = new PlayerCamera(camera);
    }

    public PlayerCamera GetPlayerCamera()
    {
        return mPlayerCamera;
    }

    /// <summary>
    /// Refreshes the camera. A scene change forgets every screen camera, so the player camera
    /// registers again here.
    /// </summary>
    public void Update(float deltaTime)
    {
        if (mPlayerCamera == null || !mPlayerCamera.GetCamera())
            return;

        Camera camera = mPlayerCamera.GetCamera();
        // Adds only when missing, so calling this every frame registers the camera once after each
        // scene change.
        if (ScreenEffectManager.Instance().GetScreenCamera(camera) == null)
            ScreenEffectManager.Instance().AddScreenCamera(camera);
    }
}
