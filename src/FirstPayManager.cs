/*
 * Drives the first-recharge reward panel. The button's look, text and enabled state follow the
 * payment status from mPaymentDataManager, and the reward slots are filled from
 * mPayFirstRewardPro. Init runs in OnEnable, again in Start, and again on the reward or month card
 * replies. The button text that Init writes also serves as state, because GetOnClick compares it
 * to choose between claiming the reward and opening the recharge panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class FirstPayManager : MonoBehaviour
{
    public UILabel descLab;
    public UISprite[] img;
    public UILabel[] num;
    public UILabel[] pNum;
    public GameObject buyBtn;
    public UISprite BuyBtnImg;
    public UILabel buyLab;
    public GameObject tips;
    public GameObject tipsBtn;
    public GameObject heroBtn;
    public GameObject heroTextureBtn;
    public GameObject shan;
    private ICard mChipCard;
    /// <summary>
    /// Hero shown by ShowHeroSkill; Init sets it from a hero reward or from the hero of a chip
    /// item.
    /// </summary>
    private HeroPro mHeroPro;
    /// <summary>
    /// Set only when a reward is a hero card; otherwise it keeps its previous value, which is null
    /// until then.
    /// </summary>
    private RewardGoodPro mRewardGoodPro;
    private PayFirstStatusEnum payFirstEnum;
    private PayFirstRewardPro mPayFirstRewardPro;

    void Start()
    {
        UIEventListener.Get(tipsBtn).onClick = (GameObject) => CloseTips(GameObject);
        UIEventListener.Get(buyBtn).onClick = GetOnClick;
        UIEventListener.Get(heroBtn).onClick = ShowHeroSkill;
        UIEventListener.Get(heroTextureBtn).onClick = ShowHeroSkill;
        Init();
    }
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
        Init();
    }
    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes opcode)
    {
        switch (opcode)
        {
            case Opcodes.PAY_FIRST_GET_REWARD:
            case Opcodes.MONTH_CARD_INIT:
                Init();
                AudioManager.Instance.PlayAudio(1024);
                break;

        }
    }

    private void Init()
    {
		// Each Init first re-enables the button and hides the shine, so each status branch starts
		// from the same state and sets only what differs.
		buyBtn.GetComponent<UIButton>().isEnabled = true;
		shan.SetActive(false);

        payFirstEnum = UserDataManager.Instance.mPaymentDataManager.GetPayFirstStatus();
        if (payFirstEnum == PayFirstStatusEnum.PAY_FIRST_STATUS_NOT_PAY)
        {
            BuyBtnImg.spriteName = "anniu04";
            buyLab.text = "前往充值";
        }
        else if (payFirstEnum == PayFirstStatusEnum.PAY_FIRST_STATUS_HAS_PAY_NOT_REWARD)
        {
            BuyBtnImg.spriteName = "anniu05";
            buyLab.text = "领取奖励";
			shan.SetActive(true);
        }
        else if (payFirstEnum == PayFirstStatusEnum.PAY_FIRST_STATUS_HAS_GET_REWARD)
        {
            buyBtn.GetComponent<UIButton>().isEnabled = false;
            BuyBtnImg.spriteName = "anniu04";
            buyLab.text = "已领取";
        }

        mPayFirstRewardPro = UserDataManager.Instance.downLoadDataManager.mPayFirstRewardPro;
        List<PayFirstRewardGoodPro> goodProList = mPayFirstRewardPro.mPayFirstRewardGoodProList;
        descLab.text = mPayFirstRewardPro.tUserDesc;
        int j = 0;
        // j walks img, num and pNum in step, so reward i lands in slot i; pNum is written only
        // while j is within its length.
        foreach (var good in goodProList)
        {

            if (good.mRewardGoodPro.mCard.GetTableType() == TableType.TABLE_TYPE_NORMA_ITEM)
            {
                var itemPro = good.mRewardGoodPro.mCard as ItemPro;
                // Chip items are not passed to ItemBase here and only supply mHeroPro; other items
                // are initialised through the slot's ItemBase.
                if (itemPro.tType == ItemTypeEnum.ITEM_TYPE_CHIP)
                {
                    mHeroPro = itemPro.mHeroPro;
                }
                else
                {
                    ItemBase itemBase = img[j].GetComponent<ItemBase>();
                    itemBase.InitBase(good.mRewardGoodPro.mCard);
                }
            }
            else if (good.mRewardGoodPro.mCard.GetTableType() == TableType.TABLE_TYPE_HERO)
            {
                mHeroPro = good.mRewardGoodPro.mCard as HeroPro;
                mRewardGoodPro = good.mRewardGoodPro;
            }
            KitBagAtlasManager.Instance.SetSprite(img[j], good.mRewardGoodPro.mCard.GetImg());
            num[j].text = "X" + good.mRewardGoodPro.mRewardNum;
            if (j <= pNum.Length-1)
            {
                pNum[j].text = good.tWorthStr;
            }
            j++;
        }
    }

    private void GetOnClick(GameObject sender)
    {
        // Claim path: shows the hero reward popup, sends PAY_FIRST_GET_REWARD and shows tips; the
        // button is redrawn by Init when the reply arrives.
        if (buyLab.text == "领取奖励")
        {
            GameObject s = PopViewManager.CreatePopPanel("Lobby/ShowPanel");
            s.GetComponent<TipsShowScript>().Init(mRewardGoodPro, 2);
            Singleton<SendPacket>.Instance.PAY_FIRST_GET_REWARD();
            tips.SetActive(true);
        }
        else if (buyLab.text == "前往充值")
        {
            // Recharge path: opens VipPanel, then closes the RechargePanel child of
            // PopViewManager.
            PopViewManager.CreatePopPanel("Lobby/VipPanel");
            PopViewManager.ClosePopPanel(PopViewManager.Instance.transform.FindChild("RechargePanel").gameObject);
        }

    }


    void ShowHeroSkill(GameObject sender)
    {
        if (mHeroPro != null)
        {
            GameObject s = PopViewManager.CreatePopPanel("Lobby/ShowHeroSkill");
            s.GetComponent<ShowHeroSkillManager>().Init(mHeroPro,mRewardGoodPro);
        }
        else
        {
            Debuger.LogError("first heroPro not found");
        }
    }

    private void GetClose(GameObject sneder)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
    }

    private void CloseTips(GameObject sender)
    {
        tips.SetActive(false);
    }
}
