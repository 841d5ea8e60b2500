/*
 * Drives the redeem-code panel. The confirm button strips NGUI markup from the typed code and
 * sends it to the server. While the component is enabled, it listens for the matching reply, shows
 * the reply's description text and clears the input. Cancel and the grey backdrop both clear the
 * input and hide the exchange panel, but the reply handler leaves the panel open.
 */
using UnityEngine;
/// <summary>
/// 奖励兑换.
/// </summary>
public class ExchangeScript : MonoBehaviour {
	public UIInput inputLab;
	public GameObject confirmBtn;
	public GameObject cancelBtn;
	public GameObject grayBagd;
    public GameObject ExchangePanel;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(confirmBtn).onClick=GetConfirm;
		UIEventListener.Get(cancelBtn).onClick=GetCancel;
		UIEventListener.Get(grayBagd).onClick=GetClose;
	}

    void OnEnable()
    {
        // The subscription follows enable and disable, so the handler only runs while this panel
        // is active. Unity calls OnDisable before destroying the object, so the handler is also
        // removed on destroy.
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes opcode)
    {
        switch(opcode)
        {
            case Opcodes.SET_EXCHANGE_CARD_USE_CMD:
                // The tip is shown only when the stored reply holds a card record, but the input
                // is cleared in either case.
                if(Singleton<UserDataManager>.Instance.mSetDataManager.mGetExchangeCardUseMsg.mExchangeCardPro!=null)
                {
                  GlobalModule.Instance.ShowTextTips(Singleton<UserDataManager>.Instance.mSetDataManager.mGetExchangeCardUseMsg.mExchangeCardPro.tDescForUser);
                }

                inputLab.value = string.Empty;
                inputLab.isSelected = false;
                break;
        }
    }

	void Init()
	{
	}//Init.
	void GetConfirm(GameObject sender)
	{
		// StripSymbols removes NGUI colour and markup codes, so only the plain code text is sent.
		string str=NGUIText.StripSymbols (inputLab.value);

		//发送兑换指令
		Singleton<SendPacket>.Instance.SET_EXCHANGE_CARD_USE_CMD (str);
	}//GetConfirm.
	void GetCancel(GameObject sender)
	{
		inputLab.value = string.Empty;
		inputLab.isSelected = false;
        ExchangePanel.SetActive(false);
	}//GetCancel.
	void GetClose(GameObject sender)
	{
		inputLab.value = string.Empty;
		inputLab.isSelected = false;
        ExchangePanel.SetActive(false);
	}//GetClose.

}
