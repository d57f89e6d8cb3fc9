// 连接后第一帧：玩家标识（设备号），服务器按它记录每个玩家的状态
public class C2G_Login
{
    private string mPlayerId = string.Empty;

    public C2G_Login() { }

    /// <summary>
    /// The id is kept as given; default construction leaves it the empty string.
    /// </summary>
    public C2G_Login(string playerId)
    {
        mPlayerId = playerId;
    }

    public string GetPlayerId()
    {
        return mPlayerId;
    }
}
