// Stand-in for the game server (plain: not the real game's rules): accounts and players in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public class Hero
    {
        public int Id, ProId, Lv = 1, SkillId, RankerId, Leader, Atk, Hp, AtkSort, OfficerStar, StarExp, BattleEffect;
        public int[] Skills = new int[3];
    }

    public class Equip
    {
        public int Id, ProId, Lv = 1;
        public int[] Gems = new int[4];
    }

    public class Seat
    {
        public int HeroId, Weapon, Defend, HpEquip, Ranker, RankerNum;
    }

    public class Floor
    {
        public int BuildProId, Lv, GainCd, Num;
    }

    public class Player
    {
        public string Account, Pwd, Nick;
        public bool NeedRole;   // 注册后还没创建角色：进入游戏时回 USER_NEED_CREATE_ROLE
        public int UserId, Country = 1, BanneretProId, IsGetPayFirstReward, IsOpenAutoBattle, BattleSpeedLv;
        public int NextId = 1;
        public readonly SortedDictionary<int, int> Attrs = new SortedDictionary<int, int>();
        public readonly SortedDictionary<int, Hero> Heroes = new SortedDictionary<int, Hero>();
        public readonly SortedDictionary<int, int> Items = new SortedDictionary<int, int>();
        public readonly SortedDictionary<int, int> Gems = new SortedDictionary<int, int>();
        public readonly SortedDictionary<int, Equip> Equips = new SortedDictionary<int, Equip>();
        public readonly SortedDictionary<int, Seat> Seats = new SortedDictionary<int, Seat>();
        public readonly SortedDictionary<int, int[]> Rankers = new SortedDictionary<int, int[]>();
        public readonly SortedDictionary<int, Floor> Floors = new SortedDictionary<int, Floor>();
        public readonly SortedDictionary<int, int[]> Cds = new SortedDictionary<int, int[]>();   // cdId -> {floorProId, cdTime}
        public int GateId, GateIsWin, GateAtkNum;
        public readonly SortedDictionary<int, int> GateStars = new SortedDictionary<int, int>();
        public readonly SortedDictionary<int, int> ChapterRewards = new SortedDictionary<int, int>(); // chapterId -> 已领奖励位
        public readonly SortedDictionary<int, int[]> Elites = new SortedDictionary<int, int[]>();      // eliteProId -> {atkNum, goldAtkNum, isInGoldAtk}
        public readonly SortedDictionary<int, int[]> Wine = new SortedDictionary<int, int[]>();        // seatId -> {heroProId, isSelect, isBuy, isOpen}
        public int WineRefreshCd;
        public readonly SortedDictionary<int, int> ShopBought = new SortedDictionary<int, int>();
        public readonly SortedDictionary<int, int> SecretBought = new SortedDictionary<int, int>();
        public readonly SortedDictionary<int, int> PrestigeBought = new SortedDictionary<int, int>();
        public readonly SortedDictionary<int, int> GoldExchangeBought = new SortedDictionary<int, int>();
        public readonly SortedDictionary<int, int[]> Advance = new SortedDictionary<int, int[]>();     // advanceEliteId -> {advanceId, atkNum}
        public readonly SortedDictionary<int, int[]> Devils = new SortedDictionary<int, int[]>();      // devilId -> {winNum, isWin, 9 hp}
        public readonly SortedDictionary<int, int[]> Treasures = new SortedDictionary<int, int[]>();   // treasureProId -> 10 ints (sliverProId .. eventValue3)
        public readonly SortedDictionary<int, int> SystemMails = new SortedDictionary<int, int>();    // id -> isOpen
        public readonly SortedDictionary<int, int> Illustrations = new SortedDictionary<int, int>();
        public readonly SortedDictionary<int, int[]> TaskMain = new SortedDictionary<int, int[]>();    // type -> {proId, canGet, isGet}
        public readonly SortedDictionary<int, int[]> TaskDaily = new SortedDictionary<int, int[]>();   // proId -> {canGet, isGet}
        public readonly SortedDictionary<int, int[]> OnlineRewards = new SortedDictionary<int, int[]>(); // proId -> {isGet, time}
        public readonly SortedDictionary<int, int> Features = new SortedDictionary<int, int>();
        public readonly SortedDictionary<int, int[]> LuckyBoxes = new SortedDictionary<int, int[]>();  // proId -> {freeNum, freeCd}
        public readonly List<int[]> Mails = new List<int[]>();   // 战报 {mailId, mailProId, sendUserId, time, isOpen, value0..value4}
        public int NewRewardId, IsGetNewReward;
        public int GuideId, GuideFinish;
        public bool Paused;   // 客户端切到后台(USER_PAUSE)，回来(USER_PAUSE_BACK)时清掉
        public int StarSoulLayer;
        public int ArenaRewardCd;   // 竞技场下次领每日奖励的时间，0 为还没进过竞技场
        public int ArenaAtkCd;   // 竞技场下次恢复一次挑战的时间，0 为次数满、不在恢复
        public int[] StarSouls = new int[12];
        public int TeacherUserId;
        public readonly SortedDictionary<int, int> Students = new SortedDictionary<int, int>();    // 徒弟 userId -> 已领奖励等级

        public int Attr(AttrType t)
        {
            int v;
            return Attrs.TryGetValue((int)t, out v) ? v : 0;
        }

        public void SetAttr(AttrType t, int v)
        {
            Attrs[(int)t] = v;
        }

        public int NewId()
        {
            return NextId++;
        }
    }

    /// <summary>
    /// 服务器的全部状态；调用方持有 lock(World)
    /// </summary>
    public partial class World
    {
        public readonly Tables Tables;
        public readonly Dictionary<string, Player> Accounts = new Dictionary<string, Player>();
        public int ChatMsgId;
        /// <summary>
        /// --tutorial：新账号从新手引导的第一步开始，否则记为已完成
        /// </summary>
        public bool Tutorial;
        /// <summary>
        /// 竞技场每日奖励的倒计时秒数（--wait-seconds 改短）
        /// </summary>
        public int ArenaRewardSeconds = 86400;
        /// <summary>
        /// 竞技场恢复一次挑战的秒数：IntPro 竞技场挑战恢复时间（--wait-seconds 改短）
        /// </summary>
        public int ArenaAtkSeconds;
        /// <summary>
        /// --level：新账号的等级（LevelInfoPro 里有的），否则从第一级开始
        /// </summary>
        public int StartLevel;
        private int mNextUserId = 10001;

        public World(Tables tables)
        {
            Tables = tables;
            ArenaAtkSeconds = tables.IntPro((int)IntProEnum.INT_ARENA_ATK_CD, 600);
        }

        public static int Now
        {
            get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
        }

        public Player FindUser(int userId)
        {
            return Accounts.Values.FirstOrDefault(p => p.UserId == userId);
        }

        /// <summary>
        /// 注册即建角色：从表里取初始的国家、头像、武将、军师、建筑、关卡、星魂层、引导
        /// </summary>
        public Player Create(string account, string pwd)
        {
            Tables t = Tables;
            Player p = new Player();
            p.Account = account;
            p.Pwd = pwd;
            p.Nick = account;
            p.UserId = mNextUserId++;
            string[] role = t.Rows("RoleSelectHeroPro").FirstOrDefault();
            p.Country = role != null ? Tables.Int(role, 1) : t.FirstId("CountryPro");
            int heroProId = role != null ? Tables.Int(role, 2) : t.FirstId("HeroPro");
            p.BanneretProId = t.FirstId("BanneretPro");

            int headImg = t.Has("HeroPro", 1101) ? 1101 : t.FirstId("HeroPro");
            p.SetAttr(AttrType.ATTR_LV, t.Has("LevelInfoPro", StartLevel) ? StartLevel : Math.Max(1, t.FirstId("LevelInfoPro")));
            p.SetAttr(AttrType.ATTR_HEAD_IMG_ID, headImg);
            p.SetAttr(AttrType.ATTR_GOLD, 1000);
            p.SetAttr(AttrType.ATTR_SILVER, 10000);
            p.SetAttr(AttrType.ATTR_EXPLOIT, 1000);
            p.SetAttr(AttrType.ATTR_FORAGE, 1000);
            p.SetAttr(AttrType.ATTR_MUSCLE, t.IntPro(100, 60));
            p.SetAttr(AttrType.ATTR_ARENA_ATK_NUM, t.IntPro(701, 5));
            p.SetAttr(AttrType.ATTR_PLUNDER_ATK_NUM, 5);
            p.SetAttr(AttrType.ATTR_SIGN_IN_ID, t.FirstId("SignInPro"));
            p.SetAttr(AttrType.ATTR_IS_OPEN_MUSIC, 1);
            p.SetAttr(AttrType.ATTR_IS_OPEN_SOUND, 1);
            p.SetAttr(AttrType.ATTR_IS_OPEN_SPEAK, 1);
            foreach (AttrType a in new AttrType[] { AttrType.ATTR_IS_OPEN_FRIEND, AttrType.ATTR_IS_OPEN_EQUIP_MSG })
            {
                p.SetAttr(a, 1);
            }
            foreach (int id in t.Ids("UserAttrPro"))
            {
                if (!p.Attrs.ContainsKey(id))
                {
                    p.Attrs[id] = 0;
                }
            }

            foreach (string[] r in t.Rows("RankerPro"))
            {
                p.Rankers[Tables.Int(r, 0)] = new int[3];
            }
            Hero hero = AddHero(p, heroProId);
            for (int seat = 1; seat <= 9; seat++)
            {
                p.Seats[seat] = new Seat();
            }
            if (hero != null)
            {
                p.Seats[1].HeroId = hero.Id;
            }

            foreach (string[] r in t.Rows("FloorPro"))
            {
                int floorId = Tables.Int(r, 0);
                if (!IsFloorOpen(r, p)) continue;   // 未开放的地块不下发（客户端显示解锁提示）
                string[] build = t.Rows("BuildPro").FirstOrDefault(b => Tables.Int(b, 7) == floorId);
                Floor f = new Floor();
                f.BuildProId = build != null ? Tables.Int(build, 0) : 0;
                f.Lv = build != null ? 1 : 0;
                p.Floors[floorId] = f;
            }
            int cdNum = t.IntPro(500, 2);
            for (int i = 1; i <= cdNum; i++)
            {
                p.Cds[i] = new int[2];
            }

            p.GateId = t.FirstId("GatePro");
            p.StarSoulLayer = t.FirstId("StarSoulLayerPro");
            // 新手引导记为已完成（最后一个引导 id, 1），不走脚本化的首战；--tutorial 时从第一个引导开始（未完成）
            p.GuideId = Tutorial ? t.FirstId("GuidePro") : t.Ids("GuidePro").DefaultIfEmpty(0).Max();
            p.GuideFinish = Tutorial ? 0 : 1;
            p.NewRewardId = t.FirstId("NewRewardPro");
            foreach (int id in t.Ids("ActivityDevilPro"))
            {
                p.Devils[id] = new int[11];
            }
            foreach (int id in t.Ids("SystemMailPro"))
            {
                p.SystemMails[id] = 0;
            }
            foreach (int id in Enum.GetValues(typeof(FeatureEnterProIdEnum)))
            {
                p.Features[id] = 0;
            }
            RefreshWine(p);
            Accounts[account] = p;
            return p;
        }

        public Hero AddHero(Player p, int heroProId)
        {
            string[] r = Tables.Row("HeroPro", heroProId);
            if (r == null)
            {
                return null;
            }
            Hero h = new Hero();
            h.Id = p.NewId();
            h.ProId = heroProId;
            h.Lv = Math.Max(1, Tables.Int(r, 33));
            SetHeroPro(h, r);
            p.Heroes[h.Id] = h;
            return h;
        }

        public void SetHeroPro(Hero h, string[] r)
        {
            h.ProId = Tables.Int(r, 0);
            h.SkillId = Tables.Int(r, 5);
            h.RankerId = Tables.Int(r, 6);
            h.Leader = Tables.Int(r, 7);
            h.Atk = Tables.Int(r, 8);
            h.Hp = Tables.Int(r, 9);
            h.AtkSort = Tables.Int(r, 11);
            h.BattleEffect = h.Atk + h.Hp;
        }

        public Equip AddEquip(Player p, int equipProId)
        {
            if (!Tables.Has("EquipPro", equipProId))
            {
                return null;
            }
            Equip e = new Equip();
            e.Id = p.NewId();
            e.ProId = equipProId;
            p.Equips[e.Id] = e;
            return e;
        }

        /// <summary>
        /// 名帖：酒馆的 6 个位置，依次取可购买的武将
        /// </summary>
        public void RefreshWine(Player p)
        {
            List<int> heroIds = Tables.Rows("HeroPro").Where(r => Tables.Int(r, 15) == 1).Select(r => Tables.Int(r, 0)).ToList();
            p.Wine.Clear();
            for (int seat = 1; seat <= 6 && heroIds.Count > 0; seat++)
            {
                p.Wine[seat] = new int[] { heroIds[seat % heroIds.Count], 0, 0, 0 };
            }
            p.WineRefreshCd = Now + 3600;
        }
    }
}
