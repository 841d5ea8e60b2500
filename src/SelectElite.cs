/*
 * One entry in the elite selection list. It acts as a chapter or as a single elite stage,
 * depending on which Init overload ran. For a stage it works out the remaining free attempts and
 * remaining gold purchases. A click then either enters the stage, offers a paid entry, shows an
 * error, or offers to refill the player's overall elite attempts. When a refill started here
 * completes, the click is replayed so the player continues without clicking again.
 */
using UnityEngine;

public class SelectElite : MonoBehaviour {
    //标题
    public UILabel title;
    //剩余次数
    public UILabel TimesLeft;
    public UISprite back;
    EliteData eliteData;
    EliteChapterPro eliteChapterPro;
    int canAtkNum;
    int canBuyNum;
    UIButton button;
    bool isBuyAtkNum = false;


    public void Init(EliteData data)
    {
        eliteData = data;
        title.text = data.mElitePro.tName;
        if (button == null) button = GetComponent<UIButton>();
        button.normalSprite = "guanka";
        // While a gold attack is pending, one attempt is shown whatever the daily count, and one
        // purchase is counted as already used. For example, daily limit 3, used 3, gold limit 2,
        // gold used 0 and pending gives 1 attempt and 1 purchase.
        if (data.tIsInGoldAtk == 1)
        {
            canAtkNum = 1;
        }
        else if (data.tAtkNum >= data.mElitePro.tDailyWinNum)
        {
            canAtkNum = 0;
        }
        else
        {
            canAtkNum = data.mElitePro.tDailyWinNum - data.tAtkNum;
        }
        canBuyNum = data.mElitePro.tDailyGoldAtkNum - data.tGoldAtkNum;
        if (data.tIsInGoldAtk == 1)
        {
            canBuyNum--;
        }
        TimesLeft.text = "可挑战次数:" + canAtkNum + "  购买次数:" + canBuyNum;
        gameObject.name = data.tEliteProId.ToString();
    }

    public void Init(EliteChapterPro data)
    {
        if (button == null) button = GetComponent<UIButton>();
        button.normalSprite = "zhangjie";
        eliteChapterPro = data;
        title.text = data.tName;
        TimesLeft.text = string.Empty;
        gameObject.name = data.tId.ToString();
    }

    void OnClick()
    {
        // The stage check below is not an else branch, so it is evaluated independently of the
        // chapter forwarding.
        if (eliteChapterPro != null)
        {
            EliteManager.instance.SelectElite(eliteChapterPro);
        }
        if (eliteData != null)//如果该关卡的挑战次数为0并且还有购买次数并且还有精英挑战次数
        {
            // The conditions are checked in order. A paid entry needs zero stage attempts,
            // purchases left and overall attempts above zero. Zero attempts with no purchases left
            // is an error. After that, zero overall attempts leads to a refill offer.
            if (canAtkNum == 0 && canBuyNum > 0 &&
                UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_ELITE_ATK_NUM) > 0)
            {
                //消费元宝
                int needGold = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.ELITE_ATK_SAME_COST_GOLD);

                string str = "该关卡的通关次数不足，您确定要消耗{0:D}元宝进入关卡吗？";
                str = string.Format(str, needGold);
                GlobalModule.Instance.ShowTips(str, EnterLevel);
                return;
            }
            else if (canAtkNum == 0 && canBuyNum <= 0)
            {
                PacketManager.Instance.ShowErrCode((int)Errcode.ERR_ELITE_ATK_NUM_LESS);
            }
            else if (UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_ELITE_ATK_NUM) <= 0)
            {
                int needGold = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.ELITE_ATK_RECOVER_FULL_COST_GOLD);
                string str = "是否花{0:D}元宝恢复满挑战次数？";

                str = string.Format(str, needGold);
                GlobalModule.Instance.ShowTips(str, () =>
                {
                    BuyAtkNum(needGold);
                });
                
            }
            else
            {
                EnterLevel();
            }
        }
    }

    public void BuyAtkNum(int needGold)
    {
        if (GlobalModule.Instance.IsGoldEnough(needGold))
        {
            SendPacket.Instance.ELITE_BUY_ATK_NUM();
            // The flag marks that this entry started the purchase. Every entry receives the reply
            // opcode, but only the flagged one replays OnClick.
            isBuyAtkNum = true;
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

    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.ELITE_BUY_ATK_NUM:
                if (isBuyAtkNum)
                {
                    OnClick();
                }
                // The flag is cleared after any reply, so a later purchase made elsewhere does not
                // replay this click.
                isBuyAtkNum = false;
                break;
            default:
                break;
        }
    }

    private void EnterLevel()
    {
        // Stores the stage and chapter ids globally before opening the confirm pop.
        // NewEliteManager.FightingBack later reads currentChpater.
        GlobalModule.Instance.currentGate = eliteData.mElitePro.tId;
        GlobalModule.Instance.currentChpater = eliteData.mElitePro.tChapterId;
        EnsurePopManager ensurePopManager = PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop").GetComponent<EnsurePopManager>();
        ensurePopManager.Init(eliteData);

    }
}
