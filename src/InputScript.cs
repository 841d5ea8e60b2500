/*
 * Lets the player enter a teacher's user ID. Submitting the input parses it and asks the server
 * for that user's nickname, and the confirm button sends the parsed ID as the chosen teacher.
 * While enabled, server replies arrive through PacketManager.OnReceiveEvent: the name reply fills
 * the name label and the confirm reply reruns Init. Init reads the stored teacher ID from user
 * attributes and locks the input and button once a teacher is set.
 */
using UnityEngine;

public class InputScript : MonoBehaviour 
{
    public UILabel titleLab;
    public UILabel masterNameLab;
    public UIInput inPutBtn;
    public GameObject defineBtn;
    public GameObject masterPanel;
    public GameObject grayBagd;
    private int teacherID;
    private int id;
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
            case Opcodes.SET_GET_TEACHER_NAME:
                ReturnName();
                break;
            case Opcodes.SET_TEACHER_CONFIRM:
                Init();
                break;
        }
    }
    void Start () 
    {
        UIEventListener.Get(defineBtn).onClick = GetDone;
        UIEventListener.Get(grayBagd).onClick = GetClose;
        Init();
    }

    void Init()
    {
        // A teacher ID of 0 means no teacher is set, so the field and button stay usable.
        teacherID = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_TEACH_USER_ID);

        if (teacherID == 0)
        {
            inPutBtn.value = string.Empty;
            masterNameLab.text = string.Empty;
            inPutBtn.collider.enabled = true;
            defineBtn.GetComponent<UIButton>().isEnabled = true;
        }
        else
        {
            inPutBtn.value = teacherID.ToString();
            masterNameLab.text = Singleton<UserDataManager>.Instance.mUserAttr.tTeachNickName;
            inPutBtn.collider.enabled = false;
            defineBtn.GetComponent<UIButton>().isEnabled = false;
        }
    }
    public void OnSubmit()
    {
        // Removes NGUI markup such as colour tags from the input before parsing.
        string getStr = NGUIText.StripSymbols(inPutBtn.value);

        // A failed TryParse leaves id at 0, so a later confirm click reports an empty ID.
        if (!int.TryParse(getStr, out id))
        {
            GlobalModule.Instance.ShowTextTips("输入ID格式错误");
            return;
        }
        Singleton<SendPacket>.Instance.SET_GET_TEACHER_NAME(id);
    }
    void GetDone(GameObject sender)
    {
        // id is set only by OnSubmit, so confirming before any successful parse stops here.
        if (id == 0)
        {
            GlobalModule.Instance.ShowTextTips("ID不能为空");
            return;
        }
        Singleton<SendPacket>.Instance.SET_TEACHER_CONFIRM(id);
        inPutBtn.value = string.Empty;
        masterNameLab.text = string.Empty;
        inPutBtn.isSelected = false;
    }
    void ReturnName()
    {
        masterNameLab.text = Singleton<UserDataManager>.Instance.mSetDataManager.mGetTeacherNameMsg.tNickName;
    }
    void GetClose(GameObject sender)
    {
        masterPanel.SetActive(false);
    }
}
