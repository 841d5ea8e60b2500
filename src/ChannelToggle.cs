/*
 * Switches the chat window's displayed history when this channel tab is turned on. OnChange
 * ignores its own first call, tabs turning off, and the channel already shown. For world or
 * country it updates the chat manager's popup list, then rebuilds the list through InitShow. Init
 * must supply the chat manager before OnChange runs; ChatManager.Start does this for every tab.
 */
using UnityEngine;

public class ChannelToggle : MonoBehaviour {

    public ChannelTypeEnum mChannelType;

    public ChatManager mChatManager;

    /// <summary>
    /// The first OnChange call only clears this flag and does nothing else.
    /// </summary>
    bool mIsFirst = true;

	// Use this for initialization
	void Start () 
    {
	
	}

    public void OnChange()
    {
        if (mIsFirst)
        {
            mIsFirst = false;
            return;
        }

        // OnChange also runs when the toggle turns off, so only the "on" transition switches
        // channels.
        if (!gameObject.GetComponent<UIToggle>().value)
        {
            return;
        }

        if (mChatManager.mCurShow == mChannelType)
        {
            return;
        }

        if (mChannelType == ChannelTypeEnum.CHANNEL_TYPE_WORLD  ||
            mChannelType == ChannelTypeEnum.CHANNEL_TYPE_COUNTRY)
        {
            if (mChannelType == ChannelTypeEnum.CHANNEL_TYPE_WORLD)
            {
                mChatManager.mUIPopupList.value = ChatManager.worldChannelName;
            }
            else
            {
                mChatManager.mUIPopupList.value = ChatManager.countryChannelName;
            }
        }
        
        // The GM tab only changes the popup text; InitShow has no GM history list and would log an
        // error.
        if (mChannelType != ChannelTypeEnum.CHANNEL_TYPE_GM)
        {
            mChatManager.InitShow(mChannelType);
        }
    }

    public void Init(ChatManager chatManager)
    {
        mChatManager = chatManager;
    }
}
