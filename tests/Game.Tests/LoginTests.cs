using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>A: account, server, session.</summary>
    public class LoginTests
    {
        [Fact]
        public void NewUserRegistersAndReachesTheLobbyWithTheServersData()
        {
            using (Client c = Client.NewUserInLobby("player01"))
            {
                string screen = c.Run("show");
                Assert.Contains("LobbyManager/nameLabel \"player01\"", screen);
                Assert.Contains("LobbyManager/muscleLabel \"60/60\"", screen);
            }
        }
    }
}
