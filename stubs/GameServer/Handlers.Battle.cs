// Stand-in for the game server (plain: not the real game's rules): battles (results taken as sent) and buildings.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Handlers
    {
        #region 建筑
        private bool Building(Req r)
        {
            switch (r.Op)
            {
                case Opcodes.FLOOR_BUILD_UP_LV:
                    {
                        // 直接升一级；占一个空闲的工匠队列，完成时间为现在
                        int floorId = r.I();
                        Floor f;
                        if (!P.Floors.TryGetValue(floorId, out f) || f.BuildProId == 0)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        f.Lv++;
                        AddAttr(AttrType.ATTR_DAILY_BUILD_LV_UP_NUM, 1);
                        int cdId = P.Cds.Where(kv => kv.Value[0] == 0).Select(kv => kv.Key).FirstOrDefault();
                        if (cdId == 0) cdId = P.Cds.Keys.FirstOrDefault();
                        if (cdId != 0) P.Cds[cdId] = new int[] { floorId, World.Now + W.UpgradeSeconds };
                        Push(FloorMsg(Opcodes.FLOOR_CHANGE, new[] { floorId }));
                        Push(CdMsg(Opcodes.FLOOR_CD_CHANGE, P.Cds.Keys));
                        ReplyAndAck(new Msg(r.Op).I(cdId));
                        return true;
                    }
                case Opcodes.FLOOR_FIHISH_UP_LV:
                    {
                        // 请求带的是工匠队列 id（Building 倒计时到 0 时发）；放出工匠
                        int id = r.I();
                        int cdId = P.Cds.ContainsKey(id) ? id : P.Cds.Where(kv => kv.Value[0] == id).Select(kv => kv.Key).FirstOrDefault();
                        if (cdId == 0)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        int floorId = P.Cds[cdId][0];   // 已空闲的队列回 0
                        P.Cds[cdId] = new int[2];
                        if (floorId != 0) AddBuildExp(floorId);
                        if (floorId != 0) Push(FloorMsg(Opcodes.FLOOR_CHANGE, new[] { floorId }));
                        Push(CdMsg(Opcodes.FLOOR_CD_CHANGE, P.Cds.Keys));
                        ReplyAndAck(new Msg(r.Op).I(floorId));
                        return true;
                    }
                case Opcodes.FLOOR_BUILD_GOLD_SPEED:
                    {
                        // 加速：队列的完成时间改为现在，客户端随后发 FLOOR_FIHISH_UP_LV
                        int cdId = r.I();
                        if (!P.Cds.ContainsKey(cdId) || P.Cds[cdId][0] == 0)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        P.Cds[cdId][1] = World.Now;
                        Push(CdMsg(Opcodes.FLOOR_CD_CHANGE, new[] { cdId }));
                        ReplyAndAck(new Msg(r.Op).I(cdId));
                        return true;
                    }
                case Opcodes.FLOOR_BUILD_CREATE:
                case Opcodes.FLOOR_BUILD_DELETE:
                    {
                        int floorId = r.I();
                        Floor f;
                        int buildId = r.Op == Opcodes.FLOOR_BUILD_CREATE ? r.I() : 0;
                        if (!P.Floors.TryGetValue(floorId, out f) || (buildId != 0 && !T.Has("BuildPro", buildId)))
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        f.BuildProId = buildId;
                        f.Lv = buildId != 0 ? 1 : 0;
                        f.Num = 0;
                        f.GainCd = World.Now;
                        Push(FloorMsg(Opcodes.FLOOR_CHANGE, new[] { floorId }));
                        ReplyAndAck(new Msg(r.Op).I(floorId));
                        return true;
                    }
                case Opcodes.FLOOR_MAIN_CITY_GAIN:
                    {
                        // 主城产出：同 BuildingInfoPop 的每次可收取银两、战功（等级² × 系数 + 初始值）
                        Floor f = P.Floors.Values.FirstOrDefault(x => x.BuildProId == (int)BuildProIdEnum.BUILD_PRO_MAIN_CITY);
                        int lv = Math.Max(1, f != null ? f.Lv : 1);
                        int grow = lv * lv * T.IntPro((int)IntProEnum.INT_BUILD_MAIN_CITY_GAIN_FORAGE_ARGS, 0);   // 两样都用军粮的系数
                        int sliver = grow + T.IntPro((int)IntProEnum.INT_BUILD_MAIN_CITY_GAIN_SLIVER_INIT, 0);
                        int forage = grow + T.IntPro((int)IntProEnum.INT_BUILD_MAIN_CITY_GAIN_FORAGE_INIT, 0);
                        AddAttr(AttrType.ATTR_SILVER, sliver);
                        AddAttr(AttrType.ATTR_EXPLOLT, forage);
                        ReplyAndAck(new Msg(r.Op).I(sliver, forage));
                        return true;
                    }
                case Opcodes.FLOOR_BUILD_GAIN:
                case Opcodes.FIELD_MINE_GAIN:
                    {
                        int floorId = r.I();
                        Floor f;
                        string[] build = P.Floors.TryGetValue(floorId, out f) ? T.Row("BuildPro", f.BuildProId) : null;
                        if (build == null)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        int gain = Stored(f, build);
                        AttrType attr = (AttrType)Tables.Int(build, 16);
                        if (attr != 0) AddAttr(attr, gain);
                        f.Num = 0;
                        f.GainCd = World.Now;
                        Push(FloorMsg(Opcodes.FLOOR_CHANGE, new[] { floorId }));
                        ReplyAndAck(new Msg(r.Op).I(floorId, gain));
                        return true;
                    }
            }
            return false;
        }

        /// <summary>
        /// 建筑此刻存着的产出，同客户端 Building：每秒产量 × 距上次收取的秒数 + Num，不超过上限。
        /// 矿场、稻田的产量和上限在 IntPro（MINE_/FIELD_PRODUCT_、_MAX_），其余在 BuildPro（mProductNum、mProductLimit）
        /// </summary>
        private int Stored(Floor f, string[] build)
        {
            int pro = f.BuildProId == (int)BuildProIdEnum.BUILD_PRO_MINE_FIELD ? (int)IntProEnum.MINE_PRODUCT_ARGS
                : f.BuildProId == (int)BuildProIdEnum.BUILD_PRO_RICE_FIELD ? (int)IntProEnum.FIELD_PRODUCT_ARGS : 0;
            float rate = pro > 0 ? (float)(f.Lv * T.IntPro(pro, 0) + T.IntPro(pro + 1, 0)) / T.IntPro(pro + 2, 1)
                : (Tables.Int(build, 14) + f.Lv * Tables.Int(build, 13) * 1.0f) / Tables.Int(build, 15);
            int max = pro > 0 ? (f.Lv * T.IntPro(pro + 6, 0) + T.IntPro(pro + 7, 0)) * T.IntPro(pro + 8, 1)
                : (Tables.Int(build, 10) * f.Lv + Tables.Int(build, 12)) * Tables.Int(build, 11);
            return Math.Min(max, (int)Math.Round(rate * Math.Max(0, World.Now - f.GainCd)) + f.Num);
        }
        #endregion

        #region 战斗：关卡、精英、竞技场、掠夺、活动
        private int mArenaEnemyId;   // 竞技场这一战的对手
        private int mPlunderEnemyId;   // 掠夺匹配到的敌人

        /// <summary>关卡所在的章节（GatePro 第 5 列；新手引导战斗为 0）</summary>
        private int ChapterOf(int gateId)
        {
            return Tables.Int(T.Row("GatePro", gateId), 4);
        }

        private bool Battle(Req r)
        {
            switch (r.Op)
            {
                case Opcodes.GATE_START_BATTLE:
                    Ack(r.Op, T.Has("GatePro", r.I()) ? 0 : Err.IdNotExist);
                    return true;
                case Opcodes.GATE_WIN:
                    {
                        int gateId = r.I(), isWin = r.I(), star = r.I();
                        string[] gate = T.Row("GatePro", gateId);
                        if (gate == null)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        P.GateAtkNum++;
                        if (isWin == 1)
                        {
                            bool first = !P.GateStars.ContainsKey(gateId);
                            int old;
                            P.GateStars.TryGetValue(gateId, out old);
                            P.GateStars[gateId] = Math.Max(old, star);
                            AddAttr(AttrType.ATTR_DAILY_GATE_WIN_NUM, 1);
                            // 打过开启条件关卡的精英关卡开放（ElitePro 第 11 列；章节为 0 的是活动关卡）
                            List<int> opened = T.Rows("ElitePro").Where(e => Tables.Int(e, 4) != 0 && Tables.Int(e, 10) == gateId && !P.Elites.ContainsKey(Tables.Int(e, 0)))
                                .Select(e => Tables.Int(e, 0)).ToList();
                            foreach (int id in opened) P.Elites[id] = new int[3];
                            if (opened.Count > 0) Push(EliteMsg(Opcodes.ELITE_CHANGE, opened));
                            List<int[]> rewards = T.RuleRewards(Tables.Int(gate, 9));
                            if (first) rewards.AddRange(T.RuleRewards(Tables.Int(gate, 13)));
                            GiveShown(rewards);
                            if (gateId == P.GateId)
                            {
                                // 主线的下一关：章节 0 的关卡（新手引导战斗）不在主线上
                                List<int> ids = T.Ids("GatePro").Where(id => ChapterOf(id) != 0).ToList();
                                int i = ids.IndexOf(gateId);
                                P.GateId = i + 1 < ids.Count ? ids[i + 1] : gateId;
                                P.GateIsWin = i + 1 < ids.Count ? 0 : 1;
                            }
                        }
                        else
                        {
                            GiveShown(new List<int[]>());
                        }
                        AddAttr(AttrType.ATTR_MUSCLE, -Math.Min(P.Attr(AttrType.ATTR_MUSCLE), Tables.Int(gate, 8)));
                        Push(GateMsg(Opcodes.GATE_CHANGE));
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.GATE_SWEEP:
                    {
                        string[] gate = T.Row("GatePro", r.I());
                        int rounds = Math.Max(1, r.I());
                        if (gate == null)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        // 每场一条，最后一条是全部掉落（SweepManager 把最后一条当总计显示）
                        Msg m = new Msg(Opcodes.GATE_SWEEP_REWARD_DATA).I(rounds + 1);
                        List<int[]> all = new List<int[]>();
                        for (int i = 0; i < rounds; i++)
                        {
                            List<int[]> given = Give(T.RuleRewards(Tables.Int(gate, 9)));
                            m.I(given.Count);
                            foreach (int[] g in given) m.I(g);
                            all.AddRange(given);
                        }
                        m.I(all.Count);
                        foreach (int[] g in all) m.I(g);
                        Push(m);
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.GATE_STAR_REWARD:
                    {
                        int chapterId = r.I(), index = r.I();
                        string[] chapter = T.Row("GateChapterPro", chapterId);
                        if (chapter == null || index < 1 || index > 3)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        int got, bit = 1 << (index - 1);
                        P.ChapterRewards.TryGetValue(chapterId, out got);
                        // 已领过的箱子、本章星数不够 tNeedStar 的箱子都不给
                        int stars = P.GateStars.Where(kv => ChapterOf(kv.Key) == chapterId).Sum(kv => kv.Value);
                        if ((got & bit) != 0 || stars < Tables.Int(chapter, 2 + index * 2))
                        {
                            Ack(r.Op, (got & bit) != 0 ? Err.HasGetReward : Err.StarNotEnough);
                            return true;
                        }
                        P.ChapterRewards[chapterId] = got | bit;
                        GiveShown(T.RuleRewards(Tables.Int(chapter, 3 + index * 2)));
                        Push(ChapterMsg(Opcodes.GATE_CHAPTER_INIT));
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.ELITE_START_BATTLE:
                case Opcodes.TREASURE_START_BATTLE:
                    {
                        int id = r.I();
                        bool known = r.Op == Opcodes.ELITE_START_BATTLE ? T.Has("ElitePro", id) : T.Has("ActivityTreasurePro", id);
                        Ack(r.Op, known ? 0 : Err.IdNotExist);
                        return true;
                    }
                case Opcodes.ADVANCE_START_BATTLE:
                    {
                        // 通关次数（ActivityAdvanceElitePro 第 6 列）用完了不能再打
                        int advanceId = r.I(), eliteId = r.I();
                        string[] row = T.Rows("ActivityAdvanceElitePro").FirstOrDefault(x => Tables.Int(x, 1) == advanceId && Tables.Int(x, 0) == eliteId);
                        int[] advance;
                        Ack(r.Op, row == null ? Err.IdNotExist : P.Advance.TryGetValue(eliteId, out advance) && advance[1] >= Tables.Int(row, 5) ? Err.NumNotEnough : 0);
                        return true;
                    }
                case Opcodes.DEVIL_START_BATTLE:
                    Ack(r.Op, P.Devils.ContainsKey(r.I()) ? 0 : Err.IdNotExist);
                    return true;
                case Opcodes.ELITE_BATTLE_OVER:
                    {
                        int id = r.I(), isWin = r.I();
                        string[] elite = T.Row("ElitePro", id);
                        if (elite == null)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        if (!P.Elites.ContainsKey(id)) P.Elites[id] = new int[3];
                        P.Elites[id][0]++;
                        if (isWin == 1) AddAttr(AttrType.ATTR_DAILY_ELITE_WIN_NUM, 1);
                        GiveShown(isWin == 1 ? T.RuleRewards(Tables.Int(elite, 7)) : new List<int[]>());
                        Push(EliteMsg(Opcodes.ELITE_CHANGE, new[] { id }));
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.ELITE_ATK_CD:
                    // 不计时：精英挑战次数直接恢复到上限，回下次恢复的时间
                    SetAttr(AttrType.ATTR_ELITE_ATK_NUM, Math.Max(P.Attr(AttrType.ATTR_ELITE_ATK_NUM), T.IntPro(2200, 3)));
                    Reply(new Msg(r.Op).I(World.Now + 3600));
                    return true;
                case Opcodes.ELITE_BUY_ATK_NUM:
                    AddAttr(AttrType.ATTR_ELITE_ATK_NUM, 1);
                    Ack(r.Op);
                    return true;
                case Opcodes.ARENA_ENTER:
                    Reply(ArenaMsg());
                    return true;
                case Opcodes.ARENA_START_BATTLE:
                case Opcodes.ARENA_ENTER_BATTLE:
                    {
                        r.I();
                        int userId = r.I();
                        mArenaEnemyId = userId;
                        PushEnemy(Enemy(userId), r.I());
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.ARENA_BATTLE_ENEMY:
                    PushEnemy(Enemy(r.I()));
                    Ack(r.Op);
                    return true;
                case Opcodes.PLUNDER_BATTLE_START:
                    PushEnemy(Enemy(mPlunderEnemyId));
                    Ack(r.Op);
                    return true;
                case Opcodes.ARENA_BATTLE_OVER:
                    {
                        int isWin = r.I();
                        AddAttr(AttrType.ATTR_DAILY_ARENA_ATK_NUM, 1);
                        AddAttr(AttrType.ATTR_ARENA_ATK_NUM, -Math.Min(1, P.Attr(AttrType.ATTR_ARENA_ATK_NUM)));
                        if (P.ArenaAtkCd == 0) P.ArenaAtkCd = World.Now + W.ArenaAtkSeconds;   // 从满次数打下来：开始恢复计时
                        // 胜利：等级 × 竞技场挑战的银两、经验、威望（同 RewardShow.InitArena）
                        int lv = P.Attr(AttrType.ATTR_LV);
                        GiveShown(isWin != 1 ? new List<int[]>() : new List<int[]> {
                            new[] { (int)TableType.TABLE_TYPE_ATTR, (int)AttrType.ATTR_SILVER, lv * T.IntPro((int)IntProEnum.INT_ARENA_PK_REWARD_SLIVER, 0) },
                            new[] { (int)TableType.TABLE_TYPE_ATTR, (int)AttrType.ATTR_EXP, lv * T.IntPro((int)IntProEnum.INT_ARENA_PK_REWARD_EXP, 0) },
                            new[] { (int)TableType.TABLE_TYPE_ATTR, (int)AttrType.ATTR_PRESTIGE, lv * T.IntPro((int)IntProEnum.INT_ARENA_PK_REWARD_PRESTIGE, 0) } });
                        // 防守方的战报；替身的排名不互换，输了的排名前后相同
                        Player enemy = Enemy(mArenaEnemyId);
                        int rank = W.Accounts.Values.OrderBy(p => p.UserId).ToList().IndexOf(enemy) + 1;
                        BattleReport(enemy, isWin == 1 ? MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_LOSE : MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_WIN, rank, rank);
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.ARENA_BUY_ATK_NUM:
                case Opcodes.ARENA_ATK_NUM_RECOVER:
                    {
                        // 买一次；恢复只在恢复时间到了之后，一次一个，不满上限时接着计时（竞技场挑战恢复时间），告诉客户端下次恢复的时间
                        int max = T.IntPro((int)IntProEnum.INT_ARENA_INIT_ATK_NUM, 10);
                        bool due = P.Attr(AttrType.ATTR_ARENA_ATK_NUM) < max && P.ArenaAtkCd <= World.Now;
                        if (r.Op == Opcodes.ARENA_BUY_ATK_NUM || due) AddAttr(AttrType.ATTR_ARENA_ATK_NUM, 1);
                        if (P.Attr(AttrType.ATTR_ARENA_ATK_NUM) >= max) P.ArenaAtkCd = 0;
                        else if (due || P.ArenaAtkCd == 0) P.ArenaAtkCd = World.Now + W.ArenaAtkSeconds;
                        if (r.Op == Opcodes.ARENA_ATK_NUM_RECOVER) Reply(new Msg(Opcodes.ARENA_CD_DATA).I(P.ArenaAtkCd));
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.ARENA_GET_DAILY_REWARD:
                    // 领自己那条的奖励（与 ArenaMsg 里的银两、荣誉一致），倒计时没到不给；下次领奖推后一天，回新的倒计时
                    if (P.ArenaRewardCd > World.Now)
                    {
                        Ack(r.Op, Err.TimeNotReach);
                        return true;
                    }
                    AddAttr(AttrType.ATTR_SILVER, 100);
                    AddAttr(AttrType.ATTR_PRESTIGE, 10);
                    P.ArenaRewardCd = World.Now + W.ArenaRewardSeconds;
                    Reply(new Msg(r.Op).I(P.ArenaRewardCd));
                    return true;
                case Opcodes.ARENA_EXCHANGE:
                    {
                        int id = r.I();
                        string[] row = T.Row("ArenaExchangePro", id);
                        if (row == null)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        // 兑换得一颗宝石（不随机：表里第一种）并加威望
                        int gemId = T.FirstId("GemPro");
                        if (gemId != 0) AddGem(gemId, 1);
                        AddAttr(AttrType.ATTR_PRESTIGE, Tables.Int(row, 7));
                        Reply(new Msg(r.Op).I(gemId));
                        return true;
                    }
                case Opcodes.PLUNDER_ENTER:
                case Opcodes.PLUNDER_REFRESH_ENEMY:
                    {
                        // 匹配：按 userId 轮流取下一个别的玩家（没有时是自己），连同他的阵容一起发
                        List<Player> others = W.Accounts.Values.Where(p => p != P).OrderBy(p => p.UserId).ToList();
                        Player e = others.FirstOrDefault(p => p.UserId > mPlunderEnemyId) ?? others.FirstOrDefault() ?? P;
                        mPlunderEnemyId = e.UserId;
                        PushEnemy(e);
                        Reply(new Msg(r.Op).S(e.Nick).I(e.Attr(AttrType.ATTR_LV), e.Attr(AttrType.ATTR_SCORE), e.BanneretProId, 100, 100, 10, 10));
                        return true;
                    }
                case Opcodes.PLUNDER_BATTLE_OVER:
                    {
                        int isWin = r.I(), rate = Math.Max(1, r.I());
                        int sliver = isWin == 1 ? 100 * rate : 0, score = isWin == 1 ? 10 : 0, exploit = isWin == 1 ? 10 * rate : 0;
                        AddAttr(AttrType.ATTR_SILVER, sliver);
                        AddAttr(AttrType.ATTR_SCORE, score);
                        AddAttr(AttrType.ATTR_EXPLOIT, exploit);
                        AddAttr(AttrType.ATTR_PLUNDER_ATK_NUM, -Math.Min(1, P.Attr(AttrType.ATTR_PLUNDER_ATK_NUM)));
                        AddAttr(AttrType.ATTR_PLUNDER_HAS_ATK_NUM, 1);
                        AddAttr(AttrType.ATTR_DAILY_PLUNDER_ATK_NUM, 1);
                        BattleReport(Enemy(mPlunderEnemyId), isWin == 1 ? MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_LOSE : MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_WIN, sliver, 0, exploit, 0);
                        Reply(new Msg(r.Op).I(isWin, sliver, score, exploit));
                        return true;
                    }
                case Opcodes.PLUNDER_BUY_ATK_NUM:
                    AddAttr(AttrType.ATTR_PLUNDER_ATK_NUM, 1);
                    Ack(r.Op);
                    return true;
                case Opcodes.PLUNDER_CLEAR_ATK_CD:
                    SetAttr(AttrType.ATTR_PLUNDER_ATK_CD, 0);
                    Ack(r.Op);
                    return true;
                case Opcodes.ADVACNE_BATTLE_OVER:
                    {
                        int advanceId = r.I(), eliteId = r.I(), isWin = r.I();
                        string[] row = T.Rows("ActivityAdvanceElitePro").FirstOrDefault(x => Tables.Int(x, 1) == advanceId && Tables.Int(x, 0) == eliteId)
                            ?? T.Rows("ActivityAdvanceElitePro").FirstOrDefault(x => Tables.Int(x, 1) == advanceId && Tables.Int(x, 4) == eliteId);
                        if (row == null)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        if (!P.Advance.ContainsKey(eliteId)) P.Advance[eliteId] = new int[] { advanceId, 0 };
                        if (isWin == 1) P.Advance[eliteId][1]++;
                        AddAttr(AttrType.ATTR_DAILY_ACTIVITY_JOIN_NUM, 1);
                        GiveShown(isWin == 1 ? T.RuleRewards(Tables.Int(T.Row("ElitePro", Tables.Int(row, 4)), 7)) : new List<int[]>());
                        Push(AdvanceMsg(Opcodes.ADVANCE_CHANGE, new[] { eliteId }));
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.DEVIL_BATTLE_OVER:
                    {
                        int devilId = r.I(), isWin = r.I();
                        int[] d;
                        if (!P.Devils.TryGetValue(devilId, out d))
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        int layers = T.Rows("ActivityDevilPro").Count(x => Tables.Int(x, 0) == devilId);
                        string[] layer = T.Rows("ActivityDevilPro").FirstOrDefault(x => Tables.Int(x, 0) == devilId && Tables.Int(x, 1) == d[0] + 1);
                        for (int i = 0; i < 9; i++) d[2 + i] = r.I();
                        if (isWin == 1 && layer != null)
                        {
                            d[0]++;
                            d[1] = d[0] >= layers ? 1 : 0;
                            GiveShown(T.RuleRewards(Tables.Int(T.Row("ElitePro", Tables.Int(layer, 2)), 7)));
                        }
                        else
                        {
                            GiveShown(new List<int[]>());
                        }
                        AddAttr(AttrType.ATTR_DAILY_ACTIVITY_JOIN_NUM, 1);
                        Push(ListMsg(Opcodes.DEVIL_CHANGE, new SortedDictionary<int, int[]> { { devilId, d } }));
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.TREASURE_SELECT_SLIVER:
                case Opcodes.TREASURE_SEARCH:
                    {
                        int sliverId = r.I();
                        string[] sliver = T.Row("ActivityTreasureSliverPro", sliverId);
                        if (sliver == null)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        int treasureId = Tables.Int(sliver, 1);
                        if (!P.Treasures.ContainsKey(treasureId)) P.Treasures[treasureId] = new int[10];
                        int[] t = P.Treasures[treasureId];
                        t[0] = sliverId;
                        t[5] = 1;
                        if (r.Op == Opcodes.TREASURE_SEARCH)
                        {
                            // 不随机：单数次寻到银两（事件表第一条），双数次遇到怪物（第一个精英关卡）
                            t[1]++;
                            string[] ev = T.Rows("ActivityTreasureEventPro").FirstOrDefault(x => Tables.Int(x, 1) == (t[1] % 2 == 1 ? (int)TreasureEventEnum.TREASURE_EVENT_SLIVER_ADD_NUM : (int)TreasureEventEnum.TREASURE_EVENT_SEE_MONSTER));
                            int add = Tables.Int(sliver, 5);
                            if (t[1] % 2 == 1 && ev != null)
                            {
                                t[4] += add;
                                Push(new Msg(Opcodes.TREASURE_EVENT_MSG).I(1, Tables.Int(ev, 0), add));
                            }
                            else
                            {
                                t[6] = ev != null ? Tables.Int(ev, 0) : 0;
                                t[7] = T.FirstId("ElitePro");
                                Push(new Msg(Opcodes.TREASURE_EVENT_MSG).I(0));
                            }
                        }
                        Push(TreasureMsg(new[] { treasureId }));
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.TREASURE_BATTLE_OVER:
                case Opcodes.TREASURE_GET_REWARD:
                    {
                        int id = r.I();
                        int[] t;
                        if (!P.Treasures.TryGetValue(id, out t))
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        if (r.Op == Opcodes.TREASURE_BATTLE_OVER)
                        {
                            // 打完怪事件就结束，输了少一条命
                            if (r.I() != 1) t[2]++;
                            t[6] = t[7] = 0;
                            GiveShown(new List<int[]>());
                        }
                        else if (t[3] == 1)
                        {
                            Ack(r.Op, (int)Errcode.ERR_TREASURE_HAS_GET_REWARD);
                            return true;
                        }
                        else
                        {
                            // 领奖：寻到的银两归玩家
                            t[3] = 1;
                            AddAttr(AttrType.ATTR_SILVER, t[4]);
                        }
                        Push(TreasureMsg(new[] { id }));
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.SORT_INTO:
                    {
                        List<Player> all = W.Accounts.Values.OrderBy(p => p.UserId).ToList();
                        Msg m = new Msg(r.Op).I(all.Count);
                        foreach (Player p in all) m.I(p.UserId).S(p.Nick).I(p.Attr(AttrType.ATTR_LV), p.Attr(AttrType.ATTR_SCORE), p.BanneretProId);
                        m.I(all.Count);
                        foreach (Player p in all) m.I(p.UserId).S(p.Nick).I(p.Attr(AttrType.ATTR_LV), p.GateId);
                        m.I(all.Count);
                        foreach (Player p in all) m.I(p.UserId).S(p.Nick).I(p.Attr(AttrType.ATTR_LV), BattleEffect(p));
                        Reply(m);
                        return true;
                    }
            }
            return false;
        }

        /// <summary>
        /// 竞技场：排行(isRank=1) 与可挑战的对手(isRank=0)；自己那条奖励 cd 非 0
        /// </summary>
        private Msg ArenaMsg()
        {
            List<Player> all = W.Accounts.Values.OrderBy(p => p.UserId).ToList();
            if (P.ArenaRewardCd == 0) P.ArenaRewardCd = World.Now + W.ArenaRewardSeconds;
            Msg m = new Msg(Opcodes.ARENA_ENTER).I(all.Count * 2);
            for (int i = 0; i < all.Count; i++)
            {
                for (int isRank = 1; isRank >= 0; isRank--)
                {
                    Player p = all[i];
                    int rewardCd = isRank == 0 && p == P ? P.ArenaRewardCd : 0;
                    List<KeyValuePair<int, Seat>> seats = p.Seats.Where(kv => p.Heroes.ContainsKey(kv.Value.HeroId)).ToList();
                    m.I(p.UserId, isRank).S(p.Nick).I(p.Attr(AttrType.ATTR_HEAD_IMG_ID), p.Attr(AttrType.ATTR_LV), p.Attr(AttrType.ATTR_SCORE), BattleEffect(p), p.BanneretProId, i + 1, 100, 10, 10, rewardCd);
                    m.I(seats.Count);
                    foreach (KeyValuePair<int, Seat> kv in seats)
                    {
                        Hero h = p.Heroes[kv.Value.HeroId];
                        m.I(kv.Key, h.ProId, h.Lv, h.OfficerStar);
                    }
                }
            }
            return m;
        }
        #endregion
    }
}
