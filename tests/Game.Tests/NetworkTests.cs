/*
 * Replaces the login server with a bare TcpListener, so each test reads the client's outgoing
 * bytes and writes its own replies to it byte by byte. AtLogin starts the listener, points
 * ServerConfig at its port and runs the client until it connects, and the tests then drive
 * SendPacket, Read and the client's frames in turn. The checks cover how requests are framed, how
 * a reply split over reads is reassembled, which replies close the loading spinner, the keep-alive
 * timing and the reconnect offer when no answer comes.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The frames on the wire and the dispatch rules, with a listener standing for the login server.</summary>
    public class NetworkTests
    {
        /// <summary>Boots the client against a bare listener and runs it to the Login screen, which connects to it.</summary>
        static Client AtLogin(out TcpListener listener, out Socket server)
        {
            Client c = new Client();
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint on
            // the next line.
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // The port must be set before the client runs any frames, since the Login screen
            // connects during those frames.
            Singleton<ServerConfig>.Instance.LoginServerPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            c.Run("wait 30");
            // AcceptSocket blocks until the client connects; the receive timeout set below makes a
            // Read fail rather than hang when nothing comes.
            server = listener.AcceptSocket();
            server.ReceiveTimeout = 5000;
            return c;
        }

        static byte[] Read(Socket s, int count)
        {
            byte[] buf = new byte[count];
            // Receive may return fewer bytes than asked for, so the loop keeps reading until count
            // bytes have arrived.
            for (int got = 0; got < count; ) got += s.Receive(buf, got, count - got, SocketFlags.None);
            return buf;
        }

        static bool SpinnerShown()
        {
            return PopViewManager.Instance.smallLoadingPanel.gameObject.activeSelf;
        }

        [Fact]
        public void SendPacketFramesALoginRequest()
        {
            TcpListener listener; Socket server;
            using (Client c = AtLogin(out listener, out server))
            {
                Singleton<SendPacket>.Instance.LOGIN("abc", "pw");
                // Exactly 15 bytes are read, the length of the expected frame.
                Assert.Equal(new byte[] { 0x0F, 0, 0, 0, 0x01, 0, 0x03, 0, 0x61, 0x62, 0x63, 0x02, 0, 0x70, 0x77 }, Read(server, 15));
                // The spinner stays on until the awaited reply arrives.
                Assert.True(SpinnerShown());
                server.Close(); listener.Stop();
            }
        }

        [Fact]
        public void AnErrorResultSplitOverTwoReadsShowsItsTextAndRaisesTheErrorEvent()
        {
            TcpListener listener; Socket server;
            using (Client c = AtLogin(out listener, out server))
            {
                // PROC_CLIENT_SUCCESS serves as the value meaning no error event has been raised
                // yet.
                Opcodes failed = Opcodes.PROC_CLIENT_SUCCESS;
                Action<Opcodes> onErr = op => failed = op;
                PacketManager.ErrOnReceiveEvent += onErr;
                try
                {
                    Singleton<SendPacket>.Instance.LOGIN("abc", "pw");
                    byte[] result = { 14, 0, 0, 0, 0, 0, 1, 0, 0, 0, 18, 0, 0, 0 };
                    // Only the first 5 bytes are sent, so the frame is incomplete and must be held
                    // back until the rest arrives.
                    server.Send(result, 0, 5, SocketFlags.None);
                    c.Run("wait 10");
                    Assert.Equal(Opcodes.PROC_CLIENT_SUCCESS, failed);
                    Assert.True(SpinnerShown());
                    server.Send(result, 5, result.Length - 5, SocketFlags.None);
                    c.UntilShown("密码错误");
                    Assert.Equal(Opcodes.LOGIN, failed);
                    Assert.False(SpinnerShown());
                }
                finally
                {
                    PacketManager.ErrOnReceiveEvent -= onErr;
                }
                server.Close(); listener.Stop();
            }
        }

        [Fact]
        public void OnlyTheAwaitedReplyClosesTheSpinner()
        {
            TcpListener listener; Socket server;
            using (Client c = AtLogin(out listener, out server))
            {
                Singleton<SendPacket>.Instance.USER_GET_RECOMMEND_NICK_NAME(SexType.SEX_MAN);
                // This first frame is not the reply the request waits for, so the spinner stays
                // on.
                server.Send(new byte[] { 6, 0, 0, 0, 6, 0 });
                c.Run("wait 10");
                Assert.True(SpinnerShown());
                server.Send(new byte[] { 11, 0, 0, 0, 103, 0, 3, 0, 0x61, 0x62, 0x63 });
                Assert.True(c.Until(() => !SpinnerShown()));
                // The spinner closes only for the awaited reply, and the name it carries reaches
                // recommentName.
                Assert.Equal("abc", RoleSelectionManager.recommentName);
                server.Close(); listener.Stop();
            }
        }

        [Fact]
        public void KeepAliveGoesOutEvery120Seconds()
        {
            TcpListener listener; Socket server;
            using (Client c = AtLogin(out listener, out server))
            {
                c.Run("wait 3500");
                // Nothing is sent before the interval has passed; the further wait below lets the
                // keep-alive go out.
                Assert.Equal(0, server.Available);
                c.Run("wait 150");
                // The keep-alive frame is the same six bytes used above as the unawaited reply.
                Assert.Equal(new byte[] { 6, 0, 0, 0, 6, 0 }, Read(server, 6));
                server.Close(); listener.Stop();
            }
        }

        [Fact]
        public void AnUnansweredRequestOffersToReconnectAfter25Seconds()
        {
            TcpListener listener; Socket server;
            using (Client c = AtLogin(out listener, out server))
            {
                Singleton<SendPacket>.Instance.LOGIN("abc", "pw");
                c.Run("wait 700");
                Assert.True(SpinnerShown());
                c.UntilShown("您已与服务器断开连接,是否重连？");
                Assert.False(SpinnerShown());
                c.Click("PopViewManager/WindowTips/ensureQuitBtn");
                c.Run("wait 2");
                // Pending is true because the client opened a new connection that nobody has
                // accepted.
                Assert.True(listener.Pending());
                server.Close(); listener.Stop();
            }
        }
    }
}
