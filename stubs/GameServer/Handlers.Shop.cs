// Stand-in for the game server (plain: not the real game's rules): shops, rewards and the rest; payments stay unpaid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Handlers
    {
        #region 商店、抽奖、充值
        private bool Shop(Req r)
        {
            switch (r.Op)
            {
                case Opcodes.SHOP_BUY:
                    {
                        int id = r.I(), num = Math.Max(1, r.I());
                        string[] row = T.Row("ShopPro", id);
                        if (row == null)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        if (id == 999)
                        {
                            // 999 = 招募工匠：多一个建造队列
                            for (int i = 0; i < num; i++) HireBuilder();
                            Push(CdMsg(Opcodes.FLOOR_CD_CHANGE, P.Cds.Keys));
                        }
                        else
                        {
                            Give(new[] { new[] { Tables.Int(row, 1), Tables.Int(row, 2), num } });
                        }
                        int bought;
                        P.ShopBought.TryGetValue(id, out bought);
                        P.ShopBought[id] = bought + num;
                        Push(new Msg(Opcodes.SHOP_CHANGE).I(1, id, P.ShopBought[id]));
                        Reply(new Msg(r.Op).I(id));
                        return true;
                    }
                case Opcodes.SHOP_QUICK_BUY:
                    {
                        int id = r.I(), num = Math.Max(1, r.I());
                        string[] row = T.Row("QuickBuyPro", id);
                        if (row == null)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        Give(new[] { new[] { Tables.Int(row, 3), Tables.Int(row, 4), Tables.Int(row, 5) } }, num);
                        Reply(new Msg(r.Op).I(id));
                        return true;
                    }
                case Opcodes.SECRET_SHOP_ENTER:
                    {
                        // 下次自动刷新：今天还没到的第一个刷新时间；都过了就是明天的第一个
                        string now = DateTime.Now.ToString("HH:mm");
                        string[] next = T.Rows("SecretShopRefreshPro").FirstOrDefault(x => string.CompareOrdinal(Tables.Str(x, 1), now) > 0);
                        Push(PairsMsg(Opcodes.SECRET_SHOP_INIT, AllIds("SecretShopPro", P.SecretBought)));
                        Reply(new Msg(r.Op).I(next != null ? Tables.Int(next, 0) : T.FirstId("SecretShopRefreshPro"), next != null ? 0 : 1));
                        return true;
                    }
                case Opcodes.SECRET_SHOP_REFRESH_HAND:
                    P.SecretBought.Clear();
                    Push(PairsMsg(Opcodes.SECRET_SHOP_INIT, AllIds("SecretShopPro", P.SecretBought)));
                    Ack(r.Op);
                    return true;
                case Opcodes.SECRET_SHOP_BUY:
                case Opcodes.PRESTIGE_SHOP_BUY:
                    {
                        bool secret = r.Op == Opcodes.SECRET_SHOP_BUY;
                        int id = r.I(), num = secret ? 1 : Math.Max(1, r.I());
                        string[] row = T.Row(secret ? "SecretShopPro" : "PrestigeShopPro", id);
                        if (row == null)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        Give(Tables.Rewards(Tables.Str(row, secret ? 1 : 8)), num);
                        SortedDictionary<int, int> bought = secret ? P.SecretBought : P.PrestigeBought;
                        int n;
                        bought.TryGetValue(id, out n);
                        bought[id] = n + num;
                        if (!secret) Push(new Msg(Opcodes.PRESTIGE_SHOP_CHAGE).I(1, id, bought[id]));
                        Reply(new Msg(r.Op).I(id));
                        return true;
                    }
                case Opcodes.GOLD_EXCHANGE_BUY:
                    {
                        int id = r.I(), num = Math.Max(1, r.I());
                        string[] row = T.Row("GoldExchangePro", id);
                        if (row == null)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        // 每次得多少按客户端显示的 GoldExchangePro.GetNum(等级, 第几次)
                        GoldExchangePro pro = new GoldExchangePro(string.Join("\t", row));
                        int n, gain = 0;
                        P.GoldExchangeBought.TryGetValue(id, out n);
                        for (int i = 1; i <= num; i++) gain += pro.GetNum(P.Attr(AttrType.ATTR_LV), n + i);
                        AddAttr((AttrType)id, gain);
                        P.GoldExchangeBought[id] = n + num;
                        Push(new Msg(Opcodes.GOLD_EXCHANGE_CHANGE).I(1, id, P.GoldExchangeBought[id]));
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.LUCKY_BOX_GET_REWARD_ONE:
                case Opcodes.LUCKY_BOX_GET_REWARD_TEN:
                    {
                        int id = r.I();
                        int[] box;
                        List<int> heroIds = T.Rows("HeroPro").Where(x => Tables.Int(x, 15) == 1).Select(x => Tables.Int(x, 0)).ToList();
                        if (!LuckyBoxes().TryGetValue(id, out box) || heroIds.Count == 0)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        // 单抽免费：上次免费抽过了冷却，银两箱还要今日免费次数没用完；用掉一次（已用次数 +1），记下这次的时间
                        string[] pro = T.Row("LuckyBoxPro", id);
                        bool silver = Tables.Int(pro, 3) == (int)AttrType.ATTR_SILVER;
                        if (r.Op == Opcodes.LUCKY_BOX_GET_REWARD_ONE && box[1] + Tables.Int(pro, 6) <= World.Now && (!silver || box[0] < Tables.Int(pro, 7)))
                        {
                            box[0]++;
                            box[1] = World.Now;
                        }
                        // 不抽奖：依次给可招募的武将
                        int count = r.Op == Opcodes.LUCKY_BOX_GET_REWARD_TEN ? 10 : 1;
                        Msg m = new Msg(Opcodes.LUCKY_BOX_REWARD_DATA).I(count);
                        for (int i = 0; i < count; i++)
                        {
                            int heroProId = heroIds[(P.Heroes.Count + i) % heroIds.Count];
                            m.I((int)TableType.TABLE_TYPE_HERO, heroProId, 1, 0);
                        }
                        List<int[]> given = new List<int[]>();
                        for (int i = 0; i < count; i++) given.Add(new[] { (int)TableType.TABLE_TYPE_HERO, heroIds[(P.Heroes.Count + i) % heroIds.Count], 1 });
                        Give(given);
                        Push(m);
                        Push(ListMsg(Opcodes.LUCKY_BOX_CHANGE, new SortedDictionary<int, int[]> { { id, box } }));
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.PAY_GET_ORDER_ID:
                    {
                        // 平台充值：开出订单号(orderId, paymentProId, 价格)，付款由平台 SDK 答复，替身从不付款
                        int id = r.I();
                        string[] row = T.Row("PaymentPro", id);
                        if (row == null)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        Reply(new Msg(r.Op).I(P.NewId(), id, Tables.Int(row, 2)));
                        return true;
                    }
                case Opcodes.PAY_BUY:
                case Opcodes.PAY_FINISH_ORDER:
                case Opcodes.PAY_FIRST_GET_REWARD:
                case Opcodes.MONTH_CARD_GET_REWARD:
                case Opcodes.PAY_ONE_REWARD_GET:
                case Opcodes.PAY_SUM_GET_REWARD:
                    // 充值替身：从不付款，充值及其奖励都答未付
                    Ack(r.Op, Err.NotPaid);
                    return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// 战报：id, MailPro id, 发送者 id, 发送者昵称, 时间, 是否已阅, 5 个值, 2 个文字（空）
        /// </summary>
        private Msg MailMsg(Opcodes op, List<int[]> mails)
        {
            Msg m = new Msg(op).I(mails.Count);
            foreach (int[] mail in mails)
            {
                Player from = W.FindUser(mail[2]);
                m.I(mail[0], mail[1], mail[2]).S(from != null ? from.Nick : string.Empty).I(mail[3], mail[4], mail[5], mail[6], mail[7], mail[8], mail[9]).S(string.Empty).S(string.Empty);
            }
            return m;
        }

        /// <summary>
        /// 战报：竞技场、掠夺的防守方收到一封 MailPro 该类型的邮件（发送者为进攻方，5 个值），在线时推 MAIL_CHANGE
        /// </summary>
        private void BattleReport(Player defender, MailTypeEnum type, params int[] values)
        {
            string[] pro = T.Rows("MailPro").FirstOrDefault(x => Tables.Int(x, 1) == (int)type);
            if (pro == null) return;
            int[] mail = new int[10];
            new[] { defender.NewId(), Tables.Int(pro, 0), P.UserId, World.Now }.CopyTo(mail, 0);
            values.CopyTo(mail, 5);
            defender.Mails.Add(mail);
            Msg m = MailMsg(Opcodes.MAIL_CHANGE, new List<int[]> { mail });
            if (defender == P) Push(m);
            else foreach (Session s in mSession.Server.Sessions.Where(s => s.Player == defender)) s.Send(new[] { m });
        }

        #region 邮件、聊天、签到、设置、任务、星魂、礼包
        private bool Misc(Req r)
        {
            switch (r.Op)
            {
                case Opcodes.SYSTEM_MAIL_GET_REWARD:
                    {
                        int id = r.I();
                        if (!P.SystemMails.Remove(id))
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        Give(Tables.Rewards(Tables.Str(T.Row("SystemMailPro", id), 6)));
                        Reply(new Msg(r.Op).I(id));
                        return true;
                    }
                case Opcodes.MAIL_OPEN:
                    {
                        // 打开一类战报：这一类全部已阅（MailPro 第三列是显示类型）
                        int showType = r.I();
                        foreach (int[] mail in P.Mails.Where(m => Tables.Int(T.Row("MailPro", m[1]), 2) == showType)) mail[4] = 1;
                        return true;
                    }
                case Opcodes.CHAT_SAY:
                    {
                        int channel = r.I();
                        string text = r.S();
                        int msgId = ++W.ChatMsgId;
                        foreach (Session s in mSession.Server.Sessions.Where(s => s != mSession && s.Player != null))
                        {
                            s.Send(new[] { ChatMsg(msgId, channel, text) });
                        }
                        Reply(ChatMsg(msgId, channel, text));
                        return true;
                    }
                case Opcodes.SIGN_IN_GET_REWARD:
                    {
                        int id = P.Attr(AttrType.ATTR_SIGN_IN_ID);
                        string[] row = T.Row("SignInPro", id);
                        if (row == null)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        Give(Tables.Rewards(Tables.Str(row, 1)));
                        SetAttr(AttrType.ATTR_IS_GET_SIGN_IN_REWARD, 1);
                        Reply(new Msg(r.Op).I(id));
                        return true;
                    }
                case Opcodes.SET_GET_TEACHER_NAME:
                    {
                        Player t = W.FindUser(r.I());
                        if (t == null || t == P)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        Reply(new Msg(r.Op).S(t.Nick));
                        return true;
                    }
                case Opcodes.SET_TEACHER_CONFIRM:
                    {
                        Player t = W.FindUser(r.I());
                        if (t == null || t == P)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        P.TeacherUserId = t.UserId;
                        t.Students[P.UserId] = 0;
                        SetAttr(AttrType.ATTR_TEACH_USER_ID, t.UserId);
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.SET_GET_STUDENT_REWARD:
                    {
                        Player s = W.FindUser(r.I());
                        if (s == null || !P.Students.ContainsKey(s.UserId))
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        // 领下一档（StudentRewardPro 里比已领等级高的最低一档），徒弟等级要到；记下这一档的等级
                        string[] reward = T.Rows("StudentRewardPro").Where(x => Tables.Int(x, 0) > P.Students[s.UserId]).OrderBy(x => Tables.Int(x, 0)).FirstOrDefault();
                        if (reward == null || s.Attr(AttrType.ATTR_LV) < Tables.Int(reward, 0))
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        Give(Tables.Rewards(Tables.Str(reward, 1)));
                        P.Students[s.UserId] = Tables.Int(reward, 0);
                        Push(StudentMsg(Opcodes.SET_STUDENT_CHANGE, new[] { s.UserId }));
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.SET_STUDENT_DELETE:
                    {
                        // 解除师徒：徒弟从名单上去掉，徒弟的师傅清空
                        Player s = W.FindUser(r.I());
                        if (s == null || !P.Students.Remove(s.UserId))
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        s.TeacherUserId = 0;
                        s.SetAttr(AttrType.ATTR_TEACH_USER_ID, 0);
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.SET_EXCHANGE_CARD_USE_CMD:
                    {
                        int id;
                        if (!int.TryParse(r.S().Trim(), out id) || !T.Has("ExchangeCardPro", id))
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        Reply(new Msg(r.Op).I(id));
                        return true;
                    }
                case Opcodes.TASK_MAIN_GET_REWARD:
                    {
                        int type = r.I();
                        TaskMainMsg(Opcodes.TASK_MAIN_CHANGE);   // 补齐每个类型的当前任务
                        int[] task;
                        if (!P.TaskMain.TryGetValue(type, out task) || task[2] == 1)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        int proId = task[0];
                        Give(T.RuleRewards(Tables.Int(T.Row("TaskMainPro", proId), 4)));
                        List<string[]> rows = T.Rows("TaskMainPro").Where(x => Tables.Int(x, 1) == type).ToList();
                        int i = rows.FindIndex(x => Tables.Int(x, 0) == proId);
                        P.TaskMain[type] = i + 1 < rows.Count ? new[] { Tables.Int(rows[i + 1], 0), 0, 0 } : new[] { proId, 0, 1 };
                        Push(new Msg(Opcodes.TASK_MAIN_CHANGE).I(1, type).I(P.TaskMain[type]));
                        Reply(new Msg(r.Op).I(proId));
                        return true;
                    }
                case Opcodes.TASK_DAILY_GET_REWARD:
                case Opcodes.ONLINE_REWARD_GET:
                    {
                        bool daily = r.Op == Opcodes.TASK_DAILY_GET_REWARD;
                        int id = r.I();
                        SortedDictionary<int, int[]> dic = daily ? TaskDaily() : OnlineRewards();
                        if (!dic.ContainsKey(id) || dic[id][daily ? 1 : 0] == 1)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        dic[id][daily ? 1 : 0] = 1;
                        Give(T.RuleRewards(Tables.Int(T.Row(daily ? "TaskDailyPro" : "OnlineRewardPro", id), daily ? 7 : 5)));
                        Push(ListMsg(daily ? Opcodes.TASK_DAILY_CHANGE : Opcodes.ONLINE_REWARD_CHANGE, new SortedDictionary<int, int[]> { { id, dic[id] } }));
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.NEW_REWARD_GET:
                    {
                        if (P.IsGetNewReward == 1 || !T.Has("NewRewardPro", P.NewRewardId))
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        P.IsGetNewReward = 1;
                        Give(T.RuleRewards(Tables.Int(T.Row("NewRewardPro", P.NewRewardId), 3)));
                        Push(new Msg(Opcodes.NEW_REWARD_INIT).I(P.NewRewardId, P.IsGetNewReward));
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.STAR_SOUL_COMPOSE:
                    {
                        int seat = r.I();
                        if (seat < 1 || seat > 12)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        P.StarSouls[seat - 1] = 1;
                        Push(StarSoulMsg(Opcodes.STAR_SOUL_INIT, P));
                        Ack(r.Op);
                        return true;
                    }
            }
            return false;
        }
        #endregion
    }
}
