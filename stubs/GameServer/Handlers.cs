// Stand-in for the game server (plain: not the real game's rules): the reply to every request of SendPacket.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// 服务器回的错误码（客户端 Errcode / ErrCode.txt 的编号）
    /// </summary>
    public static class Err
    {
        public const int AccountNotExist = (int)Errcode.ERR_USER_91_NOT_REGISTER;
        public const int HeroNotExist = (int)Errcode.ERR_HERO_ID_NOT_EXIST;
        public const int EquipNotExist = (int)Errcode.ERR_KIT_BAG_EQUIP_NOT_FOUND;
        public const int PwdWrong = (int)Errcode.ERR_USER_PWD_WRONG;
        public const int AccountExist = (int)Errcode.ERR_USER_ACCOUNT_EXIST;
        public const int NotPaid = (int)Errcode.ERR_PAY_NOT_FINISH;
        public const int IdNotExist = (int)Errcode.ERR_ID_NOT_EXIST;
        public const int NotLogin = (int)Errcode.ERR_USER_NOT_LOGIN;
        // 客户端自己不判断、只由服务器回的（ErrCode.txt 里有文字）
        public const int StarNotEnough = 23;
        public const int HasGetReward = 24;
        public const int TimeNotReach = 25;
        public const int NumNotEnough = 26;
    }

    /// <summary>
    /// 一个连接的请求处理：改状态，然后回客户端的读取方法所读的消息。变化的消息先发，结果最后发
    /// </summary>
    public partial class Handlers
    {
        private readonly Session mSession;
        private List<Msg> mOut;
        private readonly SortedSet<int> mItems = new SortedSet<int>(), mGems = new SortedSet<int>(), mEquips = new SortedSet<int>(), mHeroes = new SortedSet<int>(), mAttrs = new SortedSet<int>();
        private readonly SortedSet<int> mDelHeroes = new SortedSet<int>(), mDelEquips = new SortedSet<int>();

        public Handlers(Session session)
        {
            mSession = session;
        }

        private World W { get { return mSession.Server.World; } }
        private Tables T { get { return W.Tables; } }
        private Player P { get { return mSession.Player; } }

        public List<Msg> Handle(Req r)
        {
            mOut = new List<Msg>();
            try
            {
                if (!Login(r))
                {
                    if (P == null)
                    {
                        Ack(r.Op, Err.NotLogin);
                    }
                    else if (!User(r) && !Hero(r) && !Bag(r) && !Building(r) && !Battle(r) && !Shop(r) && !Misc(r))
                    {
                        Ack(r.Op);
                    }
                    if (P != null && !P.NeedRole) UpdateTasks();
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer " + r.Op + ": " + e);
                mOut.Add(Msg.Result(r.Op, Err.IdNotExist));
            }
            return mOut;
        }

        #region 发送
        private void Reply(Msg m)
        {
            Flush();
            mOut.Add(m);
        }

        private void Ack(Opcodes op, int err = 0)
        {
            Reply(Msg.Result(op, err));
        }

        /// <summary>
        /// 显示了 loading 却不等回复 opcode 的请求(建筑、名帖购买)：回复之后再发结果，由结果关掉 loading
        /// </summary>
        private void ReplyAndAck(Msg m)
        {
            Reply(m);
            mOut.Add(Msg.Result(m.Op, 0));
        }

        private void Push(Msg m)
        {
            mOut.Add(m);
        }

        /// <summary>
        /// 先把攒下的背包、武将、属性变化发出去
        /// </summary>
        private void Flush()
        {
            if (P == null)
            {
                return;
            }
            if (mAttrs.Count > 0)
            {
                mOut.Add(AttrMsg(Opcodes.USER_ATTR_CHANGE, mAttrs, false));
            }
            List<int> items = mItems.Where(id => P.Items.ContainsKey(id)).ToList();
            List<int> gems = mGems.Where(id => P.Gems.ContainsKey(id)).ToList();
            if (items.Count > 0) mOut.Add(ItemMsg(Opcodes.KIT_BAG_ITEM_CHANGE, items));
            if (mItems.Count > items.Count) mOut.Add(IdsMsg(Opcodes.KIT_BAG_ITEM_DELETE, mItems.Except(items)));
            if (gems.Count > 0) mOut.Add(GemMsg(Opcodes.KIT_BAG_GEM_CHANGE, P, gems));
            if (mGems.Count > gems.Count) mOut.Add(IdsMsg(Opcodes.KIT_BAG_GEM_DELETE, mGems.Except(gems)));
            if (mEquips.Count > 0) mOut.Add(EquipMsg(Opcodes.KIT_BAG_EQUIP_CHANGE, mEquips.Select(id => P.Equips[id])));
            if (mDelEquips.Count > 0) mOut.Add(IdsMsg(Opcodes.KIT_BAG_EQUIP_DELETE, mDelEquips));
            if (mHeroes.Count > 0) mOut.Add(HeroMsg(Opcodes.HERO_ADD, mHeroes.Select(id => P.Heroes[id])));
            if (mDelHeroes.Count > 0) mOut.Add(IdsMsg(Opcodes.HERO_DELETE, mDelHeroes));
            mAttrs.Clear(); mItems.Clear(); mGems.Clear(); mEquips.Clear(); mHeroes.Clear(); mDelHeroes.Clear(); mDelEquips.Clear();
        }
        #endregion

        #region 状态变化
        private void AddAttr(AttrType t, int num)
        {
            if (t == AttrType.ATTR_EXP)
            {
                AddExp(num);   // 经验满了就升级
                return;
            }
            P.SetAttr(t, P.Attr(t) + num);
            mAttrs.Add((int)t);
            if (t == AttrType.ATTR_SCORE) UpdateBanneret();
        }

        private void SetAttr(AttrType t, int value)
        {
            P.SetAttr(t, value);
            mAttrs.Add((int)t);
        }

        private void AddItem(int id, int num)
        {
            int have;
            P.Items.TryGetValue(id, out have);
            if (have + num > 0) P.Items[id] = have + num; else P.Items.Remove(id);
            mItems.Add(id);
        }

        private void AddGem(int id, int num)
        {
            int have;
            P.Gems.TryGetValue(id, out have);
            if (have + num > 0) P.Gems[id] = have + num; else P.Gems.Remove(id);
            mGems.Add(id);
        }

        private void HeroChanged(Hero h)
        {
            mHeroes.Add(h.Id);
        }

        private void DeleteHero(int heroId)
        {
            if (P.Heroes.Remove(heroId))
            {
                mHeroes.Remove(heroId);
                mDelHeroes.Add(heroId);
                foreach (Seat s in P.Seats.Values.Where(s => s.HeroId == heroId))
                {
                    s.HeroId = 0;
                }
            }
        }

        private void DeleteEquip(int equipId)
        {
            if (P.Equips.Remove(equipId))
            {
                mEquips.Remove(equipId);
                mDelEquips.Add(equipId);
            }
        }

        /// <summary>
        /// 发奖励：表类型 1 道具 2 装备 3 宝石 4 武将 5 属性
        /// </summary>
        private List<int[]> Give(IEnumerable<int[]> rewards, int times = 1)
        {
            List<int[]> given = new List<int[]>();
            foreach (int[] r in rewards)
            {
                int num = r[2] * times;
                switch ((TableType)r[0])
                {
                    case TableType.TABLE_TYPE_NORMA_ITEM:
                        AddItem(r[1], num);
                        break;
                    case TableType.TABLE_TYPE_GEM:
                        AddGem(r[1], num);
                        break;
                    case TableType.TABLE_TYPE_ATTR:
                        AddAttr((AttrType)r[1], num);
                        break;
                    default:
                        for (int i = 0; i < num; i++)
                        {
                            if ((TableType)r[0] == TableType.TABLE_TYPE_HERO)
                            {
                                Hero h = W.AddHero(P, r[1]);
                                if (h != null) HeroChanged(h);
                            }
                            else
                            {
                                Equip e = W.AddEquip(P, r[1]);
                                if (e != null) mEquips.Add(e.Id);
                            }
                        }
                        break;
                }
                given.Add(new int[] { r[0], r[1], num });
            }
            return given;
        }

        /// <summary>
        /// 发奖励并先推战斗奖励列表 BATTLE_REWARD_DATA
        /// </summary>
        private void GiveShown(IEnumerable<int[]> rewards, int times = 1)
        {
            List<int[]> given = Give(rewards, times);
            Msg m = new Msg(Opcodes.BATTLE_REWARD_DATA).I(given.Count);
            foreach (int[] g in given) m.I(g);
            Push(m);
        }
        #endregion

        #region 消息体
        private static Msg IdsMsg(Opcodes op, IEnumerable<int> ids)
        {
            List<int> list = ids.ToList();
            return new Msg(op).I(list.Count).I(list.ToArray());
        }

        private Msg AttrMsg(Opcodes op, IEnumerable<int> types, bool withMuscleCd)
        {
            List<int> list = types.ToList();
            Msg m = new Msg(op).I(list.Count);
            foreach (int t in list) m.I(t, P.Attrs[t]);
            if (withMuscleCd) m.I(World.Now + (P.Attr(AttrType.ATTR_MUSCLE) < MuscleMax() ? 0 : T.IntPro(101, 360)));   // 体力不满：恢复已到时
            return m;
        }

        private static Msg HeroMsg(Opcodes op, IEnumerable<Hero> heroes)
        {
            List<Hero> list = heroes.ToList();
            Msg m = new Msg(op).I(list.Count);
            foreach (Hero h in list)
            {
                m.I(h.Id, h.ProId, h.Lv, h.SkillId, h.RankerId, h.Leader, h.Atk, h.Hp, h.AtkSort).I(h.Skills).I(h.OfficerStar, h.StarExp, h.BattleEffect);
            }
            return m;
        }

        private Msg ItemMsg(Opcodes op, IEnumerable<int> ids)
        {
            List<int> list = ids.ToList();
            Msg m = new Msg(op).I(list.Count);
            foreach (int id in list) m.I(id, P.Items[id], 0);
            return m;
        }

        private static Msg GemMsg(Opcodes op, Player p, IEnumerable<int> ids)
        {
            List<int> list = ids.ToList();
            Msg m = new Msg(op).I(list.Count);
            foreach (int id in list) m.I(id, 0, p.Gems[id]);
            return m;
        }

        private static Msg EquipMsg(Opcodes op, IEnumerable<Equip> equips)
        {
            List<Equip> list = equips.ToList();
            Msg m = new Msg(op).I(list.Count);
            foreach (Equip e in list) m.I(e.ProId, e.Id, e.Lv, 0).I(e.Gems);
            return m;
        }

        private static Msg SeatMsg(Opcodes op, Player p)
        {
            Msg m = new Msg(op).I(p.Seats.Count);
            foreach (KeyValuePair<int, Seat> kv in p.Seats)
            {
                Seat s = kv.Value;
                m.I(kv.Key, s.HeroId, s.Weapon, s.Defend, s.HpEquip, s.Ranker, s.RankerNum);
            }
            return m;
        }

        private static Msg RankerMsg(Opcodes op, Player p)
        {
            Msg m = new Msg(op).I(p.Rankers.Count);
            foreach (KeyValuePair<int, int[]> kv in p.Rankers) m.I(kv.Key).I(kv.Value);
            return m;
        }

        private static Msg PairsMsg(Opcodes op, IDictionary<int, int> dic)
        {
            Msg m = new Msg(op).I(dic.Count);
            foreach (KeyValuePair<int, int> kv in dic) m.I(kv.Key, kv.Value);
            return m;
        }

        private static Msg ListMsg(Opcodes op, IDictionary<int, int[]> dic)
        {
            Msg m = new Msg(op).I(dic.Count);
            foreach (KeyValuePair<int, int[]> kv in dic) m.I(kv.Key).I(kv.Value);
            return m;
        }

        private Msg WineMsg()
        {
            return ListMsg(Opcodes.WINE_INIT, P.Wine).I(P.WineRefreshCd);
        }

        private Msg StarSoulMsg(Opcodes op, Player p)
        {
            return new Msg(op).I(p.StarSoulLayer).I(p.StarSouls);
        }

        private Msg TreasureMsg(IEnumerable<int> ids)
        {
            List<int> list = ids.ToList();
            Msg m = new Msg(Opcodes.TREASURE_CHANGE).I(list.Count);
            foreach (int id in list) m.I(id).I(P.Treasures[id]).S(string.Empty).S(string.Empty);
            return m;
        }

        /// <summary>
        /// 敌方信息、军师、武将、装备、宝石、阵位、星魂 (客户端 BATTLE_ENEMY_* 的读取顺序依赖前者)
        /// </summary>
        private void PushEnemy(Player e, int ranking = 0)
        {
            Push(new Msg(Opcodes.BATTLE_ENEMY_INFO).S(e.Nick).I(e.UserId, ranking));
            Push(RankerMsg(Opcodes.BATTLE_ENEYM_RANKER_LIST, e));
            Push(HeroMsg(Opcodes.BATTLE_ENEMY_HERO_LIST, e.Heroes.Values));
            Push(EquipMsg(Opcodes.BATTLE_ENEMY_EQUIP_LIST, e.Equips.Values));
            Push(GemMsg(Opcodes.BATTLE_ENEMY_GEM_LIST, e, e.Gems.Keys));
            Push(SeatMsg(Opcodes.BATTLE_ENEMY_TROOP_SEAT_LIST, e));
            Push(StarSoulMsg(Opcodes.BATTLE_ENEMY_STAR_SOUL, e));
        }

        /// <summary>
        /// 对手：另一个玩家，没有时是自己
        /// </summary>
        private Player Enemy(int userId)
        {
            return W.FindUser(userId) ?? W.Accounts.Values.FirstOrDefault(p => p != P) ?? P;
        }

        private int BattleEffect(Player p)
        {
            return p.Seats.Values.Where(s => p.Heroes.ContainsKey(s.HeroId)).Sum(s => p.Heroes[s.HeroId].BattleEffect);
        }
        #endregion
    }
}
