// Stand-in for the game server (plain: not the real game's rules): the town — plots opened by level, builders, stamina cap, experience and level-up.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class World
    {
        /// <summary>
        /// 建筑升级占用工匠的秒数；0 = 立即完成（客户端倒计时到 0 即发完成）
        /// </summary>
        public int UpgradeSeconds;

        /// <summary>
        /// FloorPro：id, 是否VIP, 开放等级(VIP等级), 类型。开放条件满足的地块才属于玩家
        /// </summary>
        public static bool IsFloorOpen(string[] floorPro, Player p)
        {
            AttrType lv = Tables.Int(floorPro, 1) == 1 ? AttrType.ATTR_VIP_LV : AttrType.ATTR_LV;
            return p.Attr(lv) >= Tables.Int(floorPro, 2);
        }
    }

    public partial class Handlers
    {
        /// <summary>
        /// 加经验：满 LevelInfoPro 的升级经验就升级，推 USER_UP_LV，再推新开放的地块 FLOOR_OPEN
        /// </summary>
        private void AddExp(int exp)
        {
            int srcLv = P.Attr(AttrType.ATTR_LV), lv = srcLv;
            int have = P.Attr(AttrType.ATTR_EXP) + exp, muscle = 0;
            string[] info;
            while ((info = T.Row("LevelInfoPro", lv)) != null && T.Has("LevelInfoPro", lv + 1) && have >= Tables.Int(info, 1))
            {
                have -= Tables.Int(info, 1);
                lv++;
                string[] up = T.Row("LevelInfoPro", lv);
                muscle += Tables.Int(up, 3) + lv * Tables.Int(up, 4);   // 每升一级恢复的体力（LevelInfoPro.LvUpGetMuscle）
            }
            SetAttr(AttrType.ATTR_EXP, have);
            if (lv == srcLv) return;
            P.SetAttr(AttrType.ATTR_LV, lv);
            AddAttr(AttrType.ATTR_MUSCLE, muscle);
            Push(new Msg(Opcodes.USER_UP_LV).I(srcLv, lv));
            OpenFloors();
        }

        /// <summary>
        /// 爵位跟着积分：积分落在 BanneretPro 的最小、最大积分之间的那一行；变了推 USER_BASE_INFO（客户端升爵时弹 BanLvUpPanel）
        /// </summary>
        private void UpdateBanneret()
        {
            int score = P.Attr(AttrType.ATTR_SCORE);
            string[] row = T.Rows("BanneretPro").FirstOrDefault(b => score >= Tables.Int(b, 1) && score <= Tables.Int(b, 2));
            if (row == null || Tables.Int(row, 0) == P.BanneretProId) return;
            P.BanneretProId = Tables.Int(row, 0);
            Push(new Msg(Opcodes.USER_BASE_INFO).I(P.BanneretProId));
        }

        /// <summary>
        /// 体力上限：初始值 - 1 + 等级（同客户端 LobbyManager 显示的上限）
        /// </summary>
        private int MuscleMax()
        {
            return T.IntPro(100, 60) - 1 + P.Attr(AttrType.ATTR_LV);
        }

        /// <summary>
        /// 招募工匠：多一个建造队列（替身不扣费）；客户端由属性变化刷新工匠数，所以推一次元宝
        /// </summary>
        private void HireBuilder()
        {
            int cdId = P.Cds.Count == 0 ? 1 : P.Cds.Keys.Max() + 1;
            P.Cds[cdId] = new int[2];
            AddAttr(AttrType.ATTR_GOLD, 0);
        }

        /// <summary>
        /// 建筑升级完成的经验：BuildPro 升级经验系数 × (等级-1) + 初值（同客户端 BuildPro.mLvUpExp）
        /// </summary>
        private void AddBuildExp(int floorId)
        {
            string[] b = T.Row("BuildPro", P.Floors[floorId].BuildProId);
            if (b != null) AddExp(Tables.Int(b, 8) * (P.Floors[floorId].Lv - 1) + Tables.Int(b, 9));
        }

        /// <summary>
        /// 等级或VIP等级提升后，新满足开放条件的地块（空地）逐个推 FLOOR_OPEN
        /// </summary>
        private void OpenFloors()
        {
            foreach (string[] r in T.Rows("FloorPro").Where(r => !P.Floors.ContainsKey(Tables.Int(r, 0)) && World.IsFloorOpen(r, P)).ToList())
            {
                int floorId = Tables.Int(r, 0);
                string[] build = T.Rows("BuildPro").FirstOrDefault(b => Tables.Int(b, 7) == floorId);
                Floor f = new Floor();
                f.BuildProId = build != null ? Tables.Int(build, 0) : 0;
                f.Lv = build != null ? 1 : 0;
                P.Floors[floorId] = f;
                Push(new Msg(Opcodes.FLOOR_OPEN).I(floorId, f.BuildProId, f.Lv, f.GainCd, f.Num));
            }
        }
    }
}
