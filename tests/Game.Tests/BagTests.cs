/*
 * Drives the bag popup end to end: each test has a new user receive an item stack or gems on the
 * server side, opens the Kitbag from the Lobby, selects the entry, then taps the use, sell,
 * compose or gem-compose controls. Results are checked on both sides: the client's
 * KitBagDataManager lists through the Bag shortcut, the user's silver attribute, the client's hero
 * list, or the server's player through HeroTests.Me. After each click the test waits through
 * Client.Until or UntilShown, which run frames until a condition or some `show` text appears, so
 * the next step finds the popup it needs.
 */
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The bag.</summary>
    public class BagTests
    {
        /// <summary>
        /// The getter runs on every access, so assertions inside Until lambdas see the bag lists as
        /// replies change them.
        /// </summary>
        static KitBagDataManager Bag { get { return Singleton<UserDataManager>.Instance.mKitBagDataManager; } }

        /// <summary>A new user gets the item on the server (pushed as a reward is), opens the bag and picks the item.</summary>
        static Client BagWith(string account, int itemId, int num)
        {
            Client c = Client.NewUserInLobby(account);
            // Both sides are given the same stack: the server player's Items entry is set to num,
            // and the returned KIT_BAG_ITEM_CHANGE message carries the same id and count, so a
            // later use or sale on the server finds what the client shows.
            HeroTests.Give(c, p => { p.Items[itemId] = num; return new Msg(Opcodes.KIT_BAG_ITEM_CHANGE).I(1).I(itemId, num, 0); });
            c.Click("LobbyManager/menuScrollView/KitbagBtn");
            c.Run("wait 10");
            // Slot paths carry a varying Bag\d segment, so the path is found by matching the
            // `show` dump, and the first match is clicked.
            c.Click(System.Text.RegularExpressions.Regex.Match(c.Run("show"), @"PopViewManager/KitbagPop/Bag\d/Prefab\(Clone\)").Value);
            c.Run("wait 2");
            return c;
        }

        [Fact]
        public void UseASilverBag()
        {
            using (Client c = BagWith("e1bagger", 10001, 3))
            {
                // Silver is read before use so the check below measures only this use; the
                // expected +200 is two bags at 100 each.
                int silver = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER);
                c.Click("PopViewManager/KitbagPop/UseBtn");
                // Three bags: the quantity popup asks how many (the item's rule reward sizes it); two are used.
                c.UntilShown("PopViewManager/UsePop/Num \"1\"");
                c.Run("wait 2");
                c.Click("PopViewManager/UsePop/Add");
                c.UntilShown("PopViewManager/UsePop/Num \"2\"");
                c.Click("PopViewManager/UsePop/Confirm");
                // Three bags less the two used leaves tNum 1.
                Assert.True(c.Until(() => Bag.mItemDataList[10001].tNum == 1), "two bags are used");
                Assert.Equal(silver + 200, UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER));
                c.Run("wait 5");
            }
        }

        [Fact]
        public void SellAnItem()
        {
            using (Client c = BagWith("e2bagger", 10002, 2))
            {
                int silver = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER);
                c.Click("PopViewManager/KitbagPop/SellBtn");
                // The price label shows 10 for one item; the path must match the hierarchy name
                // exactly as spelled.
                c.UntilShown("PopViewManager/SellPop/pirce \"10\"");
                c.Run("wait 2");
                c.Click("PopViewManager/SellPop/AddBtn");
                // One press of Add raises the count from 1 to 2 of the 2 held, so the whole stack
                // is sold.
                c.UntilShown("PopViewManager/SellPop/NumText \"2/2\"");
                c.Click("PopViewManager/SellPop/confirmBtn");
                // Selling the whole stack removes the key from mItemDataList rather than leaving a
                // zero count.
                Assert.True(c.Until(() => !Bag.mItemDataList.ContainsKey(10002)), "the items leave the bag");
                // Paid the price the panel showed, for each one sold.
                Assert.True(c.Until(() => UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER) == silver + 20), "sold for twice its price");
                c.Run("wait 5");
            }
        }

        [Fact]
        public void InspectAnItem()
        {
            using (Client c = BagWith("e4bagger", 10002, 1))
            {
                // The selection made in BagWith is enough for the item's detail text to show;
                // nothing else is clicked.
                c.UntilShown("恢复体力");
            }
        }

        [Fact]
        public void ComposeAHeroFromChips()
        {
            using (Client c = BagWith("d9bagger", 11101, 20))
            {
                // The count is taken before composing, so +1 below shows exactly one hero was
                // added.
                int heroes = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList.Count;
                c.Click("PopViewManager/KitbagPop/ComposeBtn");
                c.Run("wait 5");
                // The compose button has no fixed path, so the HeroComposePosition component is
                // found in the scene and its button's path is built by HeroTests.PathOf.
                HeroComposePosition pos = (HeroComposePosition)Object.FindObjectOfType(typeof(HeroComposePosition));
                c.Click(HeroTests.PathOf(pos.ComposeBtn));
                Assert.True(c.Until(() => Singleton<UserDataManager>.Instance.heroDataManager.heroDataList.Count == heroes + 1), "the new hero arrives");
                // The server side is checked too: the player from HeroTests.Me holds a hero with
                // ProId 1101, the hero composed from item 11101.
                Assert.Contains(HeroTests.Me(c).Heroes.Values, h => h.ProId == 1101);
                c.Run("wait 5");
            }
        }

        [Fact]
        public void ComposeTwoGemsIntoTheNextLevel()
        {
            using (Client c = Client.NewUserInLobby("e3bagger"))
            {
                // Gems go through the gem list and KIT_BAG_GEM_CHANGE instead; the two of 30002
                // are what the compose view later shows as 2/2.
                HeroTests.Give(c, p => { p.Gems[30002] = 2; return new Msg(Opcodes.KIT_BAG_GEM_CHANGE).I(1).I(30002, 0, 2); });
                c.Click("LobbyManager/menuScrollView/KitbagBtn");
                c.Run("wait 10");
                c.Click("PopViewManager/KitbagPop/GemCompose");
                // It opens on the attack gems; a tap on the blood gem in the bag turns the list to its kind.
                c.UntilShown("PopViewManager/GemCompose/ComposeDes/GemAfterName \"攻击宝石\"");
                // Clicks the first icon in the gem bag grid, which the test expects to be the
                // 30002 stack.
                c.Click("PopViewManager/GemCompose/bagGrid/IconPrefab(Clone)");
                c.UntilShown("PopViewManager/GemCompose/ComposeDes/GemBeforeNum \"2/2\"");
                c.Click("PopViewManager/GemCompose/btn");
                // Success shows on two keys: 30004 appears, and 30002 is gone because both source
                // gems are used up.
                Assert.True(c.Until(() => Bag.mGemDataList.ContainsKey(30004)), "the level-2 gem arrives");
                Assert.False(Bag.mGemDataList.ContainsKey(30002));
                c.Run("wait 5");
            }
        }
    }
}
