// Stand-in for the game server (plain: not the real game's rules): login, server list and the enter-game burst.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Handlers
    {
        private bool Login(Req r)
        {
            switch (r.Op)
            {
                case Opcodes.LOGIN:
                    {
                        string account = r.S(), pwd = r.S();
                        Player p;
                        if (!W.Accounts.TryGetValue(account, out p))
                        {
                            Ack(r.Op, Err.AccountNotExist);
                        }
                        else if (p.Pwd != pwd)
                        {
                            Ack(r.Op, Err.PwdWrong);
                        }
                        else
                        {
                            Reply(LoginMsg(r.Op, p));
                        }
                        return true;
                    }
                case Opcodes.REGISTER_ACCOUNT:
                    {
                        string account = r.S(), pwd = r.S();
                        if (account.Length == 0 || W.Accounts.ContainsKey(account))
                        {
                            Ack(r.Op, Err.AccountExist);
                        }
                        else
                        {
                            Player np = W.Create(account, pwd);
                            np.NeedRole = true;
                            Reply(LoginMsg(r.Op, np));
                        }
                        return true;
                    }
                case Opcodes.LOGIN_91:
                case Opcodes.LOGIN_UC:
                case Opcodes.LOGIN_PLAT_BY_TYPE:
                    {
                        // 平台登录：平台账号即本服账号，第一次登录时建号（登录服替身，不涉及付费）
                        string prefix = r.Op == Opcodes.LOGIN_PLAT_BY_TYPE ? "plat" + r.I() : r.Op.ToString();
                        string account = prefix + "_" + r.S();
                        Player p;
                        if (!W.Accounts.TryGetValue(account, out p))
                        {
                            p = W.Create(account, string.Empty);
                        }
                        Reply(LoginMsg(r.Op, p));
                        return true;
                    }
                case Opcodes.GET_RECOMMEND_SERVER:
                    {
                        r.S();
                        Msg m = new Msg(r.Op);
                        ServerData(m.I(1));
                        ServerData(m.I(1));
                        m.I(1, 1).S(T.Url).I(1, 1).S(T.Url);
                        Reply(m);
                        return true;
                    }
                case Opcodes.ENTER_GAME:
                    {
                        string account = r.S(), pwd = r.S();
                        r.I();
                        Player p;
                        if (!W.Accounts.TryGetValue(account, out p))
                        {
                            Ack(r.Op, Err.AccountNotExist);
                        }
                        else if (p.Pwd != pwd)
                        {
                            Ack(r.Op, Err.PwdWrong);
                        }
                        else
                        {
                            mSession.Player = p;
                            Reply(new Msg(p.NeedRole ? Opcodes.USER_NEED_CREATE_ROLE : r.Op));
                        }
                        return true;
                    }
                case Opcodes.USER_ENTER_LOBBY:
                    {
                        // 断线重连时客户端直接发这条（不先 ENTER_GAME），按账号认人
                        Player p;
                        if (W.Accounts.TryGetValue(r.S(), out p))
                        {
                            mSession.Player = p;
                        }
                        if (P == null)
                        {
                            Ack(r.Op, Err.AccountNotExist);
                        }
                        else
                        {
                            EnterGame();
                        }
                        return true;
                    }
                case Opcodes.KEEP_ALIVE:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 登录回复：账号、密码、上次的服务器(本服)、版本与表地址
        /// </summary>
        private Msg LoginMsg(Opcodes op, Player p)
        {
            Msg m = new Msg(op).S(p.Account).S(p.Pwd);
            ServerData(m);
            return m.I(1).S(T.Url).S(string.Empty).S(string.Empty).I(1);
        }

        /// <summary>
        /// ServerData：id, ip, 端口, 名字, 表版本, 状态图, 表地址
        /// </summary>
        private void ServerData(Msg m)
        {
            m.I(1).S("127.0.0.1").I(mSession.Server.Port).S("本地服").I(1).S("server_new").S(T.Url);
        }

        /// <summary>
        /// 进入游戏：大厅要的初始化消息，顺序同 protocol.md §5.3，最后 USER_ENTER_GAME
        /// </summary>
        private void EnterGame()
        {
            Player p = P;
            Push(new Msg(Opcodes.TIME_SYNC).I(World.Now));
            Push(new Msg(Opcodes.USER_INFO).S(p.Nick).I(p.UserId, 0).S(TeacherNick()).I(p.Country, p.IsGetPayFirstReward, p.IsOpenAutoBattle, p.BattleSpeedLv));
            Push(AttrMsg(Opcodes.USER_ATTR_INIT, p.Attrs.Keys, true));
            Push(new Msg(Opcodes.USER_BASE_INFO).I(p.BanneretProId));
            Push(RankerMsg(Opcodes.RANKER_INIT, p));
            Push(HeroMsg(Opcodes.HERO_INIT, p.Heroes.Values));
            Push(ItemMsg(Opcodes.KIT_BAG_ITEM_INIT, p.Items.Keys));
            Push(GemMsg(Opcodes.KIT_BAG_GEM_INIT, p, p.Gems.Keys));
            Push(EquipMsg(Opcodes.KIT_BAG_EQUIP_INIT, p.Equips.Values));
            Push(SeatMsg(Opcodes.TROOP_SEAT_INIT, p));
            Push(FloorMsg(Opcodes.FLOOR_INIT, p.Floors.Keys));
            Push(CdMsg(Opcodes.FLOOR_CD_INIT, p.Cds.Keys));
            Push(GateMsg(Opcodes.GATE_INIT));
            Push(ChapterMsg(Opcodes.GATE_CHAPTER_INIT));
            Push(EliteMsg(Opcodes.ELITE_INIT, p.Elites.Keys));
            Push(WineMsg());
            Push(PairsMsg(Opcodes.SHOP_INIT, AllIds("ShopPro", p.ShopBought)));
            Push(PairsMsg(Opcodes.SYSTEM_MAIL_INIT, p.SystemMails));
            Push(MailMsg(Opcodes.MAIL_INIT, p.Mails));
            Push(new Msg(Opcodes.PAY_INIT).I(0));
            // 单笔、累计充值奖励：每档都列出，未充值(次数 0、未领 0)
            Push(PairsMsg(Opcodes.PAY_ONE_REWARD_INIT, AllIds("PayOneRewardPro", new Dictionary<int, int>())));
            Push(PairsMsg(Opcodes.PAY_SUM_REWARD_INIT, AllIds("PaySumRewardPro", new Dictionary<int, int>())));
            Push(new Msg(Opcodes.MONTH_CARD_INIT).I(0, 0));
            Push(IdsMsg(Opcodes.ACTIVITY_OPEN_INFO, T.Ids("ActivityPro")));
            Push(AdvanceMsg(Opcodes.ADVANCE_INIT, p.Advance.Keys));
            Push(ListMsg(Opcodes.DEVIL_INIT, p.Devils));
            Push(TreasureMsg(p.Treasures.Keys));
            Push(new Msg(Opcodes.TREASURE_REWARD_INIT).I(0));
            Push(StudentMsg(Opcodes.SET_STUDENT_INIT));
            Push(TaskMainMsg(Opcodes.TASK_MAIN_INIT));
            Push(ListMsg(Opcodes.TASK_DAILY_INIT, TaskDaily()));
            Push(new Msg(Opcodes.TASK_DAILY_ITEM_USE_INIT).I(0));
            Push(PairsMsg(Opcodes.SECRET_SHOP_INIT, AllIds("SecretShopPro", p.SecretBought)));
            Push(PairsMsg(Opcodes.PRESTIGE_SHOP_INIT, AllIds("PrestigeShopPro", p.PrestigeBought)));
            Push(ListMsg(Opcodes.ONLINE_REWARD_INIT, OnlineRewards()));
            Push(new Msg(Opcodes.NEW_REWARD_INIT).I(p.NewRewardId, p.IsGetNewReward));
            Push(ListMsg(Opcodes.LUCKY_BOX_INIT, LuckyBoxes()));
            Push(IdsMsg(Opcodes.ILLUSTRACTIONS_INIT, Illustrations()));
            Push(StarSoulMsg(Opcodes.STAR_SOUL_INIT, p));
            Push(new Msg(Opcodes.GUIDE_INIT).I(p.GuideId, p.GuideFinish));
            Push(PairsMsg(Opcodes.GOLD_EXCHANGE_INTI, AllIds("GoldExchangePro", p.GoldExchangeBought)));
            Push(PairsMsg(Opcodes.FEATURE_ENTER_INIT, p.Features));
            Reply(new Msg(Opcodes.USER_ENTER_LOBBY));
        }

        private string TeacherNick()
        {
            Player t = W.FindUser(P.TeacherUserId);
            return t != null ? t.Nick : string.Empty;
        }

        /// <summary>
        /// 表里的每个 id 及其已买次数
        /// </summary>
        private SortedDictionary<int, int> AllIds(string table, IDictionary<int, int> bought)
        {
            SortedDictionary<int, int> dic = new SortedDictionary<int, int>();
            foreach (int id in T.Ids(table))
            {
                int n;
                bought.TryGetValue(id, out n);
                dic[id] = n;
            }
            return dic;
        }

        private Msg StudentMsg(Opcodes op)
        {
            return StudentMsg(op, P.Students.Keys);
        }

        private Msg StudentMsg(Opcodes op, IEnumerable<int> ids)
        {
            List<Player> list = ids.Select(id => W.FindUser(id)).Where(s => s != null).ToList();
            Msg m = new Msg(op).I(list.Count);
            foreach (Player s in list) m.I(s.UserId).S(s.Nick).I(s.Attr(AttrType.ATTR_LV), P.Students[s.UserId], s.Attr(AttrType.ATTR_HEAD_IMG_ID));
            return m;
        }

        /// <summary>
        /// 主线任务：每个类型一条（第一条未领的）
        /// </summary>
        private Msg TaskMainMsg(Opcodes op)
        {
            foreach (string[] row in T.Rows("TaskMainPro"))
            {
                int type = Tables.Int(row, 1);
                if (!P.TaskMain.ContainsKey(type))
                {
                    P.TaskMain[type] = new int[] { Tables.Int(row, 0), 0, 0 };
                }
            }
            return ListMsg(op, P.TaskMain);
        }

        private SortedDictionary<int, int[]> TaskDaily()
        {
            foreach (int id in T.Ids("TaskDailyPro"))
            {
                if (!P.TaskDaily.ContainsKey(id)) P.TaskDaily[id] = new int[2];
            }
            return P.TaskDaily;
        }

        /// <summary>
        /// 每日任务的计数：客户端 TaskDailyData.GetProcessStr 按类型读的每日属性（下标为 TaskDailyTypeEnum）
        /// </summary>
        private static readonly AttrType[] DailyTaskAttrs =
        {
            0, AttrType.ATTR_DAILY_ELITE_WIN_NUM, AttrType.ATTR_DAILY_ARENA_ATK_NUM, AttrType.ATTR_DAILY_PLUNDER_ATK_NUM, AttrType.ATTR_DAILY_EQUIP_LV_UP_NUM,
            AttrType.ATTR_DAILY_BUILD_LV_UP_NUM, AttrType.ATTR_DAILY_ACTIVITY_JOIN_NUM, 0, AttrType.ATTR_DAILY_ITEM_BOX_USE_NUM, 0, AttrType.ATTR_DAILY_GATE_WIN_NUM,
        };

        /// <summary>
        /// 任务做到就可领：每日任务的计数达到 TaskDailyPro 的值；主线任务达到 TaskMainPro 末列的目标（等级、打过的关卡）。
        /// 每个请求之后查一次，变了的推 TASK_DAILY_CHANGE / TASK_MAIN_CHANGE
        /// </summary>
        private void UpdateTasks()
        {
            SortedDictionary<int, int[]> daily = new SortedDictionary<int, int[]>();
            foreach (KeyValuePair<int, int[]> kv in TaskDaily())
            {
                string[] row = T.Row("TaskDailyPro", kv.Key);
                int type = Tables.Int(row, 1), target = Tables.Int(Tables.Str(row, 8).Split('|'), 0);
                int count = type < DailyTaskAttrs.Length && DailyTaskAttrs[type] != 0 ? P.Attr(DailyTaskAttrs[type]) : 0;
                if (kv.Value[0] == 0 && target > 0 && count >= target)
                {
                    kv.Value[0] = 1;
                    daily[kv.Key] = kv.Value;
                }
            }
            if (daily.Count > 0) Push(ListMsg(Opcodes.TASK_DAILY_CHANGE, daily));

            TaskMainMsg(Opcodes.TASK_MAIN_CHANGE);   // 补齐每个类型的当前任务
            SortedDictionary<int, int[]> main = new SortedDictionary<int, int[]>();
            foreach (KeyValuePair<int, int[]> kv in P.TaskMain)
            {
                int target = Tables.Int(T.Row("TaskMainPro", kv.Value[0]), 5);
                bool done = kv.Key == (int)TaskMainTypeEnum.TASK_MAIN_TYPE_USER_LV ? P.Attr(AttrType.ATTR_LV) >= target
                    : kv.Key == (int)TaskMainTypeEnum.TASK_MAIN_TYPE_GATE_ID && P.GateStars.ContainsKey(target);
                if (kv.Value[1] == 0 && kv.Value[2] == 0 && target > 0 && done)
                {
                    kv.Value[1] = 1;
                    main[kv.Key] = kv.Value;
                }
            }
            if (main.Count > 0) Push(ListMsg(Opcodes.TASK_MAIN_CHANGE, main));
        }

        private SortedDictionary<int, int[]> OnlineRewards()
        {
            foreach (string[] row in T.Rows("OnlineRewardPro"))
            {
                int id = Tables.Int(row, 0);
                if (!P.OnlineRewards.ContainsKey(id)) P.OnlineRewards[id] = new int[] { 0, World.Now + Tables.Int(row, 1) };
            }
            return P.OnlineRewards;
        }

        private SortedDictionary<int, int[]> LuckyBoxes()
        {
            foreach (string[] row in T.Rows("LuckyBoxPro"))
            {
                int id = Tables.Int(row, 0);
                if (!P.LuckyBoxes.ContainsKey(id)) P.LuckyBoxes[id] = new int[2];   // 今日已用免费次数、上次免费抽的时间
            }
            return P.LuckyBoxes;
        }

        /// <summary>
        /// 图鉴：拥有过的武将名 id
        /// </summary>
        private List<int> Illustrations()
        {
            foreach (Hero h in P.Heroes.Values)
            {
                int nameId = Tables.Int(T.Row("HeroPro", h.ProId), 35);
                if (T.Has("HeroNamePro", nameId)) P.Illustrations[nameId] = 1;
            }
            return P.Illustrations.Keys.ToList();
        }

        private Msg AdvanceMsg(Opcodes op, IEnumerable<int> eliteIds)
        {
            List<int> list = eliteIds.ToList();
            Msg m = new Msg(op).I(list.Count);
            foreach (int id in list) m.I(P.Advance[id][0], id, P.Advance[id][1]);
            return m;
        }
    }
}
