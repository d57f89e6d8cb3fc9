// Stand-in for the game server: the console start; listens on 127.0.0.1 at the port given on the command line.
using System;
using System.Threading;

public static class GameServerProgram
{
    public static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 7201;
        GameServer server = GameServer.Start(port);
        Console.WriteLine("Game server stand-in listening on 127.0.0.1:" + server.Port + " until it is ended");
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }
}
