/*
 * Shows the arena ranking list. After one frame it creates one ArenaPlayerItem per ranking entry,
 * one per frame, and fills each through InitInf only, so the rows show information without fight
 * or reward buttons. Closing fades the panel out and calls ShowMenu on its parent to bring back
 * the arena menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArenaRankingManager : MonoBehaviour
{
  
    public UIGrid grid2;
    public GameObject playerItem;
    public GameObject closeBtn;

    public UIScrollView mScrollView;

    public UILabel areanTime;
    public float springStrength = 8f;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(closeBtn).onClick = ClosePop;
        Init();
    }

    void Init()
    {
        StartCoroutine(InitSort());
    }

    /// <summary>
    /// 初始化竞技场排行榜的玩家
    /// </summary>
    /// <returns></returns>
    IEnumerator InitSort()
    {
        yield return null;

        List<ArenaShowData> arenaShowDataList = Singleton<UserDataManager>.Instance.mArenaDataManager.mArenaRankShowDataList;
        int i = 0;
        foreach (ArenaShowData arenaShowData in arenaShowDataList)
        {
            GameObject item = Instantiate(playerItem) as GameObject;
            item.transform.parent = grid2.transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            item.name = i.ToString("000");
            ArenaPlayerItem temp = item.GetComponent<ArenaPlayerItem>();
            temp.InitInf(arenaShowData);
            i++;

            yield return null;
            grid2.repositionNow = true;
        }

        grid2.repositionNow = true;

    }



    void ClosePop(GameObject sender)
    {
        PopViewAnimManager.PlayOut(gameObject, PopViewInOutAnim.FadeOut, 0.5f, transform.parent.gameObject, "ShowMenu");
    }


    
    void AddFightingCount(GameObject sender)
    {
        int challengeTimes = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM);
        // The purchase is offered only below a fixed five attempts; confirming calls the
        // parameterless overload, which checks gold before sending.
        if (challengeTimes < 5)
        {
            GlobalModule.Instance.ShowTips("确定花费" + Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_BUY_COST_MONEY) + "元宝购买竞技场次数？" , AddFightingCount);
        }
    }

    public void AddFightingCount()
    {
        if (GlobalModule.Instance.IsGoldEnough(Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_BUY_COST_MONEY)))
        {
            Singleton<SendPacket>.Instance.ARENA_BUY_ATK_NUM();
        }
    }
   
}
