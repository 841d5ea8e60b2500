using UnityEngine;

/// <summary>
/// Add some chat functionality on top of the TextList.
/// </summary>

[AddComponentMenu("NGUI/Chat Input")]
public class ChatInput : MonoBehaviour
{
    UIInput mInput;
    public ChatManager mChatManager;

    public GameObject returnBtn;
    public GameObject returnNumSprite;
    public UILabel returnNum;

	/// <summary>
	/// Reference to the TextList that will be updated.
	/// </summary>

	public UITextList textList;

	public bool fillWithDummyData = false;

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
            case Opcodes.USER_ATTR_CHANGE:
                ReturnNum();
                break;
        }
    }

	/// <summary>
	/// Ensure we have all the required components.
	/// </summary>

    void Start()
    {
        UIEventListener.Get(returnBtn).onClick = OnSubmit;
        Init();
    }

    void Init()
    {
        mInput = GetComponent<UIInput>();
        mInput.label.maxLineCount = 1;

        ReturnNum();        
    }

    void ReturnNum()
    {
        returnNum.text = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SPEAK_CARD).ToString();
        if (returnNum.text != "0")
        {
            returnNumSprite.SetActive(true);
        }
        else
        {
            returnNumSprite.SetActive(false);
        }
    }

    public void Submit()
    {
        OnSubmit(gameObject);
    }

	/// <summary>
	/// Send the contents of the input field to all connected players.
	/// </summary>

    void OnSubmit(GameObject sender)
    {
        if (textList == null) return;

        string msg = NGUIText.StripSymbols(mInput.value);
        if (string.IsNullOrEmpty(msg)) return;

        //屏蔽词处理
        msg = Singleton<WordsShielding>.Instance.Shield(msg);

        Singleton<SendPacket>.Instance.CHAT_SAY(mChatManager.mChannelTypeEnum, msg);

        mInput.value = string.Empty;
        mInput.isSelected = false;
    }

    public void Reset()
    {
        textList.Clear();
    }

    public void AddChatMsg(ChatMsg chatMsg)
    {
        string tempStr = chatMsg.GetMsgText();
        if (string.Empty != tempStr)
        {
            textList.Add(tempStr);
        }
    }
}
