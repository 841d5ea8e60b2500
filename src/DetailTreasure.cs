/*
 * Drives one row of the treasure-hunt panel. Init takes the row's ActivityTresaureData and fills
 * the reward strip, the life icons and, through Refresh, the labels and the action button, whose
 * caption selects search, battle or claim. A click sends a request and shows the loading overlay.
 * OnReceive, subscribed while enabled, closes the overlay and refreshes on the activity, search
 * and battle replies. A search reply can show floating silver text or play the BoxShow animation,
 * and a battle reply stores the fight context and opens the confirm popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 每个寻宝的脚本
/// </summary>
public class DetailTreasure : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel moneyLabel;
    public UITexture heroTex; //图
    public GameObject getRewardBtn;
    public UILabel fightingOrSearchLabel; //战斗或寻宝
    public UILabel descriptionLabel;
    public UILabel countLabel;
    public UISprite[] livesSprite; // 命
    public UIGrid rewardGrid; //奖励格子
    public GameObject rewardPrefab; //掉落
    private UIButton searchBtn; //寻宝按钮
    public GameObject getMoneyLabel;
    public GetReward getReward; //领奖
    private GameObject fightingOrSearchBtn;
    private ActivityTresaureData activityTreasureData; //这个就是一条
    private ActivityTreasureShowData mActivityTreasureShowData;
    private List<RewardItem> rewardSpriteList;
    public BoxShow boxShow; //播放扇字
    /// <summary>
    /// Set when this row sends a battle request and cleared when the reply is handled, since every
    /// enabled row receives each packet event.
    /// </summary>
    private bool mIsWaitingBattle; //本条发出的战斗请求

    /// <summary>
    /// Refresh writes one of these captions into fightingOrSearchLabel, and RequestFightingOrSearch
    /// compares the label text against them, so the caption is the button's state.
    /// </summary>
    private string mBattleText = "战斗";
    private string mSearchText = "寻宝";
    private string mGetRewardText = "领奖";

    void Start()
    {
        // The clickable button is the label's parent object, so the label must stay a direct child
        // of the button.
        fightingOrSearchBtn = fightingOrSearchLabel.transform.parent.gameObject;
        UIEventListener.Get(fightingOrSearchBtn).onClick = RequestFightingOrSearch;
        UIEventListener.Get(getRewardBtn).onClick = GetReward;
        // When the reward box animation finishes, the reward strip is rebuilt from the current
        // data.
        boxShow.playEnd += SetGetedReward;
        searchBtn = fightingOrSearchBtn.GetComponent<UIButton>();
        getReward.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stores both data objects first, because SetGetedReward, SetLives and Refresh all read
    /// activityTreasureData.
    /// </summary>
    public void Init(ActivityTreasureShowData activityTreasureShowData, ActivityTresaureData activityTreasureData)
    {
        this.mActivityTreasureShowData = activityTreasureShowData;
        this.activityTreasureData = activityTreasureData;
        SetGetedReward();
        SetLives(activityTreasureData.GetNowLife());
        Refresh();
    }

    //领取的奖励
    void SetGetedReward()
    {
        // Syncs pooled reward items with the reward list. For 3 rewards and 5 pooled items, items
        // 0 to 2 are re-initialized and shown, and items 3 and 4 are hidden. For 6 rewards, one
        // new item is created under rewardGrid. Items are scaled to 0.8.
        List<RewardGoodPro> rewardList = activityTreasureData.GetActivityTreasureReward().mRewardGoodProList;

        if (rewardSpriteList == null)
        {
            rewardSpriteList = new List<RewardItem>();
        }

        for (int i = 0; i < rewardList.Count; i++)
        {
            if (i < rewardSpriteList.Count)
            {
                rewardSpriteList[i].gameObject.SetActive(true);
                rewardSpriteList[i].Init(rewardList[i]);
                rewardSpriteList[i].transform.localScale = Vector3.one * 0.8f;
            }
            else
            {
                RewardItem mReward = NGUITools.AddChild(rewardGrid.gameObject, rewardPrefab).GetComponent<RewardItem>();
                mReward.Init(rewardList[i]);
                mReward.transform.localScale = Vector3.one * 0.8f;
                rewardSpriteList.Add(mReward);
            }
        }

        for (int i = rewardList.Count; i < rewardSpriteList.Count; i++)
        {
            rewardSpriteList[i].gameObject.SetActive(false);
        }
       
        rewardGrid.repositionNow = true;

        StartCoroutine(setRewardBoxFalse());
    }

    IEnumerator setRewardBoxFalse()
    {
        // Waiting one frame lets the grid reposition before the scroll view resets. Re-enabling
        // the search button here ends the disabled state set for a box reward.
        yield return null;
        boxShow.gameObject.SetActive(false);
        rewardGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        searchBtn.isEnabled = true;
    }

    //设置自己的生命值
    void SetLives(int lievsCount)
    {
        // Shows the first lievsCount icons and hides the rest. With 3 icons and 2 lives, icons 0
        // and 1 show. Zero or a negative count hides all of them.
        for (int i = 0; i < livesSprite.Length; ++i)
        {
            if (i < lievsCount)
            {
                livesSprite[i].gameObject.SetActive(true);
            }
            else
            {
                livesSprite[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Opens the claim panel, which builds its own reward grid from this row's data. This is also
    /// reached from the action button when its caption is the claim text.
    /// </summary>
    void GetReward(GameObject sender)
    {
        getReward.gameObject.SetActive(true);
        getReward.InitTreasure(activityTreasureData);
    }

    void RequestFightingOrSearch(GameObject sender)
    {
        if (fightingOrSearchLabel.text == mSearchText)//寻宝
        {
            // Search sends this row's tTreasureSliverProId, and the loading overlay stays until
            // OnReceive closes it.
            Singleton<SendPacket>.Instance.TREASURE_SEARCH(activityTreasureData.tTreasureSliverProId);
            GlobalModule.Instance.ShowLoading();
        }
        else if (fightingOrSearchLabel.text == mBattleText)//战斗
        {
            // Battle is requested with tTreasureProId only if the troop check passes; otherwise
            // the click does nothing.
            if (Singleton<UserDataManager>.Instance.troopDataManager.IsUserCanFighting(0))
            {
                Singleton<SendPacket>.Instance.TREASURE_START_BATTLE(activityTreasureData.tTreasureProId);
                mIsWaitingBattle = true;
                GlobalModule.Instance.ShowLoading();
            }
        }
        else if (fightingOrSearchLabel.text == mGetRewardText)
        {
            GetReward(sender);
        }
    }

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    /// <summary>
    /// The remaining count is tOverSearchNum minus tSearchNum, so 10 and 3 give 7, and it is forced
    /// to 0 when no life is left. A pending event switches the row to battle mode. With no event,
    /// the caption is claim if IsOver is true and search otherwise, and the hero image is hidden.
    /// </summary>
    void Refresh()
    {
        nameLabel.text = string.Empty;

        moneyLabel.text = activityTreasureData.tSliver.ToString();
        countLabel.text = (activityTreasureData.GetActivityTreasureSliverPro().tOverSearchNum - activityTreasureData.tSearchNum).ToString();
        descriptionLabel.text = string.Empty;
        fightingOrSearchLabel.text = mSearchText;

        heroTex.gameObject.SetActive(true);

        ActivityTreasureEventPro eventPro = activityTreasureData.GetActivityTreasureEventPro();
  

        if (activityTreasureData.GetNowLife() <= 0)
        {
            countLabel.text = "0";
        }

        if (eventPro != null)
        {
            descriptionLabel.text = eventPro.tDescForUser;
            fightingOrSearchLabel.text = mBattleText;
            switch (eventPro.tType)
            {
                // Clears the shared mActivityElitePro that the monster case sets, so it does not
                // keep a monster from an earlier refresh.
                case TreasureEventEnum.TREASURE_EVENT_SEE_USER:
                    TreasureEventEnemyUserInfo enemyUserInfo = activityTreasureData.GetEnemyUserInfo();
                    heroTex.mainTexture = Resources.Load("HeroTex/" + enemyUserInfo.mEnemyHeroPro.tImgName) as Texture;
                    nameLabel.text = "Lv:" + enemyUserInfo.mEnemyLv + " " + enemyUserInfo.mEnemyNickName;
					Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityElitePro = null;
                    break;
                case TreasureEventEnum.TREASURE_EVENT_SEE_MONSTER:
                    ElitePro elitePro = activityTreasureData.GetElitePro();
                    heroTex.mainTexture = Resources.Load("HeroTex/" + elitePro.GetMainHeroPro().tImgName) as Texture;
                    nameLabel.text = elitePro.GetMainHeroPro().tName;
                    Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityElitePro = elitePro; //设置为精英怪
                    break;
            }
            descriptionLabel.text = eventPro.tDescForUser;
        }
        else //已经领奖或搜寻
        {
            if (activityTreasureData.IsOver())
            {
                fightingOrSearchLabel.text = mGetRewardText;
            }
            else
            {
                fightingOrSearchLabel.text = mSearchText;
            }
            heroTex.gameObject.SetActive(false);
        }

        // The box object is hidden on every refresh; the random-reward case in OnReceive shows it
        // again after Refresh has run.
        boxShow.gameObject.SetActive(false);
    }

    void OnReceive(Opcodes protocolID)
    {
        // Every enabled row refreshes and closes the overlay on these three replies; other opcodes
        // are ignored.
        if (protocolID != Opcodes.ACTIVITY_OPEN_INFO && protocolID != Opcodes.TREASURE_SEARCH && protocolID != Opcodes.TREASURE_START_BATTLE)
        {
            return;
        }
        Refresh();
        GlobalModule.Instance.CloseLoading();
        switch (protocolID)
        {
            case Opcodes.ACTIVITY_OPEN_INFO: //请求成功之后 刷新界面
                break;
            case Opcodes.TREASURE_SEARCH: //经过搜索得到奖励
                TreasureEventMsg mTreasureEventMsg = Singleton<UserDataManager>.Instance.mActivityDataManager.mTreasureEventMsg;
                // When mIsUseSelf is 1 the button is disabled. For silver events GetMoneyText
                // re-enables it; for a random reward, setRewardBoxFalse re-enables it after the
                // animation ends.
                if (mTreasureEventMsg.mIsUseSelf == 1)
                {
                    searchBtn.isEnabled = false;
                    Debuger.Log(mTreasureEventMsg.mEventPro.tType);
                    switch (mTreasureEventMsg.mEventPro.tType)
                    {
                        // Fixed-amount gains read mTreasureEventAddSliverMsg, while rate events
                        // read mTreasureEventAddSliverRateMsg. Losses show a minus sign and play a
                        // different sound.
                        case TreasureEventEnum.TREASURE_EVENT_SLIVER_ADD_NUM:
                        case TreasureEventEnum.TREASURE_EVENT_SLIVER_DOUBLE_RATE:
                            TreasureEventAddSliverMsg treasureEventAddSliverMsg = mTreasureEventMsg.mTreasureEventAddSliverMsg;
                            GetMoneyText("银两+" + treasureEventAddSliverMsg.mAddSliverNum);
                            AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonSuccessAudio);
                            break;
                        case TreasureEventEnum.TREASURE_EVENT_SLIVER_ADD_RATE:
                            TreasureEventAddSliverRateMsg treasureEventAddSliverRateMsg = mTreasureEventMsg.mTreasureEventAddSliverRateMsg;
                            GetMoneyText("银两+" + treasureEventAddSliverRateMsg.mAddSliverNum);
                            AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonSuccessAudio);
                            break;
                        case TreasureEventEnum.TREASURE_EVENT_SLIVER_MIN_RATE:
                            TreasureEventAddSliverRateMsg treasureEventAddSliverRateMsg2 = mTreasureEventMsg.mTreasureEventAddSliverRateMsg;
                            GetMoneyText("银两-" + treasureEventAddSliverRateMsg2.mAddSliverNum);
                            AudioManager.Instance.PlayAudio(4014);
                            break;
                        case TreasureEventEnum.TREASURE_EVENT_SLIVER_MIN_NUM:
                            TreasureEventAddSliverMsg treasureEventAddSliverMsg2 = mTreasureEventMsg.mTreasureEventAddSliverMsg;
                            GetMoneyText("银两-" + treasureEventAddSliverMsg2.mAddSliverNum);
                            AudioManager.Instance.PlayAudio(4014);
                            break;
                        case TreasureEventEnum.TREASURE_EVENT_RANKER_REWARD:
                            TreasureEventRandomRewardMsg treasureEventRandomRewardMsg = mTreasureEventMsg.mTreasureEventRandomRewardMsg;
                            boxShow.gameObject.SetActive(true);
                            boxShow.Play(treasureEventRandomRewardMsg.mRewardGoodPro.mCard.GetImg());
                            break;                     
                        default:
                            Debuger.LogError("not define this Type :" + mTreasureEventMsg.mEventPro.tType);
                            break;
                    }
                }
                else
                {
                    searchBtn.enabled = true;
                }
                break;
            case Opcodes.TREASURE_START_BATTLE:
                searchBtn.isEnabled = true;
                // Rows that did not send the battle request stop here, after re-enabling their
                // button.
                if (!mIsWaitingBattle)
                {
                    break;
                }
                mIsWaitingBattle = false;
                // The event definition is looked up by tEventId to decide the opponent type.
                ActivityTreasureEventPro tEventPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityTreasureEventProList[activityTreasureData.tEventId];
                GlobalModule.Instance.playerFightingWith = FightingWith.Actity;
                // PlotManager.ControlJump reads mEnterActivityId on its next Init and reopens this
                // activity if it can be entered.
                Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterActivityId = mActivityTreasureShowData.mActivityPro.tId;
                Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterTreasureProId = activityTreasureData.tTreasureProId;
                switch (tEventPro.tType)
                {
                    // A monster fight first builds the enemy troop from the elite data, while a
                    // player fight only sets the nickname. Both then open the fight confirmation
                    // popup.
                    case TreasureEventEnum.TREASURE_EVENT_SEE_MONSTER:
                        ElitePro elitePro = activityTreasureData.GetElitePro();
                        Singleton<UserDataManager>.Instance.troopDataManager.InitEnemyTroopByElitePro(elitePro);
                        GlobalModule.Instance.fightingTargetUserNickName = elitePro.GetMainHeroPro().tName;
                        EnsurePopManager mEnsurePop = PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop").GetComponent<EnsurePopManager>();
                        mEnsurePop.InitOtherFighting();
                        break;
                    case TreasureEventEnum.TREASURE_EVENT_SEE_USER:
                        GlobalModule.Instance.fightingTargetUserNickName = activityTreasureData.GetEnemyUserInfo().mEnemyNickName;
                        EnsurePopManager mEnsurePop2 = PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop").GetComponent<EnsurePopManager>();
                        mEnsurePop2.InitOtherFighting();
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Spawns a floating label from the getMoneyLabel prefab beside the box animation, 30 units up,
    /// and re-enables the search button.
    /// </summary>
    void GetMoneyText(string str) //得到银两+
    {
        UILabel mBattleHappenLabel = NGUITools.AddChild(boxShow.transform.parent.gameObject, getMoneyLabel).GetComponent<UILabel>();
        mBattleHappenLabel.transform.localPosition = new Vector3(0, 30, 0);
        mBattleHappenLabel.text = str;
        searchBtn.isEnabled = true;
    }

    IEnumerator EnableBtn(float time)
    {
        yield return new WaitForSeconds(time);
        yield return null;
        searchBtn.isEnabled = true;
    }
}
