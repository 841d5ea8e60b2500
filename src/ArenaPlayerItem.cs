/*
 * Fills one arena row from an ArenaShowData: portrait, name, rank, level, score, battle effect,
 * reward text and up to five heroes. The player's own row is shown in gray. Init also decides
 * which button to show and is used by the challenge list, while the ranking list calls only
 * InitInf, so its rows keep every button hidden. The fight button checks attempts and sends the
 * battle request; with no attempts left it offers a purchase, waits for the purchase reply and
 * then tries the fight again.
 */
using UnityEngine;

public class ArenaPlayerItem : MonoBehaviour
{
    public UITexture background;
    public UISprite playerPortrait;
    public UILabel playerRanklistValueLabel;
    public UILabel playerNameLabel;
    public UILabel playerBanneretLabel;
    public UILabel playerLevelLabel;
    public UILabel playerScoreLabel;
    public UILabel getRewardLabel;
    public UILabel playerEffectLabel;
    public UISprite herobackSprite;
    public UILabel timeCountLabel;
    public GameObject fightingBtn;
    public GameObject GetRewardBtn;
    public HeroBase[] heroList;
    ArenaShowData arenaShowData;
    /// <summary>
    /// True only between sending an attempt purchase from this row and receiving the reply, so that
    /// the reply restarts the fight on this row only.
    /// </summary>
    bool isWaitingEnter;
    // Use this for initialization
    void Start()
    {
        isWaitingEnter = false;

        UIEventListener.Get(fightingBtn).onClick = Fighting;
        UIEventListener.Get(GetRewardBtn).onClick = GetReward;
    }

    /// <summary>
    /// 初始化竞技场排名
    /// </summary>
    /// <param name="arenaShowData"></param>
    public void Init(ArenaShowData arenaShowData)
    {
        InitInf(arenaShowData);
        SetAcitive(arenaShowData);
    }

    /// <summary>
    /// 初始化竞技场玩家的信息
    /// </summary>
    /// <param name="arenaShowData"></param>
    public void InitInf(ArenaShowData arenaShowData)
    {
        // The data is kept for Fighting, which reads the target's id, name and rank from it.
        this.arenaShowData = arenaShowData;
        // A role type that is not in the hero table leaves the portrait unchanged.
        if(Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList.ContainsKey(arenaShowData.tRoleType))
            playerPortrait.spriteName = Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList[arenaShowData.tRoleType].GetImg();
        // Both buttons and the timer start hidden; SetAcitive or ShowRewardBtn turns them on
        // later.
        this.GetRewardBtn.gameObject.SetActive(false);
        this.fightingBtn.gameObject.SetActive(false);
        timeCountLabel.transform.parent.gameObject.SetActive(false);
        playerNameLabel.text = arenaShowData.tNickName;

        int banneretProId = arenaShowData.tBanneretProId;
        // The banneret id is used as an index into the table without a check, so a missing id
        // fails here.
        playerBanneretLabel.text = Singleton<UserDataManager>.Instance.downLoadDataManager.mBanneretProList[banneretProId].tName;
        playerRanklistValueLabel.text = arenaShowData.mRanking.ToString();
        playerLevelLabel.text = "Lv." + arenaShowData.tLv.ToString();
        playerScoreLabel.text = arenaShowData.tScore.ToString();
        playerEffectLabel.text = arenaShowData.tBattleEffect.ToString();
        getRewardLabel.text =  string.Format("{0} 银两 {1} 荣誉", arenaShowData.mRewardSliver, arenaShowData.mRewardPrestige);
        // The five slots are fixed; slots past the hero count are hidden, and a list longer than
        // five shows only its first five heroes.
        for (int i = 0; i < 5; i++)
        {
            if (i < arenaShowData.mArenaHeroList.Count)
            {
                heroList[i].Init(arenaShowData.mArenaHeroList[i], arenaShowData);
            }
            else
            {
                heroList[i].gameObject.SetActive(false);
            }
        }
        //自己的排名条目置灰
        if(arenaShowData.tUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId){
            herobackSprite.color = Color.gray;
            background.color = Color.gray;
        }

    }

    /// <summary>
    /// 激活相应的按钮
    /// </summary>
    /// <param name="arenaShowData"></param>
    private void SetAcitive(ArenaShowData arenaShowData)
    {
        // A nonzero reward cooldown means a row waiting for its reward: timer shown, gray
        // background, no fight button. Otherwise the fight button is shown and only the player's
        // own row stays gray.
        if (arenaShowData.mRewardCd != 0)
        {
            timeCountLabel.transform.parent.gameObject.SetActive(true);
            this.GetRewardBtn.gameObject.SetActive(false);
            background.color = Color.gray;
            this.fightingBtn.gameObject.SetActive(false);
        }
        else
        {
            this.GetRewardBtn.gameObject.SetActive(false);
            background.color = arenaShowData.tUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId ? Color.gray : Color.white;
            timeCountLabel.transform.parent.gameObject.SetActive(false);
            this.fightingBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Called by ArenaManager once the reward countdown reaches zero.
    /// </summary>
    public void ShowRewardBtn()
    {
        this.GetRewardBtn.gameObject.SetActive(true);
        timeCountLabel.transform.parent.gameObject.SetActive(false);
    }

    void Fighting(GameObject sender)
    {
        int challengeTimes = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM);
        // With no attempts left, confirming the prompt buys one through AddFightingCount instead
        // of fighting.
        if (challengeTimes <= 0)
        {
            GlobalModule.Instance.ShowTips("竞技场挑战次数不足\n确定花费" + Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_BUY_COST_MONEY) + "元宝购买竞技场次数？", AddFightingCount);
            return;
        }
        // Only when the troop check passes are the target's details stored in GlobalModule and the
        // battle requested; ArenaManager handles the reply.
        if (Singleton<UserDataManager>.Instance.troopDataManager.IsUserCanFighting(0))
        {
            GlobalModule.Instance.fightingTargetUserNickName = arenaShowData.tNickName;
            GlobalModule.Instance.fightingTargetUserId = arenaShowData.tUserId;
            GlobalModule.Instance.fightingTargetUserRanking = arenaShowData.mRanking;
            Singleton<SendPacket>.Instance.ARENA_START_BATTLE(arenaShowData.tUserId, arenaShowData.mRanking);
            isWaitingEnter = false;
        }
    }

    void AddFightingCount()
    {
        // The callback passed to IsGoldEnough retries Fighting for this row; when it returns true,
        // the flag and the request make the purchase reply restart the fight.
        if (GlobalModule.Instance.IsGoldEnough(Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_BUY_COST_MONEY), ()=>Fighting (gameObject)))
        {
            isWaitingEnter = true;
            Singleton<SendPacket>.Instance.ARENA_BUY_ATK_NUM();
        }
    }

    void BuyCountAndEnter () {
        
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
    /// Every row receives every reply, but only a row with isWaitingEnter set reacts, and it clears
    /// the flag before retrying so the retry does not repeat.
    /// </summary>
    private void OnReceive(Opcodes protocolID)
    {
        switch (protocolID)
        {
            case Opcodes.ARENA_BUY_ATK_NUM:
                if (isWaitingEnter) {
                    isWaitingEnter = false;
                    Fighting(gameObject);
                }
                break;
        }
    }

    void GetReward(GameObject sender)
    {
        // The reply is handled by ArenaManager, which refreshes the player's own row and shows the
        // reward panel.
        Singleton<SendPacket>.Instance.ARENA_GET_DAILY_REWARD();
    }
}
