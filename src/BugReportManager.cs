/*
 * Runs the bug report panel. Start wires the close and send buttons and shows a block of device
 * details. Sending requires non-empty text: it posts the text to the server, hides the panel and
 * thanks the player.
 */
using UnityEngine;

public class BugReportManager : MonoBehaviour {

    public UIInput userInput;
    public UILabel systemInfolabel;

    public GameObject CLoseBtn;
    public GameObject sendBtn;

    string systemInfo;

	void Start () 
    {
        UIEventListener.Get(CLoseBtn).onClick += Close;
        UIEventListener.Get(sendBtn).onClick += Sender;

        // Built once in Start, so reopening the hidden panel shows the same details.
        systemInfo = "设备Id：" + UserDeviceInfo.DeviceId + "\n设备型号：" + UserDeviceInfo.deviceModel + "\n系统版本：" + UserDeviceInfo.operatingSystem + "\nGPU型号：" + UserDeviceInfo.graphicsDeviceName;

        systemInfolabel.text = systemInfo;
	}


    void Sender(GameObject sender)
    {
        // Empty input sends nothing and only prompts for text.
        if (!string.IsNullOrEmpty(userInput.value))
        {
            Singleton<SendPacket>.Instance.USER_BUG_REPORT(userInput.value);

            Close(gameObject);
            GlobalModule.Instance.ShowTextTips("感谢您的反馈！");
        }
        else
        {
            GlobalModule.Instance.ShowTextTips("请输入bug信息！");
        }
    }

    void Close(GameObject sender)
    {
        // Hides the panel instead of destroying it, so it can be shown again.
        gameObject.SetActive(false);
    }
}
