/*
 * Chat messages per channel. Each CHAT_MSG_ADD_ONE (and each entry of CHAT_BROADCAST) is added to
 * the all-list and to the list of its channel; notices and GM words also become mNocticeMsg for
 * the lobby's scrolling line. Messages that arrive while the chat window is closed are counted
 * for the lobby's unread number. The shown text is built on each call from the message and the
 * country table (its name and chat colour).
 */
using System.Collections.Generic;
using System.IO;

public class ChatDataManager
{
	public List<ChatMsg> mAllChatMsgList = new List<ChatMsg>();
	public List<ChatMsg> mWorldChatMsgList = new List<ChatMsg>();
	public List<ChatMsg> mCountryChatMsgList = new List<ChatMsg>();
	public List<ChatMsg> mSystemChatMsgList = new List<ChatMsg>();

	public AddOneMsg mAddOneMsg = new AddOneMsg();
	/// <summary>
	/// 最新的系统公告/GM发言，大厅显示后置null
	/// </summary>
	public ChatMsg mNocticeMsg = null;

	private bool mIsOpen = false;
	private int mNotSeeMsgNum = 0;

	#region Init
	public void InitChatMsgAddOne(BinaryReader br)
	{
		// ChatMsg = i32 msgId, i32 channelType, i32 chatMsgType, i32 countryType, i32 userId, str userName, str msgText, i32 noticeMsgType, 5×i32 value, str valueStr1, str valueStr2
		ChatMsg chatMsg = ReadChatMsg(br);
		mAddOneMsg.chatMsg = chatMsg;
		AddChatMsg(chatMsg);
	}

	public void InitChatBroadcast(BinaryReader br)
	{
		// i32 n; n×ChatMsg (layout as CHAT_MSG_ADD_ONE)
		int num = br.ReadInt32();
		for (int i = 0; i < num; ++i)
		{
			AddChatMsg(ReadChatMsg(br));
		}
	}

	private ChatMsg ReadChatMsg(BinaryReader br)
	{
		ChatMsg chatMsg = new ChatMsg();
		chatMsg.mMsgId = br.ReadInt32();
		chatMsg.mChannelTypeEnum = (ChannelTypeEnum)br.ReadInt32();
		chatMsg.mChatMsgTypeEnum = (ChatMsgTypeEnum)br.ReadInt32();
		chatMsg.mCountryTypeEnum = (CountryTypeEnum)br.ReadInt32();
		chatMsg.mUserId = br.ReadInt32();
		chatMsg.mUserName = Singleton<PacketManager>.Instance.GetString(br);
		chatMsg.mMsgText = Singleton<PacketManager>.Instance.GetString(br);

		ChatMsgIncValue value = chatMsg.mChatMsgIncValue;
		value.mNoticeMsgTypeEnum = (NoticeMsgTypeEnum)br.ReadInt32();
		value.mValueInt1 = br.ReadInt32();
		value.mValueInt2 = br.ReadInt32();
		value.mValueInt3 = br.ReadInt32();
		value.mValueInt4 = br.ReadInt32();
		value.mValueInt5 = br.ReadInt32();
		value.mValueStr1 = Singleton<PacketManager>.Instance.GetString(br);
		value.mValueStr2 = Singleton<PacketManager>.Instance.GetString(br);
		return chatMsg;
	}

	private void AddChatMsg(ChatMsg chatMsg)
	{
		mAllChatMsgList.Add(chatMsg);
		switch (chatMsg.mChannelTypeEnum)
		{
			case ChannelTypeEnum.CHANNEL_TYPE_WORLD:
				mWorldChatMsgList.Add(chatMsg);
				break;
			case ChannelTypeEnum.CHANNEL_TYPE_COUNTRY:
				mCountryChatMsgList.Add(chatMsg);
				break;
			default:
				mSystemChatMsgList.Add(chatMsg);
				break;
		}

		if (chatMsg.mChatMsgTypeEnum == ChatMsgTypeEnum.CHAT_MSG_TYPE_NOTICE ||
			chatMsg.mChatMsgTypeEnum == ChatMsgTypeEnum.CHAT_MSG_TYPE_GM_SAY)
		{
			mNocticeMsg = chatMsg;
		}

		if (!mIsOpen)
		{
			mNotSeeMsgNum++;
		}
	}
	#endregion

	#region interface
	/// <summary>
	/// 频道、国家（国家聊天颜色）、名字和内容；公告为"[系统]"加内容
	/// </summary>
	public string GetChatMsgText(ChatMsg chatMsg)
	{
		if (chatMsg == null || string.IsNullOrEmpty(chatMsg.mMsgText))
		{
			return string.Empty;
		}

		switch (chatMsg.mChatMsgTypeEnum)
		{
			case ChatMsgTypeEnum.CHAT_MSG_TYPE_NOTICE:
				return "[FFFF00][系统][-]" + chatMsg.mMsgText;
			case ChatMsgTypeEnum.CHAT_MSG_TYPE_GM_SAY:
				return "[FF0000][GM][-]" + chatMsg.mMsgText;
		}

		string channel;
		switch (chatMsg.mChannelTypeEnum)
		{
			case ChannelTypeEnum.CHANNEL_TYPE_WORLD:
				channel = "[世界]";
				break;
			case ChannelTypeEnum.CHANNEL_TYPE_COUNTRY:
				channel = "[国家]";
				break;
			default:
				channel = "[系统]";
				break;
		}

		string country = string.Empty;
		CountryPro countryPro;
		if (Singleton<UserDataManager>.Instance.downLoadDataManager.mCountryProList.TryGetValue(chatMsg.mCountryTypeEnum, out countryPro))
		{
			if (string.IsNullOrEmpty(countryPro.tChatColor))
			{
				country = "[" + countryPro.tName + "]";
			}
			else
			{
				country = "[" + countryPro.tChatColor + "][" + countryPro.tName + "][-]";
			}
		}

		return channel + country + chatMsg.mUserName + ": " + chatMsg.mMsgText;
	}

	/// <summary>
	/// 关闭聊天窗口期间收到的条数，没有时为空串
	/// </summary>
	public string GetNotSeeMsgNumStr()
	{
		if (mNotSeeMsgNum <= 0)
		{
			return string.Empty;
		}
		return mNotSeeMsgNum.ToString();
	}

	public void SetIsOpen(bool isOpen)
	{
		mIsOpen = isOpen;
		if (isOpen)
		{
			mNotSeeMsgNum = 0;
		}
	}

	public void Reset()
	{
		mAllChatMsgList.Clear();
		mWorldChatMsgList.Clear();
		mCountryChatMsgList.Clear();
		mSystemChatMsgList.Clear();
		mAddOneMsg.chatMsg = null;
		mNocticeMsg = null;
		mIsOpen = false;
		mNotSeeMsgNum = 0;
	}
	#endregion
}
