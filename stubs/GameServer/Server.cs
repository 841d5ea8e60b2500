// Stand-in for the game server (plain: not the real game's rules): one loopback port for login and game.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    public class Server
    {
        public const int DefaultPort = 17230;

        public readonly World World;
        private TcpListener mListener;
        private Thread mAcceptThread;
        private readonly List<Session> mSessions = new List<Session>();
        private volatile bool mRunning;

        public Server(string tablesDir = null)
        {
            World = new World(new Tables(tablesDir ?? FindTables()));
        }

        public int Port { get; private set; }

        public bool IsRunning
        {
            get { return mRunning; }
        }

        public List<Session> Sessions
        {
            get { lock (mSessions) { return new List<Session>(mSessions); } }
        }

        /// <summary>
        /// 在 127.0.0.1 上监听；port 为 0 时取一个空闲端口。返回实际端口
        /// </summary>
        public int Start(int port = 0)
        {
            mListener = new TcpListener(IPAddress.Loopback, port);
            mListener.Start();
            Port = ((IPEndPoint)mListener.LocalEndpoint).Port;
            mRunning = true;
            mAcceptThread = new Thread(AcceptLoop);
            mAcceptThread.IsBackground = true;
            mAcceptThread.Name = "GameServer accept";
            mAcceptThread.Start();
            return Port;
        }

        public void Stop()
        {
            mRunning = false;
            if (mListener != null)
            {
                mListener.Stop();
            }
            foreach (Session s in Sessions)
            {
                s.Close();
            }
        }

        private void AcceptLoop()
        {
            while (mRunning)
            {
                TcpClient client;
                try
                {
                    client = mListener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    break;
                }
                Session session = new Session(this, client);
                lock (mSessions)
                {
                    mSessions.Add(session);
                }
                session.Start();
            }
        }

        internal void Remove(Session session)
        {
            lock (mSessions)
            {
                mSessions.Remove(session);
            }
        }

        /// <summary>
        /// 从 exe 所在目录往上找 stubs/GameServer/tables，找不到再从当前目录往上找
        /// </summary>
        public static string FindTables()
        {
            foreach (string start in new string[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string path = Path.Combine(dir.FullName, "stubs", "GameServer", "tables");
                    if (Directory.Exists(path))
                    {
                        return path;
                    }
                }
            }
            return Path.Combine(AppContext.BaseDirectory, "tables");
        }

        public static int Main(string[] args)
        {
            int port = DefaultPort;
            string tables = null;
            int wait = -1;
            bool tutorial = false;
            int level = 0;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--tutorial")
                {
                    tutorial = true;
                }
                else if (i + 1 >= args.Length)
                {
                    break;
                }
                else if (args[i] == "--port")
                {
                    port = int.Parse(args[++i]);
                }
                else if (args[i] == "--tables")
                {
                    tables = args[++i];
                }
                else if (args[i] == "--level")
                {
                    level = int.Parse(args[++i]);
                }
                else if (args[i] == "--wait-seconds")
                {
                    wait = int.Parse(args[++i]);
                }
            }
            Server server = new Server(tables);
            server.World.Tutorial = tutorial;
            server.World.StartLevel = level;
            if (wait >= 0)
            {
                // 建筑升级、竞技场每日奖励和挑战次数恢复的等待都改为 wait 秒
                server.World.UpgradeSeconds = wait;
                server.World.ArenaRewardSeconds = wait;
                server.World.ArenaAtkSeconds = wait;
            }
            server.Start(port);
            Console.WriteLine("GameServer stand-in on 127.0.0.1:" + server.Port + ", tables " + server.World.Tables.Url);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }

    /// <summary>
    /// 一个客户端连接：后台线程读帧，交给 Handlers
    /// </summary>
    public class Session
    {
        public readonly Server Server;
        public Player Player;
        private readonly TcpClient mClient;
        private readonly NetworkStream mStream;
        private readonly Handlers mHandlers;

        public Session(Server server, TcpClient client)
        {
            Server = server;
            mClient = client;
            mClient.NoDelay = true;
            mStream = client.GetStream();
            mHandlers = new Handlers(this);
        }

        public void Start()
        {
            Thread t = new Thread(ReadLoop);
            t.IsBackground = true;
            t.Name = "GameServer session";
            t.Start();
        }

        public void Close()
        {
            try
            {
                mClient.Close();
            }
            catch (Exception)
            {
            }
        }

        public void Send(IEnumerable<Msg> msgs)
        {
            try
            {
                lock (mStream)
                {
                    foreach (Msg m in msgs)
                    {
                        byte[] frame = m.Frame();
                        mStream.Write(frame, 0, frame.Length);
                    }
                    mStream.Flush();
                }
            }
            catch (Exception)
            {
                Close();
            }
        }

        private void ReadLoop()
        {
            try
            {
                byte[] head = new byte[4];
                while (ReadFull(head, 4))
                {
                    int len = BitConverter.ToInt32(head, 0);
                    if (len < 6)
                    {
                        break;
                    }
                    byte[] rest = new byte[len - 4];
                    if (!ReadFull(rest, rest.Length))
                    {
                        break;
                    }
                    Opcodes op = (Opcodes)BitConverter.ToInt16(rest, 0);
                    byte[] payload = new byte[rest.Length - 2];
                    Array.Copy(rest, 2, payload, 0, payload.Length);
                    List<Msg> replies;
                    lock (Server.World)
                    {
                        replies = mHandlers.Handle(new Req(op, payload));
                    }
                    Send(replies);
                }
            }
            catch (Exception e)
            {
                if (Server.IsRunning)
                {
                    Console.Error.WriteLine("GameServer session: " + e.Message);
                }
            }
            Close();
            Server.Remove(this);
        }

        private bool ReadFull(byte[] buf, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = mStream.Read(buf, read, count - read);
                if (n <= 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }
    }
}
