/*
 * Awake loads the VIP level rows. Start binds the buttons, shows the gold still needed, displays
 * the row at showIndex and builds one pay button per payment entry. showIndex is the only paging
 * state: Left and Right move it by one within the list, and Show rejects indexes outside it. Each
 * pay button is mapped to its payment id in payIdDic, which Pay looks up on click.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// VIP 界面(Lobby/VipPanel) 左右按钮翻看各级 VIP 特权(VipScript) JumpToVip 翻到玩家当前的 VIP 等级
/// 充值档位(PaymentPro)逐个列出 点击即走 PaymentDataManager.PayBtnClick 充值
/// </summary>
public class VipManager : MonoBehaviour
{
    public GameObject closeBtn;
    public GameObject leftBtn;
    public GameObject rightBtn;
    public VipScript vipScript;         //特权说明
    public UILabel vipLvLabel;          //正在看的 VIP 等级
    public UILabel nextLvLabel;         //再充多少元宝升级
    public UIGrid payGrid;              //充值档位
    public GameObject payBtn;           //充值档位预设(价格 元宝 另赠)
    /// <summary>
    /// Keys are the cloned buttons, so Pay finds the payment id from whichever object was clicked.
    /// </summary>
    private Dictionary<GameObject, int> payIdDic = new Dictionary<GameObject, int>();
    private List<VipLvPro> vipLvProList;
    private int showIndex = 0;

    void Awake()
    {
        vipLvProList = Singleton<UserDataManager>.Instance.mVipDataManager.GetVipLvPro();
    }

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick = Close;
        UIEventListener.Get(leftBtn).onClick = Left;
        UIEventListener.Get(rightBtn).onClick = Right;
        // Set only in Start, so this label does not update while the panel stays open.
        nextLvLabel.text = string.Format("再充值{0}元宝升级", Singleton<UserDataManager>.Instance.mVipDataManager.GetNextLvNeedGold());
        Show(showIndex);
        InitPay();
    }

    void InitPay()
    {
        // Hiding the template keeps it out of the grid; its clones are activated one by one below.
        payBtn.SetActive(false);
        foreach (PaymentShowData data in Singleton<UserDataManager>.Instance.mPaymentDataManager.GetPaymentShowDataList())
        {
            GameObject btn = NGUITools.AddChild(payGrid.gameObject, payBtn);
            btn.name = "pay" + data.mPaymentPro.tId;
            btn.SetActive(true);
            // Each clone must contain children named priceLabel, goldLabel and addLabel, or Find
            // returns null here.
            btn.transform.Find("priceLabel").GetComponent<UILabel>().text = data.GetPriceStr();
            btn.transform.Find("goldLabel").GetComponent<UILabel>().text = data.GetGoldStr();
            btn.transform.Find("addLabel").GetComponent<UILabel>().text = data.GetAddtionGoldStr();
            payIdDic[btn] = data.mPaymentPro.tId;
            UIEventListener.Get(btn).onClick = Pay;
        }
        payGrid.repositionNow = true;
    }

    void Pay(GameObject go)
    {
        Singleton<UserDataManager>.Instance.mPaymentDataManager.PayBtnClick(payIdDic[go]);
    }

    public void JumpToVip()
    {
        // Looks for the row whose level equals the player's current VIP level. If no row matches,
        // the first row is shown.
        int index = vipLvProList.FindIndex(o => o.tLv == Singleton<UserDataManager>.Instance.mVipDataManager.GetVipLv());
        Show(index < 0 ? 0 : index);
    }

    void Show(int index)
    {
        // An out-of-range index leaves both the view and showIndex unchanged.
        if (index < 0 || index >= vipLvProList.Count)
        {
            return;
        }
        showIndex = index;
        vipScript.Init(vipLvProList[index]);
        vipLvLabel.text = "VIP" + vipLvProList[index].tLv;
    }

    void Left(GameObject go)
    {
        // At the first row the button does nothing. The slide animation plays only when the page
        // actually changes.
        if (showIndex > 0)
        {
            Show(showIndex - 1);
            vipScript.LeftToCenter();
        }
    }

    void Right(GameObject go)
    {
        if (showIndex < vipLvProList.Count - 1)
        {
            Show(showIndex + 1);
            vipScript.RightToCenter();
        }
    }

    void Close(GameObject go)
    {
        AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonCloseAudio);
        PopViewManager.ClosePopPanel(gameObject);
    }
}
