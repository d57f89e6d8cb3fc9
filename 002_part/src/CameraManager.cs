public class CameraManager
{
    private static CameraManager mInstance = null;
    public static CameraManager Instance()
    {
        if (mInstance == null) mInstance = new CameraManager();
        return mInstance;
    }
    public static void CreateMainCamera() { }
    public PlayerCamera GetPlayerCamera() { return default; }
    public void Update(float deltaTime) { }
}
