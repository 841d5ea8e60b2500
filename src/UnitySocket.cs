/*
 * Wraps one static TCP socket shared by the whole client. SocketConnection replaces it, and Send
 * writes whole packets. Receive, called repeatedly, drains the available bytes into a growing
 * buffer and cuts complete length-prefixed packets out of it for PacketManager.Dispatch. Every
 * close bumps a connection counter, so a receive pass stops as soon as a dispatched handler
 * reconnects or drops the connection. Send failures and lost connections in Receive end in
 * OnLostConnect, which closes the socket and shows the reconnect prompt.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// 客户端 TCP 连接：每帧由 GlobalModule.Update 调 Receive，不阻塞，
/// 收满一个包（int32 包长 含自身 | int16 opcode | 数据，小端）就交给 PacketManager
/// </summary>
public class UnitySocket
{
    public static Socket clientSocket = null;

    //包头 4字节长度 + 2字节opcode
    private const int HEAD_LEN = 6;

    /// <summary>
    /// Holds bytes that were received but not yet dispatched. mRecvLen counts the valid bytes from
    /// index 0, and Append may swap in a larger array.
    /// </summary>
    private static byte[] mRecvBuffer = new byte[64 * 1024];
    private static int mRecvLen = 0;
    private static byte[] mReadBuffer = new byte[16 * 1024];
    //每次重新连接加一 换了连接后旧连接剩下的数据不再处理
    private static int mConnectId = 0;

    /// <summary>
    /// 连接服务器 替换原来的连接
    /// </summary>
    public static bool SocketConnection(string ip, int port)
    {
        // Closing first also increments mConnectId and drops any bytes still buffered from the old
        // connection.
        CloseClientSocket();
        try
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.NoDelay = true;
            socket.Connect(new IPEndPoint(IPAddress.Parse(ip), port));
            clientSocket = socket;
            return true;
        }
        catch (Exception e)
        {
            Debuger.LogError("SocketConnection err ip = " + ip + " port = " + port + " " + e.Message);
            clientSocket = null;
            return false;
        }
    }

    public static bool IsConnect()
    {
        return clientSocket != null && clientSocket.Connected;
    }

    /// <summary>
    /// 发送一个完整的包
    /// </summary>
    public static void Send(byte[] packet)
    {
        if (!IsConnect())
        {
            Debuger.LogError("UnitySocket Send but socket is not connect");
            return;
        }
        try
        {
            int sent = 0;
            // Socket.Send may accept fewer bytes than requested, so the loop resends the remainder
            // from offset sent until the whole packet is out.
            while (sent < packet.Length)
            {
                sent += clientSocket.Send(packet, sent, packet.Length - sent, SocketFlags.None);
            }
        }
        catch (Exception e)
        {
            Debuger.LogError("UnitySocket Send err " + e.Message);
            OnLostConnect();
        }
    }

    /// <summary>
    /// 每帧调用 读出已到的数据 把完整的包交给 PacketManager
    /// </summary>
    public static void Receive()
    {
        if (clientSocket == null)
        {
            return;
        }
        bool isLost = false;
        try
        {
            while (clientSocket.Available > 0)
            {
                // Reads at most what is available and what fits in mReadBuffer, so the call does
                // not wait for more data.
                int n = clientSocket.Receive(mReadBuffer, 0, Math.Min(mReadBuffer.Length, clientSocket.Available), SocketFlags.None);
                // A read of zero bytes means the peer closed the connection.
                if (n <= 0)
                {
                    isLost = true;
                    break;
                }
                Append(mReadBuffer, n);
            }
            //可读但没有数据 表示对方关闭了连接
            if (!isLost && clientSocket.Poll(0, SelectMode.SelectRead) && clientSocket.Available == 0)
            {
                isLost = true;
            }
        }
        catch (Exception e)
        {
            Debuger.LogError("UnitySocket Receive err " + e.Message);
            isLost = true;
        }

        // Remembers which connection this pass started with. If a handler reconnects or drops the
        // socket, mConnectId changes and the loop stops instead of parsing a buffer that now
        // belongs to another connection.
        int connectId = mConnectId;
        while (mRecvLen >= HEAD_LEN && connectId == mConnectId)
        {
            // The length includes the 6 header bytes, so a packet of length 10 carries 4 data
            // bytes. A length below 6 cannot be valid, so the buffer is discarded and the
            // connection is treated as lost.
            int packetLen = BitConverter.ToInt32(mRecvBuffer, 0);
            if (packetLen < HEAD_LEN)
            {
                Debuger.LogError("UnitySocket Receive bad packet len = " + packetLen);
                isLost = true;
                mRecvLen = 0;
                break;
            }
            // The rest of this packet has not arrived yet; its bytes stay buffered for the next
            // call.
            if (mRecvLen < packetLen)
            {
                break;
            }
            Opcodes opcode = (Opcodes)BitConverter.ToInt16(mRecvBuffer, 4);
            byte[] data = new byte[packetLen - HEAD_LEN];
            Buffer.BlockCopy(mRecvBuffer, HEAD_LEN, data, 0, data.Length);
            mRecvLen -= packetLen;
            // Shifts the following bytes to the front. For example, with 25 bytes buffered and a
            // 10-byte packet, 15 bytes remain and now start at index 0.
            Buffer.BlockCopy(mRecvBuffer, packetLen, mRecvBuffer, 0, mRecvLen);

            MemoryStream ms = new MemoryStream(data);
            BinaryReader br = new BinaryReader(ms);
            // A failing handler is logged and skipped, so the packets after it are still
            // dispatched.
            try
            {
                Singleton<PacketManager>.Instance.Dispatch(opcode, br);
            }
            catch (Exception e)
            {
                Debuger.LogError("Dispatch err opcode = " + opcode + " " + e.ToString());
            }
            br.Close();
        }

        // If the connection was replaced during dispatch, the loss belongs to the old socket and
        // no prompt is shown.
        if (isLost && connectId == mConnectId)
        {
            OnLostConnect();
        }
    }

    private static void Append(byte[] data, int len)
    {
        if (mRecvLen + len > mRecvBuffer.Length)
        {
            // Grows to double the size, or to exactly the needed length when doubling is not
            // enough, keeping the buffered bytes in order.
            byte[] newBuffer = new byte[Math.Max(mRecvBuffer.Length * 2, mRecvLen + len)];
            Buffer.BlockCopy(mRecvBuffer, 0, newBuffer, 0, mRecvLen);
            mRecvBuffer = newBuffer;
        }
        Buffer.BlockCopy(data, 0, mRecvBuffer, mRecvLen, len);
        mRecvLen += len;
    }

    private static void CloseClientSocket()
    {
        mConnectId++;
        mRecvLen = 0;
        if (clientSocket != null)
        {
            try
            {
                clientSocket.Close();
            }
            catch (Exception e)
            {
                Debuger.LogError("close socket err " + e.Message);
            }
            clientSocket = null;
        }
    }

    /// <summary>
    /// 与服务器断开：关掉连接 提示玩家重连
    /// </summary>
    private static void OnLostConnect()
    {
        Debuger.LogError("UnitySocket lost connect");
        CloseClientSocket();
        // The prompt is shown only when PopViewManager has an instance; otherwise the socket is
        // just closed.
        if (PopViewManager.Instance != null)
        {
            GlobalModule.Instance.CloseLoading();
            GlobalModule.Instance.RepeatConnectShow();
        }
    }
}
