public class NetworkManager : Singleton<NetworkManager>
{
    public void EndClient() { }
    public void OnApplicationQuit() { }
    public void Update(float deltaTime) { }
    public void CloseAllSocket() { }
}
