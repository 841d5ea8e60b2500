// Stand-in for the game server (plain: not the real game's rules): requests in the game, applied directly.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Handlers
    {
        #region 玩家
        private bool User(Req r)
        {
            switch (r.Op)
            {
                case Opcodes.USER_GET_RECOMMEND_NICK_NAME:
                    Reply(new Msg(r.Op).S((r.I() == (int)SexType.SEX_WOMAN ? "佳人" : "将军") + (W.Accounts.Count + 1)));
                    return true;
                case Opcodes.USER_CREATE_ROLE_BY_HERO:
                    {
                        r.S();
                        string nick = r.S();
                        string[] role = T.Row("RoleSelectHeroPro", r.I());
                        if (role == null)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        P.Nick = nick;
                        P.NeedRole = false;
                        P.Country = Tables.Int(role, 1);
                        // 注册时给的首个武将换成所选角色的武将（客户端随后重新进入游戏，由 HERO_INIT 收到）
                        Hero h = P.Heroes.Values.FirstOrDefault();
                        string[] heroRow = T.Row("HeroPro", Tables.Int(role, 2));
                        if (h != null && heroRow != null)
                        {
                            W.SetHeroPro(h, heroRow);
                        }
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.USER_MUSCLE_RECOVER:
                    // 体力恢复到上限，回 USER_MUSCLE_RECOVER：体力, 下次恢复时间
                    P.SetAttr(AttrType.ATTR_MUSCLE, Math.Max(P.Attr(AttrType.ATTR_MUSCLE), MuscleMax()));
                    Reply(new Msg(Opcodes.USER_MUSCLE_RECOVER).I(P.Attr(AttrType.ATTR_MUSCLE), World.Now + T.IntPro(101, 360)));
                    return true;
                case Opcodes.USER_MUSCLE_BUY:
                    AddAttr(AttrType.ATTR_MUSCLE, T.IntPro(104, 60));
                    AddAttr(AttrType.ATTR_MUSCLE_BUY_NUM, 1);
                    Ack(r.Op);
                    return true;
                case Opcodes.USER_PAUSE_BACK:
                    P.Paused = false;
                    Push(new Msg(Opcodes.TIME_SYNC).I(World.Now));
                    return true;
                case Opcodes.USER_PAUSE:
                    P.Paused = true;
                    return true;
                case Opcodes.USER_DEVICE_INFO:
                case Opcodes.USER_BUG_REPORT:
                case Opcodes.GM_NEW_CMD:
                case Opcodes.CHAT_ENTER:
                case Opcodes.CHAT_EXIT:
                case Opcodes.SYSTEM_MAIL_OPEN:
                case Opcodes.WINE_OPEN_CARD:
                case Opcodes.RANKER_BATTLE_COST:
                    return true;
                case Opcodes.SET_HEAD_IMG:
                    P.SetAttr(AttrType.ATTR_HEAD_IMG_ID, r.I());
                    return true;
                case Opcodes.SET_OPEN_CHANGE:
                case Opcodes.RANKER_CHANGE_AUTO_INC:
                    {
                        AttrType t = r.Op == Opcodes.SET_OPEN_CHANGE ? (AttrType)r.I() : AttrType.ARRT_IS_AUTO_ADD_RANKER;
                        P.SetAttr(t, r.I());
                        return true;
                    }
                case Opcodes.BATTLE_CHANGE_AUTO:
                    P.IsOpenAutoBattle = r.I();
                    return true;
                case Opcodes.BATTLE_CHANGE_SPEED:
                    P.BattleSpeedLv = r.I();
                    return true;
                case Opcodes.GUIDE_FINISH:
                    {
                        // 做完一个引导：记到下一个引导（未完成）；最后一个做完才记为完成（同客户端 GuideProFinish）
                        int done = r.I();
                        List<int> ids = T.Ids("GuidePro");
                        int i = ids.IndexOf(done);
                        P.GuideId = i >= 0 && i + 1 < ids.Count ? ids[i + 1] : done;
                        P.GuideFinish = P.GuideId == done ? 1 : 0;
                        return true;
                    }
                case Opcodes.GUIDE_CLEAR:
                    P.GuideId = 0;
                    P.GuideFinish = 1;
                    return true;
                case Opcodes.FEATURE_ENTER_FINISH:
                    {
                        int id = r.I();
                        P.Features[id] = 1;
                        Push(new Msg(Opcodes.FEATURE_ENTER_CHANGE).I(1, id, 1));
                        Ack(r.Op);
                        return true;
                    }
            }
            return false;
        }
        #endregion

        #region 武将、阵型、军师
        private int[] mPendingSkill;   // 炼成未确认的技能：武将 id、孔位、技能 id

        private bool Hero(Req r)
        {
            switch (r.Op)
            {
                case Opcodes.HERO_UP_LV:
                case Opcodes.HERO_TURN:
                case Opcodes.HERO_SEND:
                case Opcodes.HERO_UP_STAR:
                case Opcodes.HERO_UP_STAR_2:
                case Opcodes.SKILL_CHANGE:
                    break;
                case Opcodes.SKILL_CONFIRM:
                    {
                        // 确认：炼成的技能替换到武将的孔位上
                        Hero to;
                        if (mPendingSkill != null && P.Heroes.TryGetValue(mPendingSkill[0], out to))
                        {
                            to.Skills[mPendingSkill[1] - 1] = mPendingSkill[2];
                            HeroChanged(to);
                        }
                        mPendingSkill = null;
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.TROOP_SEAT_CHANGE:
                    {
                        int src = r.I(), des = r.I();
                        if (P.Seats.ContainsKey(src) && P.Seats.ContainsKey(des))
                        {
                            Seat s = P.Seats[src];
                            P.Seats[src] = P.Seats[des];
                            P.Seats[des] = s;
                        }
                        return true;
                    }
                case Opcodes.TROOP_HERO_CHANGE:
                    {
                        int seatId = r.I(), heroId = r.I();
                        Seat seat;
                        if (P.Seats.TryGetValue(seatId, out seat))
                        {
                            foreach (Seat s in P.Seats.Values.Where(s => s.HeroId == heroId && heroId != 0)) s.HeroId = 0;
                            seat.HeroId = heroId;
                        }
                        return true;
                    }
                case Opcodes.TROOP_CHANGE_EQUIP:
                    {
                        Seat seat;
                        if (P.Seats.TryGetValue(r.I(), out seat))
                        {
                            int type = r.I(), equipId = r.I();
                            if (type == (int)EquipType.EQUIP_TYPE_WEAPON) seat.Weapon = equipId;
                            else if (type == (int)EquipType.EQUIP_TYPE_DEFEND) seat.Defend = equipId;
                            else if (type == (int)EquipType.EQUIP_TYPE_HP) seat.HpEquip = equipId;
                            else seat.Ranker = equipId;
                        }
                        return true;
                    }
                case Opcodes.WINE_REFRESH_HERO:
                case Opcodes.WINE_AUTO_REFRESH_HERO:
                    W.RefreshWine(P);
                    Push(WineMsg());
                    if (r.Op == Opcodes.WINE_REFRESH_HERO) Ack(r.Op);
                    return true;
                case Opcodes.WINE_SELECT_HERO:
                case Opcodes.WINE_BUY_HERO:
                    {
                        int seatId = r.I();
                        int[] wine;
                        if (!P.Wine.TryGetValue(seatId, out wine))
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        if (r.Op == Opcodes.WINE_SELECT_HERO)
                        {
                            wine[1] = r.I();
                            Reply(new Msg(r.Op).I(seatId, wine[1]));
                            return true;
                        }
                        Hero bought = wine[2] == 0 ? W.AddHero(P, wine[0]) : null;
                        if (bought == null)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        wine[2] = 1;
                        HeroChanged(bought);
                        ReplyAndAck(new Msg(r.Op).I(seatId));
                        return true;
                    }
                case Opcodes.RANKER_INC_HAND:
                    AddAttr(AttrType.ATTR_RANKER_POINT, 1);
                    Ack(r.Op);
                    return true;
                case Opcodes.RANKER_TRAIN:
                    {
                        int type = r.I(), telent = r.I();
                        foreach (string[] row in T.Rows("RankerPro").Where(x => Tables.Int(x, 7) == type))
                        {
                            int[] lv;
                            if (P.Rankers.TryGetValue(Tables.Int(row, 0), out lv) && telent >= 1 && telent <= 3) lv[telent - 1]++;
                        }
                        Push(RankerMsg(Opcodes.RANKER_CHANGE, P));
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.RANKER_RESET_TELENT:
                    foreach (int[] lv in P.Rankers.Values) Array.Clear(lv, 0, lv.Length);
                    Push(RankerMsg(Opcodes.RANKER_CHANGE, P));
                    Ack(r.Op);
                    return true;
                default:
                    return false;
            }

            Hero h;
            if (!P.Heroes.TryGetValue(r.I(), out h))
            {
                Ack(r.Op, Err.HeroNotExist);
                return true;
            }
            switch (r.Op)
            {
                case Opcodes.HERO_UP_LV:
                    h.Lv++;
                    HeroChanged(h);
                    Reply(new Msg(r.Op).I(h.Id));
                    break;
                case Opcodes.HERO_TURN:
                    {
                        string[] next = T.Row("HeroPro", Tables.Int(T.Row("HeroPro", h.ProId), 30));
                        if (next == null)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            break;
                        }
                        W.SetHeroPro(h, next);
                        HeroChanged(h);
                        int n = r.I();
                        for (int i = 0; i < n; i++) DeleteHero(r.I());
                        Reply(new Msg(r.Op).I(h.Id));
                        break;
                    }
                case Opcodes.HERO_SEND:
                    {
                        // 出售、分解：得 HeroPro 的出售碎片数加官阶(OfficerStarPro)加的碎片，碎片是武将名(HeroNamePro)的碎片道具
                        string[] pro = T.Row("HeroPro", h.ProId);
                        int chipId = Tables.Int(T.Row("HeroNamePro", Tables.Int(pro, 35)), 2);
                        int chips = Tables.Int(pro, 36) + Tables.Int(T.Row("OfficerStarPro", h.OfficerStar), 6);
                        if (T.Has("ItemPro", chipId) && chips > 0) AddItem(chipId, chips);
                        DeleteHero(h.Id);
                        Ack(r.Op);
                        break;
                    }
                case Opcodes.HERO_UP_STAR:
                case Opcodes.HERO_UP_STAR_2:
                    {
                        if (T.Has("OfficerStarPro", h.OfficerStar + 1)) h.OfficerStar++;
                        HeroChanged(h);
                        int n = r.Op == Opcodes.HERO_UP_STAR_2 ? r.I() : 0;
                        for (int i = 0; i < n; i++)
                        {
                            int id = r.I(), num = r.I();
                            if (id != h.Id && P.Heroes.ContainsKey(id)) DeleteHero(id);
                            else if (P.Items.ContainsKey(id)) AddItem(id, -num);
                        }
                        Reply(new Msg(r.Op).I(h.Id));
                        break;
                    }
                case Opcodes.SKILL_CHANGE:
                    {
                        int slot = r.I();
                        Hero offer;
                        if (slot < 1 || slot > 3 || !P.Heroes.TryGetValue(r.I(), out offer))
                        {
                            Ack(r.Op, Err.HeroNotExist);
                            break;
                        }
                        // 炼化：献祭的武将消失，炼成它的技能，等确认后才替换
                        mPendingSkill = new[] { h.Id, slot, offer.SkillId };
                        DeleteHero(offer.Id);
                        Reply(new Msg(r.Op).I(offer.SkillId));
                        break;
                    }
            }
            return true;
        }
        #endregion

        #region 行囊、装备
        private bool Bag(Req r)
        {
            switch (r.Op)
            {
                case Opcodes.KIT_BAG_SEND:
                    {
                        TableType type = (TableType)r.I();
                        int id = r.I(), num = r.I(), price = 0;
                        // 卖价同客户端出售界面的 ISendCard.GetPrice：道具、宝石颜色的出售价 × 数量，装备 等级 × 出售系数
                        if (type == TableType.TABLE_TYPE_NORMA_ITEM && P.Items.ContainsKey(id))
                        {
                            AddItem(id, -num);
                            price = Tables.Int(T.Row("ItemPro", id), 8) * num;
                        }
                        else if (type == TableType.TABLE_TYPE_GEM && P.Gems.ContainsKey(id))
                        {
                            AddGem(id, -num);
                            price = Tables.Int(T.Row("GemColorTypePro", Tables.Int(T.Row("GemPro", id), 11)), 1) * num;
                        }
                        else if (type == TableType.TABLE_TYPE_EQUIP && P.Equips.ContainsKey(id))
                        {
                            price = P.Equips[id].Lv * Tables.Int(T.Row("EquipPro", P.Equips[id].ProId), 13);
                            DeleteEquip(id);
                        }
                        else if (type == TableType.TABLE_TYPE_HERO && P.Heroes.ContainsKey(id)) DeleteHero(id);
                        else
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        AddAttr(AttrType.ATTR_SILVER, price);
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.KIT_BAG_ITEM_USE:
                    {
                        r.I();
                        int id = r.I(), num = r.I();
                        string[] item = T.Row("ItemPro", id);
                        if (item == null || !P.Items.ContainsKey(id))
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        AddItem(id, -num);
                        GiveShown(T.RuleRewards(Tables.Int(item, 7)), num);
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.KIT_BAG_CHIP_USE:
                    {
                        int id = r.I();
                        r.I();
                        string[] item = T.Row("ItemPro", id);
                        Hero h = item != null ? W.AddHero(P, Tables.Int(item, 14)) : null;
                        if (h == null)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        AddItem(id, -Math.Max(1, Tables.Int(item, 10)));
                        HeroChanged(h);
                        Reply(new Msg(r.Op).I(h.Id));
                        return true;
                    }
                case Opcodes.KIT_BAG_GEM_COMPOSE:
                    {
                        int id = r.I();
                        string[] gem = T.Row("GemPro", id);
                        string[] next = gem == null ? null : T.Rows("GemPro").FirstOrDefault(g => Tables.Int(g, 10) == Tables.Int(gem, 10) && Tables.Int(g, 4) == Tables.Int(gem, 4) + 1);
                        if (next == null || !P.Gems.ContainsKey(id))
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        AddGem(id, -Math.Max(1, Tables.Int(gem, 7)));
                        AddGem(Tables.Int(next, 0), 1);
                        Reply(new Msg(r.Op).I(Tables.Int(next, 0)));
                        return true;
                    }
                case Opcodes.EQUIP_UP_LV:
                case Opcodes.EQUIP_TURN:
                case Opcodes.EQUIP_ADD_GEM:
                case Opcodes.EQUIP_REMOVE_GEM:
                    {
                        Equip e;
                        if (!P.Equips.TryGetValue(r.I(), out e))
                        {
                            Ack(r.Op, Err.EquipNotExist);
                            return true;
                        }
                        if (r.Op == Opcodes.EQUIP_UP_LV)
                        {
                            e.Lv++;
                        }
                        else if (r.Op == Opcodes.EQUIP_TURN)
                        {
                            int next = Tables.Int(T.Row("EquipPro", e.ProId), 9);
                            if (!T.Has("EquipPro", next))
                            {
                                Ack(r.Op, Err.IdNotExist);
                                return true;
                            }
                            e.ProId = next;
                        }
                        else
                        {
                            // 镶嵌：宝石 id、孔位；卸下：孔位，宝石放回背包
                            int gemId = r.Op == Opcodes.EQUIP_ADD_GEM ? r.I() : 0;
                            int slot = r.I() - 1;
                            if (slot < 0 || slot > 3 || (r.Op == Opcodes.EQUIP_ADD_GEM ? !P.Gems.ContainsKey(gemId) : e.Gems[slot] == 0))
                            {
                                Ack(r.Op, Err.IdNotExist);
                                return true;
                            }
                            if (e.Gems[slot] != 0) AddGem(e.Gems[slot], 1);
                            e.Gems[slot] = 0;
                            if (r.Op == Opcodes.EQUIP_ADD_GEM)
                            {
                                e.Gems[slot] = gemId;
                                AddGem(e.Gems[slot], -1);
                            }
                        }
                        mEquips.Add(e.Id);
                        Ack(r.Op);
                        return true;
                    }
                case Opcodes.ITEM_BOX_OPEN:
                    {
                        int id = r.I();
                        string[] box = T.Row("ItemBoxPro", id);
                        List<int[]> rewards = Tables.Rewards(Tables.Str(box, 8));
                        if (rewards.Count == 0)
                        {
                            Ack(r.Op, Err.IdNotExist);
                            return true;
                        }
                        // 不抽奖：依次开出第 1、2 … 个
                        int index = P.Attr(AttrType.ATTR_DAILY_ITEM_BOX_USE_NUM) % rewards.Count;
                        AddAttr(AttrType.ATTR_DAILY_ITEM_BOX_USE_NUM, 1);
                        if (P.Items.ContainsKey(Tables.Int(box, 7))) AddItem(Tables.Int(box, 7), -1);
                        Give(new[] { rewards[index] });
                        Reply(new Msg(r.Op).I(id, index + 1));
                        return true;
                    }
            }
            return false;
        }
        #endregion
    }
}
