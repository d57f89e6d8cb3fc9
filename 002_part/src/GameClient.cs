/*
 * Wraps one TCP socket to the game server. Connect opens it with a timeout, SendData writes one
 * message framed by NetCodec, and ReceiveFrame polls without blocking and cuts off one complete
 * frame per call. Received bytes collect in mRecvData across calls until a whole header and body
 * are present. A socket error in send or receive closes the socket and sets it to null, after
 * which IsConnected is false and both calls do nothing until Connect runs again.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

// 游戏服务器连接：一次请求一条连接，回复由 NetworkManager 在主线程读取
public class GameClient
{
    // 连接等待上限（毫秒）
    private const int CONNECT_TIMEOUT = 3000;

    private Socket mSocket = null;
    // 已收到、还未组成整帧的数据
    private List<byte> mRecvData = new List<byte>();
    private byte[] mRecvBuffer = new byte[4096];

    // 连接服务器，成功返回 true
    public bool Connect(string ip, int port)
    {
        mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        try
        {
            System.Threading.Tasks.Task task = mSocket.ConnectAsync(IPAddress.Parse(ip), port);
            // Wait returns false on timeout, and the socket is then closed below. A refused
            // connection makes Wait throw an AggregateException, which is caught and also ends in
            // Close.
            if (task.Wait(CONNECT_TIMEOUT)) return true;
        }
        catch (AggregateException) { }
        catch (SocketException) { }
        catch (FormatException) { }
        Close();
        return false;
    }

    public bool IsConnected()
    {
        return mSocket != null && mSocket.Connected;
    }

    // 发送一帧：类型、长度、消息体
    public void SendData(uint msgType, object msg)
    {
        if (!IsConnected()) return;
        try
        {
            mSocket.Send(NetCodec.MakeFrame(msgType, NetCodec.Encode(msg)));
        }
        catch (SocketException)
        {
            Close();
        }
    }

    // 不阻塞地读出一个整帧；没有整帧时返回 false
    public bool ReceiveFrame(out uint msgType, out byte[] body)
    {
        msgType = 0;
        body = null;
        if (!IsConnected()) return false;
        try
        {
            while (mSocket.Available > 0)
            {
                // Each Receive returns at most 4096 bytes; the loop keeps reading while Available
                // reports data, so everything already arrived is drained.
                int len = mSocket.Receive(mRecvBuffer);
                for (int i = 0; i < len; i++) mRecvData.Add(mRecvBuffer[i]);
            }
        }
        catch (SocketException)
        {
            Close();
            return false;
        }
        if (mRecvData.Count < NetCodec.HEADER_LEN) return false;
        byte[] header = mRecvData.GetRange(0, NetCodec.HEADER_LEN).ToArray();
        // The message type is read from bytes 0 to 3 and the body length from bytes 4 to 7, in the
        // machine's byte order as BitConverter uses it.
        int bodyLen = (int)BitConverter.ToUInt32(header, 4);
        if (mRecvData.Count < NetCodec.HEADER_LEN + bodyLen) return false;
        msgType = BitConverter.ToUInt32(header, 0);
        body = mRecvData.GetRange(NetCodec.HEADER_LEN, bodyLen).ToArray();
        // Only the frame just returned is removed, so with three frames buffered one call returns
        // the first and the other two wait for later calls.
        mRecvData.RemoveRange(0, NetCodec.HEADER_LEN + bodyLen);
        return true;
    }

    public void Close()
    {
        if (mSocket == null) return;
        try
        {
            if (mSocket.Connected) mSocket.Shutdown(SocketShutdown.Both);
        }
        catch (SocketException) { }
        mSocket.Close();
        // Setting the socket to null marks it closed, so any later Close returns early.
        mSocket = null;
    }
}
