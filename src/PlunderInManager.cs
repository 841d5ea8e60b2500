/*
 * Shows the player's remaining plunder attack count on the entry panel and wires its plunder and
 * close buttons. The count is read from the user attribute store at Start and read again when a
 * PLUNDER_BUY_ATK_NUM packet arrives through PacketManager, which this panel listens to only while
 * it is enabled.
 */
using UnityEngine;

/// <summary>
/// 掠夺入口界面（Lobby/PlunderInPanel）：显示掠夺次数，进入掠夺
/// </summary>
public class PlunderInManager : MonoBehaviour
{
    public UILabel plunderTimes;   //掠夺次数
    public GameObject plunderBtn;  //开始掠夺
    public GameObject closeBtn;

    void Start()
    {
        UIEventListener.Get(plunderBtn).onClick = Pillage;
        UIEventListener.Get(closeBtn).onClick = Close;
        RefeshTimes();
    }

    void RefeshTimes()
    {
        int attr = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_PLUNDER_ATK_NUM);
        plunderTimes.text = "掠夺次数：" + attr;
    }

    //免战提示、匹配敌人，再打开掠夺界面
    void Pillage(GameObject go)
    {
        SelectLevelManager.PillageFunc();
    }

    void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }

    void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a hidden or destroyed panel gets no packet
        // callbacks.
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
            case Opcodes.PLUNDER_BUY_ATK_NUM:
                RefeshTimes();
                break;
            default:
                break;
        }
    }
}
