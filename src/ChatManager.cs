/*
 * Runs the chat popup, which tracks two channels: mCurShow is the channel whose history is listed,
 * and mChannelTypeEnum is the channel that outgoing messages use. Start connects the tabs, lists
 * the ALL history and sets world as the send channel. OnReceive appends each live message that
 * fits the listed channel. ClickPopView maps the popup's text to a send channel through
 * SelectChannel, then turns on the matching tab, and ChannelToggle.OnChange leads back into
 * InitShow. InitShow clears ChatInput's list and refills it from the chosen history.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatManager : MonoBehaviour {

    public ChatInput mChatInput;

    public GameObject[] channelToggle;

    public static string countryChannelName = "国家";
    public static string worldChannelName = "世界";
    public static string gmChannelName = "GM";

    public GameObject closeBtn;

    public GameObject grayBagd;

    /// <summary>
    /// 频道弹框按钮列表
    /// </summary>
    public UIPopupList mUIPopupList;

    /// <summary>
    /// The first ClickPopView call only clears this flag and does nothing else.
    /// </summary>
    bool mIsFirst = true;

    public ChannelTypeEnum mChannelTypeEnum;

    /// <summary>
    /// InitShow returns early when asked for the channel already held here.
    /// </summary>
    public ChannelTypeEnum mCurShow;

    public Dictionary<ChannelTypeEnum, ChannelToggle> mChannelToggleDic;

	// Use this for initialization
	void Start () 
    {

        // Only users whose tIsGm is exactly 1 get the GM entry in the popup list.
        if (Singleton<UserDataManager>.Instance.mUserAttr.tIsGm == 1)
        { 
            mUIPopupList.items.Add(gmChannelName);
        }

        Singleton<UserDataManager>.Instance.mDailyRefreshManager.DaiyRefresh();

        UIEventListener.Get(closeBtn).onClick = GetClose;
        UIEventListener.Get(grayBagd).onClick = GetClose;

        foreach (GameObject go in channelToggle)
        {
            go.GetComponent<ChannelToggle>().Init(this);
        }

        //初始化为ALL 
        mCurShow = ChannelTypeEnum.CHANNEL_TYPE_BASE;
        // mCurShow is set to BASE first, so this call is not skipped by InitShow's early return if
        // the serialized value already equals ALL.
        InitShow(ChannelTypeEnum.CHANNEL_TYPE_ALL);
        // The send channel is set after the display channel, so a new window lists everything but
        // sends to world.
        mChannelTypeEnum = ChannelTypeEnum.CHANNEL_TYPE_WORLD;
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
        ChatMsg chatMsg;
        switch (opCode)
        {
            case Opcodes.CHAT_MSG_ADD_ONE:
                chatMsg = Singleton<UserDataManager>.Instance.mChatDataManager.mAddOneMsg.chatMsg;

                // A live message is added when its channel matches the listed one, or always while
                // ALL is listed; otherwise it is not shown.
                if (chatMsg.mChannelTypeEnum == mCurShow)
                {
                    mChatInput.AddChatMsg(chatMsg);
                }
                else if (mCurShow == ChannelTypeEnum.CHANNEL_TYPE_ALL)
                {
                    mChatInput.AddChatMsg(chatMsg);
                }
                break;
        }
    }

    public void ClickPopView()
    {
        if (mIsFirst)
        {
            mIsFirst = false;
            return;
        }

        // On unrecognised popup text this stays BASE, so no tab matches in the loop below.
        ChannelTypeEnum tempautoChannel = ChannelTypeEnum.CHANNEL_TYPE_BASE;

        if (countryChannelName == mUIPopupList.value)
        {
            tempautoChannel = ChannelTypeEnum.CHANNEL_TYPE_COUNTRY;
            SelectChannel(ChannelTypeEnum.CHANNEL_TYPE_COUNTRY);            
        }
        else if (worldChannelName == mUIPopupList.value)
        {
            tempautoChannel = ChannelTypeEnum.CHANNEL_TYPE_WORLD;
            SelectChannel(ChannelTypeEnum.CHANNEL_TYPE_WORLD);
        }
        else if (gmChannelName == mUIPopupList.value)
        {
            tempautoChannel = ChannelTypeEnum.CHANNEL_TYPE_GM;
            SelectChannel(ChannelTypeEnum.CHANNEL_TYPE_GM);
        }
        else
        {
            Debuger.LogError("ClickPopView channel err, value = " + mUIPopupList.value);
        }

        // With COUNTRY shown, picking the country name calls SelectChannel(COUNTRY), which calls
        // InitShow(COUNTRY). Turning the country tab on then reaches OnChange, which returns
        // because mCurShow already matches. While ALL or GM is shown, the tabs are left alone.
        if (mCurShow != ChannelTypeEnum.CHANNEL_TYPE_ALL &&
            mCurShow != ChannelTypeEnum.CHANNEL_TYPE_GM)
        {
            foreach (GameObject go in channelToggle)
            {
                if (go.GetComponent<ChannelToggle>().mChannelType == tempautoChannel)
                {
                    go.GetComponent<UIToggle>().value = true;
                }   
            }
        }

    }

    /// <summary>
    /// Sets the send channel. World and country also switch the listed history unless ALL is
    /// listed. GM changes only the send channel.
    /// </summary>
    void SelectChannel(ChannelTypeEnum channel)
    {
        if (mChannelTypeEnum == channel)
        {
            return;
        }

        switch (channel)
        {
            case ChannelTypeEnum.CHANNEL_TYPE_WORLD:
            case ChannelTypeEnum.CHANNEL_TYPE_COUNTRY:
                if (mCurShow != ChannelTypeEnum.CHANNEL_TYPE_ALL)
                {
                    InitShow(channel);
                }
                break;
        }

        mChannelTypeEnum = channel;
    }

    /// <summary>
    /// Reads the history list for ALL, world, country or system and replays it through
    /// ChatInput.AddChatMsg. Any other channel logs an error and leaves the view and mCurShow
    /// unchanged.
    /// </summary>
    public void InitShow(ChannelTypeEnum curChannel)
    {
        if (mCurShow == curChannel)
        {
            return;
        }

        List<ChatMsg> chatMsgList;
        switch (curChannel)
        {
            case ChannelTypeEnum.CHANNEL_TYPE_ALL:
                chatMsgList = Singleton<UserDataManager>.Instance.mChatDataManager.mAllChatMsgList;
                break;
            case ChannelTypeEnum.CHANNEL_TYPE_WORLD:
                chatMsgList = Singleton<UserDataManager>.Instance.mChatDataManager.mWorldChatMsgList;
                break;
            case ChannelTypeEnum.CHANNEL_TYPE_COUNTRY:
                chatMsgList = Singleton<UserDataManager>.Instance.mChatDataManager.mCountryChatMsgList;
                break;
            case ChannelTypeEnum.CHANNEL_TYPE_SYSTEM:
                chatMsgList = Singleton<UserDataManager>.Instance.mChatDataManager.mSystemChatMsgList;
                break;
            default:
                Debuger.LogError("InitShow ChannelTypeEnum err, curChannel = " + curChannel);
                return;
        }

        // The list is cleared before the refill, so it holds only this channel's messages.
        // mCurShow is set last, after a successful refill.
        mChatInput.Reset();
        foreach (ChatMsg chatMsg in chatMsgList)
        {
            mChatInput.AddChatMsg(chatMsg);
        }
        mCurShow = curChannel;
    }

    void GetClose(GameObject sender)
    {
        PopViewManager.CloseSecondPopPanel(gameObject);
    }
}
