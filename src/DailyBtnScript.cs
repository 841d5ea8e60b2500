/*
 * Shows one reward row for one of six sources: main task, daily task, online reward, new-player
 * reward, single recharge or cumulative recharge. Each Init overload stores its source in a field
 * and swaps the background texture and done mark by whether the reward can be claimed. It then
 * fills the labels and rebuilds the reward grid from the goods template. A click on the row tests
 * the stored sources in a fixed order and hands the first claimable one to the task or recharge
 * manager. Online rows refresh their countdown each second while enabled, and recharge hero
 * rewards can open a hero skill popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务 活动 模块 任务按钮
/// </summary>
public class DailyBtnScript : MonoBehaviour
{
    /// <summary>
    /// Template cloned once per reward into grid; the GoodsScript on each copy fills it from its
    /// RewardGoodPro.
    /// </summary>
    public GoodsScript goods;

    /// <summary>
    /// Icon beside the row; its atlas and sprite come from the task type icon or from the first
    /// reward's card.
    /// </summary>
    public UISprite img;

    public GameObject imgBtn;

    public UITexture backGround;
        
    /// <summary>
    /// Done mark, shown by each Init when its source's claim condition holds.
    /// </summary>
    public UISprite DoneSprite;
    public UILabel nameLab;
    public UILabel explanLab;
    public UILabel numLab;
    public UIGrid grid;
    public UIAtlas commonAtlas;
    public UIAtlas goodsAtlas;

    /// <summary>
    /// Set by the main-task Init; the no-argument Init re-reads it, and BtnOnClick tests it first.
    /// </summary>
    public TaskMainData data;

    /// <summary>
    /// Set by the daily-task Init and tested second on click.
    /// </summary>
    public TaskDailyData data2;

    /// <summary>
    /// Receives claim requests for main, daily, online and new-player rewards; manager2 receives
    /// the two recharge kinds.
    /// </summary>
    public MissionManager manager;

  
    public UIAtlas common;
    public UIAtlas heroAtlas;
    public RechargeManager manager2;
    /// <summary>
    /// Quality frame around img, switched on for hero rewards and given the hero's colour sprite.
    /// </summary>
    public UISprite Biankuang;
    /// <summary>
    /// Star sprite, shown only by the cumulative-recharge Init for a hero reward.
    /// </summary>
    public UISprite start;

    /// <summary>
    /// Hero card and its reward entry for ShowHero; only the two recharge Inits set them, and only
    /// when the first reward is a hero.
    /// </summary>
    private HeroPro mHeroPro;
    private RewardGoodPro mRewardGoodPro;

    public GameObject GoBtn;
    void Start()
    {
        // The whole row acts as the claim button; = replaces any earlier handler, while the jump
        // button uses += so other listeners on it are kept.
        UIEventListener.Get(gameObject).onClick = BtnOnClick;//领取按钮事件
        UIEventListener.Get(imgBtn).onClick = ShowHero;//英雄按钮事件
        UIEventListener.Get(GoBtn).onClick += GoPop;//跳转按钮事件

    }

    /// <summary>
    /// 跳转按钮点击事件
    /// </summary>
    /// <param name="go"></param>
    private void GoPop(GameObject go)
    {
        // Only calls manager.GetClose with no sender; the target view is held by the
        // PopJumpControl that SetGoBtn adds to the same button.
        manager.GetClose(null);
    }

    /// <summary>
    /// 点击按钮
    /// </summary>
    /// <param name="sender"></param>
    private void BtnOnClick(GameObject sender)
    {

        // Sources are tried in this order, and only the first whose claim condition holds is sent;
        // if none holds, the click does nothing.
        if (data != null && data.tIsCanGetReward == 1)
        {
            // Task-side sources go to manager with this row as changeBtn; the recharge sources
            // further down use manager2 the same way.
            manager.changeBtn = this;
            manager.ShowTip(data);
        }
        else if (data2 != null && data2.IsCanGetReward())
        {
            manager.changeBtn = this;
            manager.ShowTip(data2);
        }
        else if (onlineRewardData != null && onlineRewardData.IsCanGetReward())
        {
            manager.changeBtn = this;
            manager.ShowTip(onlineRewardData);
        }
        else if (newRewardPro != null && newRewardPro.tId == Singleton<UserDataManager>.Instance.mNewRewardDataManager.tNewRewardId && Singleton<UserDataManager>.Instance.mNewRewardDataManager.tIsGetNewReward == 0)
        {
            manager.changeBtn = this;
            manager.ShowTip(newRewardPro);
        }
        else if (payOneReward != null && payOneReward.tPayNum > 0)
        {
            manager2.changeBtn = this;
            manager2.ShowTip(payOneReward);
        }
        else if (paySumRewardData != null && paySumRewardData.mPaySumRewardPro.tPayGold <= Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PAY_SUM_GOLD))
        {
            manager2.changeBtn = this;
            manager2.ShowTip(paySumRewardData);
        }

    }
    #region 替换背景图
    /// <summary>
    /// x切换贴图
    /// </summary>
    private void ChangeTexture()
    {
        // Loaded from Resources on every call and put on the background for the claimable look;
        // ResetTexture puts back the default texture.
        Texture texture = (Texture)Resources.Load("prefab/jingjichangtiao03");
        backGround.mainTexture = texture;
    }

    private void ResetTexture()
    {
        Texture texture = (Texture)Resources.Load("prefab/jingjichangtiao");
        backGround.mainTexture = texture;
    }
    #endregion 替换背景图
    /// <summary>
    /// 活动任务
    /// </summary>
    /// <param name="taskMainData"></param>
    internal void Init(TaskMainData taskMainData)
    {
        // Every Init hides the star sprite first; only the cumulative-recharge Init turns it on
        // again, for a hero reward.
        start.gameObject.SetActive(false); 
        data = taskMainData;
        ChangeTexture();
        #region 替换背景图
        // A tIsCanGetReward of 1 means claimable and gets the changed texture plus the done mark;
        // any other value gets the default look.
        if (taskMainData.tIsCanGetReward == 1)
        {
            ChangeTexture();
            DoneSprite.gameObject.SetActive(true);
        }
        else
        {
            ResetTexture();
            DoneSprite.gameObject.SetActive(false);
        }
        #endregion 替换背景图
        explanLab.text = taskMainData.GetTaskMainPro().tDescForUser;
        nameLab.text = taskMainData.GetTaskMainPro().tTitle;
        // The grid is rebuilt from this list: old children are destroyed, then one goods copy is
        // added per reward.
        List<RewardGoodPro> goodList = taskMainData.GetTaskMainPro().mRuleRewardPro.mRewardGoodProList;
        KitBagAtlasManager.Instance.SetSprite(img, taskMainData.GetTaskMainPro().mTaskMainTypePro.tIconImg);
        // Unity's Destroy takes effect at the end of the frame, so destroying children while
        // looping over them is allowed, but the old items stay in the grid until then.
        foreach (Transform item in grid.transform)
        {
            Destroy(item.gameObject);
        }

        foreach (RewardGoodPro item in goodList)
        {
            // NGUITools.AddChild instantiates the template under the grid and gives it the grid's
            // layer.
            GameObject good = NGUITools.AddChild(grid.gameObject, goods.gameObject);
            good.GetComponent<GoodsScript>().Init(item);        
        }
        // Makes the NGUI grid lay out its children again on its next update.
        grid.repositionNow = true;

    }

    /// <summary>
    /// 重新刷新活动任务
    /// </summary>
    internal void Init()
    {
        // Redraws from the stored main task, so Init(TaskMainData) must have run first or data is
        // null.
        Init(data);
    }

    /// <summary>
    /// 设置跳转按钮组件
    /// </summary>
    /// <param name="taskDailyData"></param>
    private void SetGoBtn(TaskDailyData taskDailyData)
    {
        // Adds a PopJumpControl and sets its target view from the daily task type; types not
        // listed leave popViewName unset.
        PopJumpControl popJumpControl = GoBtn.AddComponent<PopJumpControl>();
        switch (taskDailyData.mTaskDailyPro.mTaskDailyTypePro.tId)
        {
            case TaskDailyTypeEnum.TASK_DAILY_ELITE_WIN:
                popJumpControl.popViewName = PopViewEnum.Lobby_GateInPanel;
                break;
            case TaskDailyTypeEnum.TASK_DAILY_ARENA_ATK:
                popJumpControl.popViewName = PopViewEnum.Lobby_ArenaInPanel;
                break;
            case TaskDailyTypeEnum.TASK_DAILY_PLUNDER_ATK:
                popJumpControl.popViewName = PopViewEnum.Lobby_PlunderInPanel;
                break;
            case TaskDailyTypeEnum.TASK_DAILY_EQUIP_LV_UP:
                popJumpControl.popViewName = PopViewEnum.Lobby_SelectHeroPop;
                break;
            case TaskDailyTypeEnum.TASK_DAILY_ACTIVITY_JOIN:
                popJumpControl.popViewName = PopViewEnum.Lobby_Plot;
                break;
            case TaskDailyTypeEnum.TASK_DAILY_ITEM_BOX_USE_NUM:
                popJumpControl.popViewName = PopViewEnum.Lobby_WinePanel;
                break;
            case TaskDailyTypeEnum.TASK_DAILY_GATE_WIN_NUM:
                popJumpControl.popViewName = PopViewEnum.Lobby_GateInPanel;
                break;
            case TaskDailyTypeEnum.TASK_DAILY_GOLD_EXCHANGE:
                // For gold exchange tasks, the first tValue entry decides the case: 3 and 6 both
                // open GoldPointPanel but give the button different names, and other values set
                // nothing.
                if (taskDailyData.mTaskDailyPro.tValue[0] == 3)//购买军饷
                {
                    GoBtn.name = "BuySliverBtn";
                    popJumpControl.popViewName = PopViewEnum.GoldPointPanel;

                }
                else if (taskDailyData.mTaskDailyPro.tValue[0] == 6)//购买功勋
                {
                        popJumpControl.popViewName = PopViewEnum.GoldPointPanel;
                    GoBtn.name = "ExploitBtn";
                }
                break;
            default:
                break;
        }


    }


    /// <summary>
    /// 每日任务
    /// </summary>
    /// <param name="taskDailyData"></param>
    internal void Init(TaskDailyData taskDailyData)
    {
        start.gameObject.SetActive(false);
        data2 = taskDailyData;

        #region 替换背景
        // Claimable: done mark, description without progress, and the jump button hidden.
        if (taskDailyData.IsCanGetReward())
        {
          
            ChangeTexture();
            DoneSprite.gameObject.SetActive(true);
            explanLab.text = taskDailyData.mTaskDailyPro.tDescForUser;
            GoBtn.SetActive(false);
        }
        else
        {
            DoneSprite.gameObject.SetActive(false);
            // Not claimable: the progress string from GetProcessStr is added after the
            // description.
            explanLab.text = taskDailyData.mTaskDailyPro.tDescForUser + taskDailyData.GetProcessStr();
            // The daily time reward type gets no jump button; every other type shows it, and
            // SetGoBtn runs in both cases.
            if (taskDailyData.mTaskDailyPro.mTaskDailyTypePro.tId == TaskDailyTypeEnum.TASK_DAILY_DAILY_TIME_REWARD)
            {
                GoBtn.SetActive(false);
            }
            else
            {
            GoBtn.SetActive(true);
            }
            SetGoBtn(taskDailyData);
        }
        #endregion 
        nameLab.text = taskDailyData.mTaskDailyPro.tTitle;
        List<RewardGoodPro> goodList = taskDailyData.mTaskDailyPro.mRuleRewardPro.mRewardGoodProList;
        KitBagAtlasManager.Instance.SetSprite(img, taskDailyData.mTaskDailyPro.mTaskDailyTypePro.tIconImg);
        foreach (Transform item in grid.transform)
        {
            Destroy(item.gameObject);
        }

        foreach (RewardGoodPro item in goodList)
        {
            GameObject good = NGUITools.AddChild(grid.gameObject, goods.gameObject);
            good.GetComponent<GoodsScript>().Init(item);
        }


    }

    /// <summary>
    /// Set at the end of the online-reward Init; OnEnable checks it to start the countdown loop.
    /// </summary>
    private bool isOnline = false;



    /// <summary>
    /// 在线奖励任务
    /// </summary>
    /// <param name="onlineRewardData"></param>
    internal void Init(OnlineRewardData onlineRewardData)
    {
        start.gameObject.SetActive(false);
        this.onlineRewardData = onlineRewardData;

        #region 替换背景
        if (onlineRewardData.IsCanGetReward())
        {
            ChangeTexture();
            DoneSprite.gameObject.SetActive(true);
        }
        else
        {
            ResetTexture();
            DoneSprite.gameObject.SetActive(false);
        }
        #endregion 
        // The countdown is added as mm:ss only while GetCountDown is not 0; at 0 only the
        // description shows.
        explanLab.text = onlineRewardData.mOnlineRewardPro.tUserSeeDesc + (onlineRewardData.GetCountDown()==0?String.Empty:TimeManager.GetTimeString(onlineRewardData.GetCountDown(),"mm:ss"));
        nameLab.text = onlineRewardData.mOnlineRewardPro.tRewardDesc;
        List<RewardGoodPro> goodList = onlineRewardData.mOnlineRewardPro.tReward.mRewardGoodProList;
        // The icon comes from the first reward, so the list needs at least one entry. Attribute
        // cards use the common atlas, hero cards get an atlas from KitBagAtlasManager plus the
        // quality frame, and other cards get only the atlas.
        if (onlineRewardData.mOnlineRewardPro.tReward.mRewardGoodProList[0].mCard.GetTableType() == TableType.TABLE_TYPE_ATTR)
        {
            img.atlas = common;
        }
        else if (onlineRewardData.mOnlineRewardPro.tReward.mRewardGoodProList[0].mCard.GetTableType() == TableType.TABLE_TYPE_HERO)
        {
            KitBagAtlasManager.Instance.SetSprite(img, onlineRewardData.mOnlineRewardPro.tReward.mRewardGoodProList[0].mCard.GetImg());
            Biankuang.gameObject.SetActive(true);
            Biankuang.spriteName = (onlineRewardData.mOnlineRewardPro.tReward.mRewardGoodProList[0].mCard as HeroPro).tColorTypeImg;
        }
        else
        {
            KitBagAtlasManager.Instance.SetSprite(img, onlineRewardData.mOnlineRewardPro.tReward.mRewardGoodProList[0].mCard.GetImg());
        }

        // The sprite name is set after the atlas in every branch, so it is looked up in the atlas
        // chosen above.
        img.spriteName = onlineRewardData.mOnlineRewardPro.tReward.mRewardGoodProList[0].mCard.GetImg();
        foreach (Transform item in grid.transform)
        {
            Destroy(item.gameObject);
        }

        foreach (RewardGoodPro item in goodList)
        {
            GameObject good = NGUITools.AddChild(grid.gameObject, goods.gameObject);
            good.GetComponent<GoodsScript>().Init(item);
        }
        // Fresh is not started here; the loop begins the next time OnEnable runs with this flag
        // set.
        isOnline = true;
    }

    /// <summary>
    /// Shows the current countdown and waits one second. It then switches the row to the claimable
    /// look if the countdown is 0, or starts a new copy of itself to repeat.
    /// </summary>
    IEnumerator Fresh()
    {
        explanLab.text = onlineRewardData.mOnlineRewardPro.tUserSeeDesc + (onlineRewardData.GetCountDown() == 0 ? String.Empty : TimeManager.GetTimeString(onlineRewardData.GetCountDown(), "mm:ss"));
        yield return new WaitForSeconds(1f);
        if (onlineRewardData.GetCountDown() == 0)
        {
            explanLab.text = onlineRewardData.mOnlineRewardPro.tUserSeeDesc;
            ChangeTexture();
            DoneSprite.gameObject.SetActive(true);
        }
        else
        {
         
            // Each pass starts a new coroutine instead of looping; StopAllCoroutines in OnDisable
            // ends the chain.
            StartCoroutine(Fresh());
        }
    }

    void OnEnable()
    {
        if (isOnline)
        {
            // Restarts the countdown each time the row is enabled, since OnDisable stopped it.
            StartCoroutine(Fresh());
        }
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }
    /// <summary>
    /// 新手奖励任务
    /// </summary>
    /// <param name="newRewardPro"></param>
    internal void Init(NewRewardPro newRewardPro)
    {
        start.gameObject.SetActive(false);
        this.newRewardPro = newRewardPro;

        #region 替换背景
        // Claimable only when this entry is the user's current new-player reward and
        // tIsGetNewReward is 0.
        if (newRewardPro.tId==Singleton<UserDataManager>.Instance.mNewRewardDataManager.tNewRewardId &&  Singleton<UserDataManager>.Instance.mNewRewardDataManager.tIsGetNewReward == 0)
        {
            ChangeTexture();
            DoneSprite.gameObject.SetActive(true);
        }
        else
        {
            DoneSprite.gameObject.SetActive(false);
        }
        #endregion 
        explanLab.text = newRewardPro.tRewardDesc;
        nameLab.text = newRewardPro.tUserSeeDesc;

        List<RewardGoodPro> goodList = newRewardPro.tReward.mRewardGoodProList;
        if (newRewardPro.tReward.mRewardGoodProList[0].mCard.GetTableType() == TableType.TABLE_TYPE_ATTR)
        {
            img.atlas = common;
        }
        else if (newRewardPro.tReward.mRewardGoodProList[0].mCard.GetTableType() == TableType.TABLE_TYPE_HERO)
        {
            KitBagAtlasManager.Instance.SetSprite(img,  newRewardPro.tReward.mRewardGoodProList[0].mCard.GetImg());
            Biankuang.gameObject.SetActive(true);
            Biankuang.spriteName = (newRewardPro.tReward.mRewardGoodProList[0].mCard as HeroPro).tColorTypeImg;
        }
        else
        {
            KitBagAtlasManager.Instance.SetSprite(img,newRewardPro.tReward.mRewardGoodProList[0].mCard.GetImg());
        }

        img.spriteName = newRewardPro.tReward.mRewardGoodProList[0].mCard.GetImg();
        foreach (Transform item in grid.transform)
        {
            Destroy(item.gameObject);
        }

        foreach (RewardGoodPro item in goodList)
        {
            GameObject good = NGUITools.AddChild(grid.gameObject, goods.gameObject);
            good.GetComponent<GoodsScript>().Init(item);
        }
    }

    /// <summary>
    /// 单笔充值
    /// </summary>
    /// <param name="payOneReward"></param>
    internal void Init(PayOneReward payOneReward)
    {
        start.gameObject.SetActive(false);
        this.payOneReward = payOneReward;
        #region 替换背景
        // Any tPayNum above 0 counts as claimable, and BtnOnClick uses the same test.
        if (payOneReward.tPayNum>0)
        {
            ChangeTexture();
            DoneSprite.gameObject.SetActive(true);
        }
        else
        {
            ResetTexture();
            DoneSprite.gameObject.SetActive(false);
        }
        #endregion 
        explanLab.text = payOneReward.mPayOneRewardPro.tRewardDesc;
        nameLab.text = payOneReward.mPayOneRewardPro.tUserSeeDesc;

        List<RewardGoodPro> goodList = payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList;
        if (payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard.GetTableType() == TableType.TABLE_TYPE_ATTR)
        {
            img.atlas = common;
        }
        else if (payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard.GetTableType() == TableType.TABLE_TYPE_HERO)
        {
            Biankuang.gameObject.SetActive(true);
            Biankuang.spriteName = (payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard as HeroPro).tColorTypeImg;
            KitBagAtlasManager.Instance.SetSprite(img,payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard.GetImg());
        }
        else
        {
            KitBagAtlasManager.Instance.SetSprite(img,payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard.GetImg());
        }
        img.spriteName = payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard.GetImg();
        // A hero in the first reward is kept for ShowHero so the icon button can show its skills.
        if (payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard.GetTableType() == TableType.TABLE_TYPE_HERO)
        {
            mHeroPro = payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard as HeroPro;
            mRewardGoodPro = payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList[0];
        }
        foreach (Transform item in grid.transform)
        {
            Destroy(item.gameObject);
        }
        foreach (RewardGoodPro item in goodList)
        {
            GameObject good = NGUITools.AddChild(grid.gameObject, goods.gameObject);
            good.GetComponent<GoodsScript>().Init(item);
        }
        grid.repositionNow = true;
    }

    /// <summary>
    /// 累计充值
    /// </summary>
    /// <param name="paySumRewardData"></param>
    internal void Init(PaySumRewardData paySumRewardData)
    {
        start.gameObject.SetActive(false);
        this.paySumRewardData = paySumRewardData;
        // Claimable once the user's paid gold reaches the threshold: a tPayGold of 1000 shows the
        // done mark at 1200 paid, but not at 800.
        int goldNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PAY_SUM_GOLD);
        #region 替换背景
        if (paySumRewardData.mPaySumRewardPro.tPayGold <= goldNum)
        {
            ChangeTexture();
            DoneSprite.gameObject.SetActive(true);
        }
        else
        {
            ResetTexture();
            DoneSprite.gameObject.SetActive(false);
        }
        #endregion 
        explanLab.text = paySumRewardData.mPaySumRewardPro.tRewardDesc;
        nameLab.text = paySumRewardData.mPaySumRewardPro.tUserSeeDesc;

        List<RewardGoodPro> goodList = paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList;
        if (paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard.GetTableType() == TableType.TABLE_TYPE_ATTR)
        {
            img.atlas = common;
        }
        else if (paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard.GetTableType() == TableType.TABLE_TYPE_HERO)
        {
            mRewardGoodPro = paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0];
            KitBagAtlasManager.Instance.SetSprite(img, paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard.GetImg());
            Biankuang.gameObject.SetActive(true);
            Biankuang.spriteName = (paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard as HeroPro).tColorTypeImg;
        }
        else
        {
            KitBagAtlasManager.Instance.SetSprite(img,paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard.GetImg());
        }
        img.spriteName = paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard.GetImg();
        if (paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard.GetTableType() == TableType.TABLE_TYPE_HERO)
        {
            mHeroPro = paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard as HeroPro;
            mRewardGoodPro = paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0];
            start.gameObject.SetActive(true);
            // The star sprite name is "xing" plus the star level padded to two digits: level 3
            // gives "xing03" and level 12 gives "xing12".
            start.spriteName = "xing"+ mRewardGoodPro.tStarLv.ToString("00");
        }


        foreach (Transform item in grid.transform)
        {
            Destroy(item.gameObject);
        }

        foreach (RewardGoodPro item in goodList)
        {
            GameObject good = NGUITools.AddChild(grid.gameObject, goods.gameObject);
            good.GetComponent<GoodsScript>().Init(item);
        }

    }
    /// <summary>
    /// 显示英雄
    /// </summary>
    /// <param name="sender"></param>
    private void ShowHero(GameObject sender)
    {
        // mHeroPro is set only by the recharge Inits for a hero reward; in every other case the
        // click only logs.
        if (mHeroPro != null)
        {
            GameObject go = PopViewManager.CreatePopPanel("Lobby/ShowHeroSkill");
            go.GetComponent<ShowHeroSkillManager>().Init(mHeroPro, mRewardGoodPro);
        }
        else
        {

            Debuger.Log("rech heroPro not found");
        }

    }



    /// <summary>
    /// Sources for the remaining Init overloads, which BtnOnClick tests in this order after data
    /// and data2.
    /// </summary>
    public OnlineRewardData onlineRewardData;

    public NewRewardPro newRewardPro;

    public PayOneReward payOneReward;
    public PaySumRewardData paySumRewardData;
}
