// Stand-in for the game server (plain: not the real game's rules): messages read by the added data managers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// 建筑、关卡、精英、聊天的消息体：与 src 里 FloorDataManager、GateDataManager、EliteDataManager、ChatDataManager 的读取顺序一致
    /// </summary>
    public partial class Handlers
    {
        /// <summary>
        /// FLOOR_INIT / FLOOR_CHANGE：n × {floorProId, buildProId(0=空), lv, gainCd, num}
        /// </summary>
        private Msg FloorMsg(Opcodes op, IEnumerable<int> floorIds)
        {
            List<int> list = floorIds.ToList();
            Msg m = new Msg(op).I(list.Count);
            foreach (int id in list)
            {
                Floor f = P.Floors[id];
                m.I(id, f.BuildProId, f.Lv, f.GainCd, f.Num);
            }
            return m;
        }

        /// <summary>
        /// FLOOR_CD_INIT / FLOOR_CD_CHANGE：n × {cdId, floorProId(0=空闲), cdTime}
        /// </summary>
        private Msg CdMsg(Opcodes op, IEnumerable<int> cdIds)
        {
            List<int> list = cdIds.ToList();
            Msg m = new Msg(op).I(list.Count);
            foreach (int id in list) m.I(id).I(P.Cds[id]);
            return m;
        }

        /// <summary>
        /// GATE_INIT / GATE_CHANGE：当前关卡 id, isWin, cd, 攻打次数, 9 个阵位血量；n × {gateId, 星级}
        /// </summary>
        private Msg GateMsg(Opcodes op)
        {
            Msg m = new Msg(op).I(P.GateId, P.GateIsWin, 0, P.GateAtkNum).I(new int[9]);
            return m.I(P.GateStars.Count).I(P.GateStars.SelectMany(kv => new[] { kv.Key, kv.Value }).ToArray());
        }

        /// <summary>
        /// GATE_CHAPTER_INIT：n × {chapterId, 3 × 是否已领星级奖励}
        /// </summary>
        private Msg ChapterMsg(Opcodes op)
        {
            Msg m = new Msg(op).I(P.ChapterRewards.Count);
            foreach (KeyValuePair<int, int> kv in P.ChapterRewards)
            {
                m.I(kv.Key, kv.Value & 1, (kv.Value >> 1) & 1, (kv.Value >> 2) & 1);
            }
            return m;
        }

        /// <summary>
        /// ELITE_INIT / ELITE_CHANGE：n × {eliteProId, atkNum, goldAtkNum, isInGoldAtk}
        /// </summary>
        private Msg EliteMsg(Opcodes op, IEnumerable<int> ids)
        {
            List<int> list = ids.ToList();
            Msg m = new Msg(op).I(list.Count);
            foreach (int id in list) m.I(id).I(P.Elites[id]);
            return m;
        }

        /// <summary>
        /// CHAT_MSG_ADD_ONE：msgId, 频道, 消息类型, 国家, userId, 名字, 内容, 通知类型, 5 个整数, 2 个字符串
        /// </summary>
        private Msg ChatMsg(int msgId, int channel, string text)
        {
            return new Msg(Opcodes.CHAT_MSG_ADD_ONE).I(msgId, channel, 0, P.Country, P.UserId).S(P.Nick).S(text)
                .I(0, 0, 0, 0, 0, 0).S(string.Empty).S(string.Empty);
        }
    }
}
