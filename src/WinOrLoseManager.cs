/*
 * Start binds the back button and fills both labels once. The result text comes from
 * FightingManager.IsWin, and a missing FightingManager instance counts as a loss. Rewards come
 * from UserDataManager: normally the battle-over reward list. For plunder fights they are three
 * attribute rewards built from the plunder battle-over message instead.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗结算界面（Fighting/WinOfLosePanel）：胜负由 FightingManager 判定，奖励是服务器结算回来的
/// </summary>
public class WinOrLoseManager : MonoBehaviour
{
    public UILabel resultLabel;   //胜利 / 失败
    public UILabel rewardLabel;   //获得的奖励
    public GameObject backBtn;    //返回主城

    void Start()
    {
        UIEventListener.Get(backBtn).onClick = BackToLobby;
        Init();
    }

    void Init()
    {
        resultLabel.text = (FightingManager.Instance != null && FightingManager.Instance.IsWin) ? "胜利" : "失败";

        List<RewardGoodPro> rewardList = Singleton<UserDataManager>.Instance.mRewardDataManager.mBattleOverRewardList;
        if (GlobalModule.Instance.playerFightingWith == FightingWith.Plunder)
        {
            //掠夺的结算：银两、积分、战功
            PlunderBattleOverMsg msg = Singleton<UserDataManager>.Instance.mPlunderDataManager.mPlunderBattleOverMsg;
            DownLoadDataManger data = Singleton<UserDataManager>.Instance.downLoadDataManager;
            // Plunder builds a new local list, so mBattleOverRewardList itself is left unchanged.
            rewardList = new List<RewardGoodPro>();
            rewardList.Add(data.CreateRewardPro(TableType.TABLE_TYPE_ATTR, (int)AttrType.ATTR_SILVER, msg.mIncSliver));
            rewardList.Add(data.CreateRewardPro(TableType.TABLE_TYPE_ATTR, (int)AttrType.ATTR_SCORE, msg.mIncScore));
            rewardList.Add(data.CreateRewardPro(TableType.TABLE_TYPE_ATTR, (int)AttrType.ATTR_EXPLOIT, msg.mIncExploit));
        }

        string str = string.Empty;
        foreach (RewardGoodPro reward in rewardList)
        {
            // Null entries and zero amounts are skipped. For example, amounts of 100, 0 and 10
            // produce two "name+amount" parts.
            if (reward != null && reward.mRewardNum > 0)
            {
                str += reward.mCard.GetName() + "+" + reward.mRewardNum + "  ";
            }
        }
        // Each part ends with two spaces, which Trim removes. If no part was added, the no-reward
        // text is shown instead.
        rewardLabel.text = str == string.Empty ? "没有获得奖励" : str.Trim();
    }

    void BackToLobby(GameObject sender)
    {
        //回到主城，LobbyManager.FightingJump 打开战斗前的界面
        GlobalModule.Instance.LoadLevel("Lobby");
    }
}
