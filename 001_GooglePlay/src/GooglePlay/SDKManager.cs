public class SDKManager
{
    public static SDKManager instance = new SDKManager();
    public GooglePlayObject pGooglePlayObject;
    public void Initialize() { }
    public void Update(float deltaTime) { }
}
