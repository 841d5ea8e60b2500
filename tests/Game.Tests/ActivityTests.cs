using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    /// <summary>H: the activity hub and its activities.</summary>
    public class ActivityTests
    {
        readonly ITestOutputHelper mOut;
        public ActivityTests(ITestOutputHelper output) { mOut = output; }
        const string Plot = "PopViewManager/PlotPanel/";

        [Fact]
        public void Explore()
        {
            var err = new System.IO.StringWriter(); Console.SetError(err);
            try {
            using (Client c = ArenaTests.InLobbyAt("plot01", 10))
            {
                c.Click("LobbyManager/PlotBtn");
                c.Until(() => false, 1500);
                mOut.WriteLine("===== H1");
                mOut.WriteLine(c.Run("show"));
                c.Click(Plot + "fGrid/plotBtn(Clone)/enterBtn");
                c.Until(() => false, 1000);
                mOut.WriteLine("===== H2a");
                mOut.WriteLine(c.Run("show"));
                c.Click(Plot + "closeBtn");
                c.Run("wait 20");
                c.Click(Plot + "fGrid/plotBtn(Clone)#2/enterBtn");
                c.Until(() => false, 1000);
                mOut.WriteLine("===== H3a");
                mOut.WriteLine(c.Run("show"));
                c.Click(Plot + "closeBtn");
                c.Run("wait 20");
                c.Click(Plot + "fGrid/plotBtn(Clone)#3/enterBtn");
                c.Until(() => false, 1000);
                mOut.WriteLine("===== H4a");
                mOut.WriteLine(c.Run("show"));
            }
            } finally { mOut.WriteLine("STDERR:\n" + err); }
        }
    }
}
