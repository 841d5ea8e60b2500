using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>The client booted as the Player boots it, against the server stand-in in this process on a free loopback port.</summary>
    public sealed class Client : IDisposable
    {
        public readonly GameServer.Server Server;
        readonly string mDataRoot;

        public Client(string platform = null)
        {
            Server = new GameServer.Server(Path.Combine(RepoRoot(), "stubs", "GameServer", "tables"));
            int port = Server.Start(0);
            mDataRoot = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Player.Boot.Start(mDataRoot, platform);
            Singleton<ServerConfig>.Instance.LoginServerPort = port;
        }

        static string RepoRoot([CallerFilePath] string source = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", ".."));
        }

        /// <summary>A new user registers on the Login screen, creates its character and waits for the Lobby; setup arranges its state on the server before it enters the game.</summary>
        public static Client NewUserInLobby(string account = "player01", Action<GameServer.Player, GameServer.World> setup = null)
        {
            Client c = NewUser(account, setup);
            Assert.True(c.Until(() => LobbyManager.Instance != null && GlobalModule.Instance.currentScene == "Lobby", 20000), "the Lobby loads");
            c.Run("wait 10");
            return c;
        }

        /// <summary>A new user registers on the Login screen and creates its character, which enters the game.</summary>
        public static Client NewUser(string account, Action<GameServer.Player, GameServer.World> setup)
        {
            Client c = new Client();
            c.UntilShown("PopViewManager/LoginPop/registerAccountBtn");
            c.Click("PopViewManager/LoginPop/registerAccountBtn");
            c.UntilShown("PopViewManager/RegisterPop/registerAndLoginBtn");
            c.Type("PopViewManager/RegisterPop/registerAccount", account);
            c.Type("PopViewManager/RegisterPop/registerpwd", "secret1");
            c.Type("PopViewManager/RegisterPop/registerpwd2", "secret1");
            c.Click("PopViewManager/RegisterPop/registerAndLoginBtn");
            Assert.True(c.Until(() => PlayerPrefs.GetString("Account") == account), "the register reply stores the account");
            if (setup != null)
                lock (c.Server.World) setup(c.Server.World.Accounts[account], c.Server.World);
            c.Click("LoginManager/enterGameBtn");
            c.UntilShown("LoginManager/roleSelectionManager/createRoleBtn", 20000);
            c.Type("LoginManager/roleSelectionManager/nameInput", account);
            c.Click("LoginManager/roleSelectionManager/createRoleBtn");
            return c;
        }

        /// <summary>A typed command, as the Player applies it.</summary>
        public string Run(string command)
        {
            return Player.Boot.Run(command);
        }

        /// <summary>Runs frames until the condition holds (the server answers over real time).</summary>
        public bool Until(Func<bool> condition, int timeoutMs = 8000)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < timeoutMs)
            {
                if (condition()) return true;
                UnityEngine.EngineRuntime.Step(1);
                Thread.Sleep(1);
            }
            return condition();
        }

        /// <summary>Runs frames until `show` prints the text.</summary>
        public string UntilShown(string text, int timeoutMs = 8000)
        {
            string screen = null;
            Until(() => (screen = Run("show")).Contains(text), timeoutMs);
            Assert.Contains(text, screen);
            return screen;
        }

        public void Click(string path)
        {
            Assert.StartsWith("clicked", Run("click " + path));
        }

        public void Type(string path, string text)
        {
            Assert.StartsWith("typed", Run("type " + path + " " + text));
        }

        public void Dispose()
        {
            Server.Stop();
            if (UnitySocket.clientSocket != null)
            {
                UnitySocket.clientSocket.Close();
                UnitySocket.clientSocket = null;
            }
            try { Directory.Delete(mDataRoot, true); } catch (IOException) { }
        }
    }
}
