using System.Net;
using System.Net.Sockets;

/// <summary>
/// PlayTest with the game server stand-in over loopback: started on a free port for each test,
/// the game's sockets closed and the server stopped at the end.
/// </summary>
public abstract class ServerTest : PlayTest
{
    protected readonly GameServer mServer = GameServer.Start(0);

    // Points the game at the stand-in.
    protected void UseServer()
    {
        UseServer(mServer.Port);
    }

    // The server's address now points at a closed port.
    protected static void ServerGone()
    {
        // Port 0 lets the system pick a free port; once Stop releases it, nothing listens there,
        // so the game's connections are refused.
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        UseServer(((IPEndPoint)closed.LocalEndpoint).Port);
        closed.Stop();
    }

    public override void Dispose()
    {
        Singleton<NetworkManager>.Instance().CloseAllSocket();
        mServer.Stop();
        base.Dispose();
    }
}
