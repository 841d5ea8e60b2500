/*
 * Exercises the mall, the mystery shop, the tavern draws and the key chest through the lobby UI,
 * checking purchase counts, draw results and bag contents on the client singleton and on the
 * server's account. Shown here polls the show dump itself and then asserts the text, so a timeout
 * fails with the last screen seen. One test edits a shop display object's table fields directly to
 * reach each limit message without needing a matching user. Each test owns its Client in a using
 * block.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Shops and gacha (the tavern's HeroWine has no script in src/ that opens it).</summary>
    public class ShopTests
    {
        /// <summary>
        /// Path prefixes of the pop-up panels, each ending in a slash so child names can be
        /// appended.
        /// </summary>
        const string Mall = "PopViewManager/MallPanel/";
        const string Wine = "PopViewManager/WinePanel/";
        const string Chest = "PopViewManager/LuckyBoxPanel/";

        static string Shown(Client c, string text, int timeoutMs = 8000)
        {
            string screen = null;
            // The lambda assigns screen on every poll, so when Until returns, screen holds the
            // last dump whether or not the text appeared; Until's result is ignored in favour of
            // Assert.Contains, which then reports that dump.
            c.Until(() => (screen = c.Run("show")).Contains(text), timeoutMs);
            Assert.Contains(text, screen);
            c.Run("wait 2");   // the new objects start before the next click
            return screen;
        }

        static UserDataManager Data { get { return Singleton<UserDataManager>.Instance; } }

        [Fact]
        public void BuyingInTheMallCountsTowardsItsLimit()
        {
            using (Client c = Client.NewUserInLobby("shop0001"))
            {
                c.Click("LobbyManager/menuScrollView/MallBtn");
                // The clone marked #4 is the item this test buys; its name is checked first so the
                // click lands on the right goods.
                Shown(c, Mall + "propsGrid/propsCom(Clone)#4/comName \"体力丹\"");
                c.Click(Mall + "propsGrid/propsCom(Clone)#4/buyBtn");
                // The quantity input starts at 1, so confirming buys a single item.
                Shown(c, "PopViewManager/BuyEnsurePanel/numInput [input] \"1\"");
                c.Click("PopViewManager/BuyEnsurePanel/buyBtn");
                Shown(c, "购买成功");
                Shown(c, Mall + "propsGrid/propsCom(Clone)#4/limit \"购买次数:1/5\"");
                // Entry 1 of the server's ShopBought records the one purchase.
                Assert.Equal(1, c.Server.World.Accounts["shop0001"].ShopBought[1]);
            }
        }

        [Fact]
        public void MaxBuysNoMoreThanTheMoneyAndTheLimitAllow()
        {
            using (Client c = Client.NewUserInLobby("shop0002", (p, w) => p.SetAttr(AttrType.ATTR_SILVER, 2000)))
            {
                c.Click("LobbyManager/menuScrollView/MallBtn");
                // 青铜剑 costs 1000 silver, five may be bought: 2000 silver buy two (the user's 1000 gold would buy one).
                Shown(c, Mall + "propsGrid/propsCom(Clone)#2/comName \"青铜剑\"");
                c.Click(Mall + "propsGrid/propsCom(Clone)#2/buyBtn");
                // A fixed wait, not a Shown check, lets the buying popup open before MaxBtn is
                // tapped.
                c.Run("wait 5");
                c.Click("PopViewManager/BuyEnsurePanel/MaxBtn");
                Shown(c, "PopViewManager/BuyEnsurePanel/numInput [input] \"2\"");
                // 体力丹 costs 10: the limit of five binds first.
                c.Click("PopViewManager/BuyEnsurePanel/GrayBagd");
                c.Run("wait 5");
                c.Click(Mall + "propsGrid/propsCom(Clone)#4/buyBtn");
                c.Run("wait 5");
                c.Click("PopViewManager/BuyEnsurePanel/MaxBtn");
                // 2000 silver at 10 each would buy 200, so the limit of 5 is the smaller and fills
                // the input.
                Shown(c, "PopViewManager/BuyEnsurePanel/numInput [input] \"5\"");
            }
        }

        [Fact]
        public void ShopGoodsAreGatedByLevelVipAndBuyCount()
        {
            using (Client c = Client.NewUserInLobby("shop0003"))
            {
                // The VIP-controlled pack allows none at VIP 0, and its button is off.
                c.Click("LobbyManager/menuScrollView/MallBtn");
                Shown(c, Mall + "giftGrid/propsCom(Clone)/limit \"[ff0000]购买次数:0/0\"");
                // Asserts on the UIButton component itself rather than on the screen dump.
                Assert.False(GameObject.Find("PopViewManager/MallPanel/giftGrid/propsCom(Clone)/buyBtn").GetComponent<UIButton>().isEnabled);
                // A tap on the button that is off reaches nothing: no buying popup.
                c.Click(Mall + "giftGrid/propsCom(Clone)/buyBtn");
                c.Run("wait 5");
                Assert.DoesNotContain("BuyEnsurePanel", c.Run("show"));

                // Builds a display object from shop table entry 1 and edits its mShopPro fields so
                // that each branch of GetLimitStr can be reached.
                ShopShowData wine = Data.mShopDataManager.CreateShopShowData(Data.downLoadDataManager.mShopProList[1]);
                wine.mShopPro.tUserLvLimit = 5;
                // A level requirement of 5 gives the red level message and hides the buy button.
                Assert.Equal("[ff0000]等级达到5后可以购买", wine.GetLimitStr());
                Assert.False(wine.IsNeedShowBuyBtn());
                wine.mShopPro.tUserLvLimit = 0;
                wine.mShopPro.tVipLv = 1;
                // With the level requirement cleared, a VIP requirement of 1 gives the VIP-level
                // message.
                Assert.Equal("[ff0000]vip等级达到1可以购买", wine.GetLimitStr());
                wine.mShopPro.tVipLv = 0;
                int limit = wine.mShopPro.tBuyLimit;
                wine.mShopPro.tBuyLimit = 0;
                // A buy limit of 0 gives the insufficient-VIP message and hides the button,
                // matching the gift pack shown as 0/0 at VIP 0.
                Assert.Equal("[ff0000]VIP等级不足", wine.GetLimitStr());
                Assert.False(wine.IsNeedShowBuyBtn());
                // Only the buy limit is put back to its saved value; the level and VIP fields are
                // left at 0.
                wine.mShopPro.tBuyLimit = limit;
            }
        }

        [Fact]
        public void AMysteryShopPurchaseShowsAsBoughtAndLandsInTheBag()
        {
            const string Store = "PopViewManager/StorePanel/";
            using (Client c = Client.NewUserInLobby("shop0007"))
            {
                // The mystery shop opens from a building's menu rather than from the lobby's
                // scroll menu.
                LobbyTests.Tap(c, "GameSceneManager/501Floor");
                Shown(c, "GameSceneManager/501Floor/Menu/threeBtn/BtnTips2/tipsName \"神秘商店\"");
                c.Click("GameSceneManager/501Floor/Menu/threeBtn/BtnTips2");
                Shown(c, Store + "goodsGrid/goodsObj(Clone)/nameLab \"星魂石\"");
                // The refresh time label must hold some text once the shop is shown.
                Assert.NotEqual("", GameObject.Find(Store + "refreshTimeLab").GetComponent<UILabel>().text);
                c.Click(Store + "goodsGrid/goodsObj(Clone)");
                Shown(c, Store + "buyTips/goodsName \"星魂石\"");
                c.Click(Store + "buyTips/buyBtn");
                string screen = Shown(c, Store + "goodsGrid/goodsObj(Clone)/tips \"已购买\"");
                Assert.DoesNotContain(Store + "buyTips", screen);
                // Only the first goods shows as bought; the second has no tips object in the dump.
                Assert.DoesNotContain(Store + "goodsGrid/goodsObj(Clone)#2/tips", screen);
                // Five of item 10003 are expected in the bag after this purchase.
                Assert.Equal(5, Data.mKitBagDataManager.GetGoodsNum(TableType.TABLE_TYPE_NORMA_ITEM, 10003));
                c.Click(Store + "closeBtn");
                Assert.True(c.Until(() => !c.Run("show").Contains(Store)), "the shop closes");
            }
        }

        [Fact]
        public void ANewUserHasTheSilverBoxsFiveFreeDrawsAndADrawUsesOne()
        {
            using (Client c = Client.NewUserInLobby("shop0008"))
            {
                c.Click("LobbyManager/menuScrollView/WineBtn");
                // The first box clone starts with all five of its free draws.
                Shown(c, Wine + "gird/box(Clone)/freeCD \"免费次数:5/5\"");
                c.Click(Wine + "gird/box(Clone)/onceBtn");
                // The free draw starts its cooldown (LuckyBoxPro: 600 s).
                Shown(c, Wine + "gird/box(Clone)/freeCD \"00:09:");
                // Element [0] of the server's entry for box 1 counts the one draw used.
                Assert.Equal(1, c.Server.World.Accounts["shop0008"].LuckyBoxes[1][0]);
            }
        }

        [Fact]
        public void OneDrawFromTheGoldBoxUsesTheDailyFreeDraw()
        {
            using (Client c = Client.NewUserInLobby("shop0004"))
            {
                c.Click("LobbyManager/menuScrollView/WineBtn");
                // The second box clone, the gold box, offers its daily draw for free.
                Shown(c, Wine + "gird/box(Clone)#2/freePrice \"免费\"");
                c.Click(Wine + "gird/box(Clone)#2/onceBtn");
                Shown(c, Wine + "chostPanel/AgainLab \"再抽一次\"");
                // Once the free draw is used the single-draw price shows 100.
                Shown(c, Wine + "gird/box(Clone)#2/freePrice \"100\"");
                // One draw yields one card, and it is a hero.
                Assert.Single(Data.mLuckyBoxDataManager.mRewardGoodProList);
                Assert.Equal(TableType.TABLE_TYPE_HERO, Data.mLuckyBoxDataManager.mRewardGoodProList[0].mCard.GetTableType());
            }
        }

        [Fact]
        public void TenDrawsBringTenCardsAndGoldIsCheckedFirst()
        {
            // Seeds 800 gold, below the 900 a ten-draw from the gold box costs.
            using (Client c = RewardTests.InLobby("shop0005", (p, w) => p.SetAttr(AttrType.ATTR_GOLD, 800)))
            {
                c.Click("LobbyManager/menuScrollView/WineBtn");
                Shown(c, Wine + "gird/box(Clone)#2/tenPrice \"900\"");
                c.Click(Wine + "gird/box(Clone)#2/tenBtn");
                // 900 is more than 800, so the client refuses with this message and no draw
                // happens; the reward list stays empty.
                Shown(c, "需要元宝 900,当前元宝 800");
                Assert.Empty(Data.mLuckyBoxDataManager.mRewardGoodProList);
                // The first box clone's ten-draw goes through with the new user's own funds.
                c.Click(Wine + "gird/box(Clone)/tenBtn");
                Shown(c, Wine + "chostPanel/AgainLab \"再抽十次\"");
                Assert.Equal(10, Data.mLuckyBoxDataManager.mRewardGoodProList.Count);
            }
        }

        [Fact]
        public void AKeyBoughtOpensTheChestOnTheServersPick()
        {
            using (Client c = Client.NewUserInLobby("shop0006"))
            {
                c.Click("LobbyManager/menuScrollView/LuckyBoxBtn");
                Shown(c, Chest + "chestGrid/chestPrefab(Clone)/enterLab \"进入\"");
                c.Click(Chest + "chestGrid/chestPrefab(Clone)/enterBtn");
                // A new user holds no keys.
                Shown(c, Chest + "mLuckGame/keyNumLab \"剩余铜钥匙：0\"");
                // Without a key the wheel asks to buy one.
                c.Click(Chest + "mLuckGame/startBtn");
                Shown(c, "铜钥匙不足");
                // AddBtn opens the shared buying popup for the key.
                c.Click(Chest + "mLuckGame/AddBtn");
                Shown(c, "PopViewManager/BuyEnsurePanel/nameLab \"铜钥匙\"");
                c.Click("PopViewManager/BuyEnsurePanel/buyBtn");
                Shown(c, Chest + "mLuckGame/keyNumLab \"剩余铜钥匙：1\"");
                c.Click(Chest + "mLuckGame/startBtn");
                // The longer 20 s timeout covers the wheel's turn before the count drops.
                Shown(c, Chest + "mLuckGame/keyNumLab \"剩余铜钥匙：0\"", 20000);
                // The box index and the item in the bag come from the server's pick: box 1 and one
                // of item 10001.
                Assert.Equal(1, Data.mItemBoxDataManager.mItemBoxOpenMsg.mBoxIndex);
                Assert.Equal(1, Data.mKitBagDataManager.GetGoodsNum(TableType.TABLE_TYPE_NORMA_ITEM, 10001));
            }
        }

        [Fact]
        public void AWheelClosedWhileItTurnsTurnsAgainOnTheNextKey()
        {
            // Seeds two of item 10005 on the server, the keys the label counts as 2.
            using (Client c = Client.NewUserInLobby("shop0007", (p, w) => p.Items[10005] = 2))
            {
                c.Click("LobbyManager/menuScrollView/LuckyBoxBtn");
                Shown(c, Chest + "chestGrid/chestPrefab(Clone)/enterLab \"进入\"");
                c.Click(Chest + "chestGrid/chestPrefab(Clone)/enterBtn");
                Shown(c, Chest + "mLuckGame/keyNumLab \"剩余铜钥匙：2\"");
                c.Click(Chest + "mLuckGame/startBtn");
                // The wheel is closed straight after start, while it is still turning.
                c.Click(Chest + "mLuckGame/mCloseBtn");
                Shown(c, Chest + "chestGrid/chestPrefab(Clone)/enterLab \"进入\"");
                c.Click(Chest + "chestGrid/chestPrefab(Clone)/enterBtn");
                c.Run("wait 5");
                // No wait for the wheel to settle; the second start follows the reopen directly.
                c.Click(Chest + "mLuckGame/startBtn");
                // The server drops item 10005 from Items once both keys are used, so ContainsKey
                // turning false shows the second key opened the chest.
                Assert.True(c.Until(() => !c.Server.World.Accounts["shop0007"].Items.ContainsKey(10005)), "the second key opens the chest");
            }
        }
    }
}
