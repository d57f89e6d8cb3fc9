public class GameClient
{
    public void SendData(uint msgType, object msg) { }
}
