/*
 * Drives the month-card panel. It fills the labels and the main button from the user's month-card
 * data. When the button is pressed, it sends either a purchase request or a reward claim. Start
 * wires the three click handlers and runs Init once. After that, Init reruns whenever
 * PacketManager reports a MONTH_CARD_INIT or MONTH_CARD_GET_REWARD packet, which the panel listens
 * for only while enabled. GetBuy reads the status that Init caches in isGetReward, so the button's
 * action follows the last refresh.
 */
using UnityEngine;

using Debug = Debuger;


public class MonthScript : MonoBehaviour {

    public UILabel descLab;
    public UITexture heroTexture;
    public UILabel pNumLab;
    public UILabel timeLabel;
    public GameObject addBtn;
    public GameObject buyBtn;
    public UILabel buyBtnLab;
    public GameObject tips;
    public GameObject tipsPanel;
    public GameObject tipsBtn;
    /// <summary>
    /// Month-card status captured by the last Init. GetBuy branches on it, so it only changes when
    /// a server packet triggers Init again.
    /// </summary>
    MonthCardStatusEnum isGetReward;
    public GameObject shan;
    void Start()
    {
        UIEventListener.Get(tipsBtn).onClick = CloseTips;
        UIEventListener.Get(addBtn).onClick = GetAddBtn;
        UIEventListener.Get(buyBtn).onClick = GetBuy;

        Init();
        
    }
    void OnEnable()
    {
        // Subscribing here and removing the handler in OnDisable keeps a hidden or destroyed panel
        // from reacting to packets.
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    private void OnReceive(Opcodes opcode)
    {
        switch (opcode)
        {
            case Opcodes.MONTH_CARD_INIT:
                Init();
                AudioManager.Instance.PlayAudio(1024);
                break;
            // A successful claim refreshes the panel, which moves the button to its claimed state,
            // and then opens the tips panel that CloseTips hides again.
            case Opcodes.MONTH_CARD_GET_REWARD:
                Init();
                tipsPanel.SetActive(true);
                AudioManager.Instance.PlayAudio(1024);
                break;
        }
    }
    void Init()
    {
        // Tips, button state and shan are reset to defaults first, because the switch below only
        // turns on what each status needs; without this reset a previous can-claim state would
        // leave the highlight showing.
        tips.SetActive(false);
        descLab.text = Singleton<UserDataManager>.Instance.mMonthCardDataManager.GetMonthPriceStr();
        pNumLab.text = "X" + Singleton<UserDataManager>.Instance.mMonthCardDataManager.GetCanGetGold();
        timeLabel.text = "有效期：" + Singleton<UserDataManager>.Instance.mMonthCardDataManager.GetRemainDay() + "天";
        buyBtn.GetComponent<UIButton>().isEnabled = true;
        shan.SetActive(false);
        isGetReward = Singleton<UserDataManager>.Instance.mMonthCardDataManager.GetMonthCardStatusEnum();

        switch (isGetReward)
        {
            case MonthCardStatusEnum.MonthCardStatusEnumHasNot:
                buyBtnLab.text = "购买月卡";
                break;
            case MonthCardStatusEnum.MonthCardStatusEnumCanGetReward:
                buyBtnLab.text = "领取奖励";
                tips.SetActive(true);
                shan.SetActive(true);
                break;
            case MonthCardStatusEnum.MonthCardStatusEnumHasGetReward:
                // Disabling the button in the claimed state keeps the claim from being sent again
                // until a later refresh reports another status.
                buyBtn.GetComponent<UIButton>().isEnabled = false;
                buyBtnLab.text = "已领取";
                break;
        }
    }

    void GetBuy(GameObject sender)
    {
        
        // In the claimed state neither branch runs, so a click does nothing.
        if (isGetReward == MonthCardStatusEnum.MonthCardStatusEnumHasNot)
        {
            Singleton<UserDataManager>.Instance.mPaymentDataManager.ClickMonthCardBtn();
        }
        else if (isGetReward == MonthCardStatusEnum.MonthCardStatusEnumCanGetReward)
        {
            Singleton<SendPacket>.Instance.MONTH_CARD_GET_REWARD();
        }
    }

    void GetAddBtn(GameObject sender)
    {
        // The add button always goes to payment, whatever the card status.
        Singleton<UserDataManager>.Instance.mPaymentDataManager.ClickMonthCardBtn();
    }
    void CloseTips(GameObject sender)
    {
        tipsPanel.SetActive(false);
    }
}
