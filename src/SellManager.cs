/*
 * Sells a chosen quantity of the selected bag item. Init takes the count, unit price and icon from
 * a BagSlot, and the buttons and typed input change the quantity, kept in num and shown as
 * "num/max" in NumText. The total is worked out from the price label text. Confirm sends the sale,
 * and a KIT_BAG_SEND reply either closes the pop-up when everything was sold or lowers the owned
 * count and keeps it open.
 */
using UnityEngine;

public class SellManager : MonoBehaviour
{
    public UISprite sellPic;
    public UILabel sellName;
    public UILabel pirce;
    public UILabel money;
    public UILabel NumText;

    public UIButton DifBtn;
    public UIButton AddBtn;
    public UIButton MaxBtn;
    public UIButton confirmBtn;
    public UISprite backGroud;
    public UILabel ownNum;//拥有的出售物品数量
    private ISendCard send;
    private BagSlot bagSlot;
    /// <summary>
    /// Most that can be sold: the slot's count at first, then reduced after each partial sale.
    /// </summary>
    private int maxNum;
    private int num;
    public void Init(BagSlot slot)
    {
        // The unit price is written to the label first because SetMoney reads the price back from
        // that text.
        this.pirce.text = (slot.iCard as ISendCard).GetPrice(1).ToString();
       
        this.maxNum = slot.num;
        this.bagSlot = slot;
        send = slot.iCard as ISendCard;
        KitBagAtlasManager.Instance.SetSprite(sellPic, slot.icon.spriteName);
        sellPic.spriteName = slot.icon.spriteName;
        this.sellName.text = slot.slotName;

        // Starts at one unit; for example, with 10 owned the label reads "1/10".
        num = 1;
        NumText.text = num+"/" + slot.num;
        ownNum.text = slot.num.ToString();
        SetMoney();//修改出售物品的总价格
    }

	// Use this for initialization
	void Start () 
	{
        UIEventListener.Get(backGroud.gameObject).onClick = Close;
        UIEventListener.Get(AddBtn.gameObject).onClick = Add;
        UIEventListener.Get(DifBtn.gameObject).onClick = Dif;
        UIEventListener.Get(MaxBtn.gameObject).onClick = Max;
        UIEventListener.Get(confirmBtn.gameObject).onClick = Confirm;
	}
    void Confirm(GameObject go)
    {
        ICard card = send as ICard;
        // A quantity of zero is refused with a tip before anything is sent.
        if(num==0)
        {
            GlobalModule.Instance.ShowTextTips("请输入出售数量");
            return;
        }
            Singleton<SendPacket>.Instance.KIT_BAG_SEND(card, num);
    }

    /// <summary>
    /// 修改  num 为最大，显示和MoeyText物品发生改变随之改变
    /// </summary>
    void Max(GameObject go)
    {
        // Max takes the denominator from the label text, which matches maxNum since every label
        // write uses it.
        string[] times = NumText.text.Split('/');
        NumText.text = times[1]+"/" + times[1];
        num = int.Parse(times[1]);
        SetMoney();
    }

    /// <summary>
    /// 修改物品数量，和MoneyText 
    /// </summary>
    void Dif(GameObject go)
    {
        string[] times = NumText.text.Split('/');
        num = int.Parse(times[0]);
        // Stops at zero; for example, "1/10" goes to "0/10" and stays there.
        if (num == 0) return;
        NumText.text = (--num) + "/" + times[1];
        SetMoney();
    }
    void Add(GameObject go)
    {
        string[] times = NumText.text.Split('/');
        num = int.Parse(times[0]);
        // Stops at maxNum; for example, "3/10" goes to "4/10" and the total becomes four times the
        // price.
        if (num == maxNum) return;
        NumText.text = (++num) + "/" + times[1];
        SetMoney();
    }
    void Close(GameObject go)
    {
		AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonCloseAudio);//音效处理
        PopViewManager.ClosePopPanel(this.gameObject);
    }
    void SetMoney()
    {
        if(send==null)
        {
            Debuger.Log("send ==null");
        }
        // Total equals the parsed unit price times num; the null check above only logs and does
        // not stop this.
        money.text = (int.Parse(pirce.text) * num).ToString();
    }

    public void ValidateInput()
    {
        UIInput input = NumText.gameObject.GetComponent<UIInput>();

        int value;
        // Reads the number before the slash; if it does not parse, num keeps its previous value,
        // and it is then clamped to 0..maxNum.
        if (int.TryParse(input.value.Split('/')[0].Trim(), out value))
        {
            num = value;
        }
        if (num < 0)
        {
            num = 0;
        }
        if (num > maxNum)
        {
            num = maxNum;
        }
        // Rewrites the input so it always shows the clamped value over maxNum.
        input.value =num+"/"+maxNum ;
        SetMoney();
    }

    #region 订阅服务器消息
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    private void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {                     
            case Opcodes.KIT_BAG_SEND:
                SellSucess();
                break;
        }
    }
    private void SellSucess()
    {
        GlobalModule.Instance.ShowTextTips("出售成功");

        // Selling everything closes the pop-up and slides the bag detail panel back.
        if (num == maxNum)
        {
            PopViewManager.ClosePopPanel(this.gameObject);
            BagManager.instance.MoveReserve();
        }
        else
        {
            // For example, max 10 with 7 sold leaves max 3, and num is clamped from 7 to 3.
            maxNum -= num;
            if (num > maxNum)
            {
                num = maxNum;
            }
            NumText.text = num + "/" + maxNum;
            SetMoney();
            ownNum.text = maxNum.ToString();
        }
    }
    #endregion
}
