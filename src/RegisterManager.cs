/*
 * Builds the daily sign-in panel. Init clones one RewardBtn per sign-in entry into the grid and
 * remembers the first entry that is current or not yet claimable. A coroutine then scrolls the
 * view to that entry one frame later. When the server confirms a claim, the button that sent it,
 * held in RewardBtnScript's static field, updates itself and shows its reward in the tips panel.
 * The streak label and the waiting-count badge then refresh. Closing plays the panel's tween
 * backwards, and ClosePanel removes the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Debug = Debuger;

public class RegisterManager : MonoBehaviour
{

    public UILabel monthLab;                                                 
    public UILabel continuousLab;
    public UIGrid grid;
    public GameObject RewardBtn;
    public GameObject tips;
    public GameObject grayBagd;
    public GameObject closeBtn;
    public UILabel SignNum;                                        
    public GameObject scrollview;    
    private GameObject firstObj = null;

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick = GetClose;
        Init();
        Refresh();
        // Tips start hidden; ShowTips makes them visible again after each claim.
        tips.SetActive(false);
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
        switch (opCode)
        { 
             case Opcodes.SIGN_IN_GET_REWARD:
                 // Uses the static rewardBtnScript, which the clicked button set when it sent the
                 // request.
                 RewardBtnScript.rewardBtnScript.Change();
                 ShowTips();
                 ChangeData();
                 Refresh();
                 AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonSuccessAudio);
                 break;
             default:
                 break;
        }
    }
    void Init()
    {
        List<SignInShowData> dataList = Singleton<UserDataManager>.Instance.mSignInDataManager.GetSignInShowDataList();
        foreach (SignInShowData d in dataList)
        {
            GameObject obj = Instantiate(RewardBtn) as GameObject;
            obj.GetComponent<RewardBtnScript>().Init(d,tips);
            obj.transform.parent = grid.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = RewardBtn.transform.localScale;
            // firstObj keeps the earliest entry in list order that is current or not yet
            // claimable; already claimed entries are skipped.
            if (d.GetSignInStatusEnum() == SignInStatusEnum.SIGN_IN_STATUS_NOW || d.GetSignInStatusEnum() == SignInStatusEnum.SIGN_IN_STATUS_CAN_NOT_GET)
            {
                if (firstObj == null)
                    firstObj = obj;
            }
        }
        ChangeData();
        StartCoroutine(Move());
    }

    IEnumerator Move()
    {
        // Waits one frame before reading the child's position, giving the grid time to arrange its
        // children.
        yield return null;
        if (firstObj != null)
        {
            // Shifts the scroll view by the target's local y, with spring strength 7. For example,
            // an entry at y -300 moves the view from y 0 to y 300.
            SpringPanel.Begin(scrollview, new Vector3(scrollview.transform.localPosition.x, scrollview.transform.localPosition.y - firstObj.transform.localPosition.y, 0f), 7f);
        }
        else
        {
            Debug.Log("obj is null");
        }
    }

    void ChangeData()
    {
        continuousLab.text = "已连续签到" + Singleton<UserDataManager>.Instance.mSignInDataManager.GetHasGetRewardNum() + "天";
        monthLab.text = "签到奖励";
    }
    void ShowTips()
    {
        tips.SetActive(true);
        RewardBtnScript.rewardBtnScript.ShowTips();
    }

    void GetClose(GameObject sender)
    {
        LobbyManager.Instance.ShowMenuScrollView(0.3f);
        // Plays the attached tween in reverse to animate the panel out; this handler does not
        // close the popup itself.
        GetComponent<UIPlayTween>().Play(false);
    }
    public void ClosePanel()
    {
        PopViewManager.ClosePopPanel(gameObject);
    }
    public void Refresh()
    {
        // The badge shows the waiting count only when it is above zero.
        if (Singleton<UserDataManager>.Instance.mSignInDataManager.GetWaitOpenNum() > 0)
        {
            SignNum.transform.parent.gameObject.SetActive(true);
            SignNum.text = Singleton<UserDataManager>.Instance.mSignInDataManager.GetWaitOpenNum().ToString();
        }
        else
            SignNum.transform.parent.gameObject.SetActive(false);
    }              
}
