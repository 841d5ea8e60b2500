/*
 * Shows the player's apprentice list in the invite panel. Init reads the apprentice dictionary
 * from UserDataManager. If it has entries, Init fills StudentScript cards, reusing earlier clones
 * by position and adding new ones to the grid; if it is empty, Init shows five HeroLockScript
 * placeholders. Surplus cards are hidden either way. Init then writes the reward amount and level
 * labels from the reward table and the apprentice count, and it runs on Start and again whenever a
 * student-delete packet arrives while the panel is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 邀请拜师管理类
/// </summary>
public class InviteManager : MonoBehaviour {
    /// <summary>
    /// 金钱和等级数组
    /// </summary>
    public UILabel[] money, Lv;
    /// <summary>
    /// 师父数量
    /// </summary>
    public UILabel heroNum;
    /// <summary>
    /// 拜师框实例预设
    /// </summary>
    public GameObject heroCase;
    /// <summary>
    /// 空徒弟预设实例
    /// </summary>
    public GameObject heroLock;
    /// <summary>
    /// 表格
    /// </summary>
    public UIGrid grid;
    /// <summary>
    /// 拜师框
    /// </summary>
    public GameObject masterPanel;
    /// <summary>
    /// 遮挡背景
    /// </summary>
    public GameObject grayBagd;
    /// <summary>
    /// 拜师按钮
    /// </summary>
    public GameObject coachBtn;
    /// <summary>
    /// 提示
    /// </summary>
    public GameObject tipsObj;
    /// <summary>
    /// 拜师信息脚本
    /// </summary>
    List<StudentScript> studentScriptList;
    /// <summary>
    /// 空徒弟实例
    /// </summary>
    List<GameObject> heroLockList = new List<GameObject>();
	void Start () 
    {
        UIEventListener.Get(grayBagd).onClick = GetClose;
        // The coach button only opens the teacher input panel; that panel handles its own
        // requests.
        UIEventListener.Get(coachBtn).onClick = GetCoachPanel;
        Init();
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
            case Opcodes.SET_STUDENT_DELETE:
                Init();
                break;
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        // The card list lives across Init calls, so cards are reused instead of instantiated again
        // on each refresh.
        if (studentScriptList == null)
        {
            studentScriptList = new List<StudentScript>();
        }

        Dictionary<int, StudentData> heroList = Singleton<UserDataManager>.Instance.mSetDataManager.mStudentDataList;
        int index = 0;
        // Placeholders are hidden whenever at least one apprentice exists.
        if (heroList.Count != 0)
        {
            foreach (GameObject lockObj in heroLockList)
            {
                lockObj.SetActive(false);
            }
            foreach (StudentData pro in heroList.Values)
            {
                // Cards match entries by position in dictionary order. For example, with 3
                // existing cards and 5 apprentices, cards 0 to 2 are re-initialised and two new
                // clones are made.
                if (index < studentScriptList.Count)
                {
                    studentScriptList[index].Init(pro, tipsObj);
                    studentScriptList[index].gameObject.SetActive(true);
                }
                else
                {
                    GameObject clone = GameObject.Instantiate(heroCase) as GameObject;
                    StudentScript script = clone.GetComponent<StudentScript>();
                    // After parenting, the local position is reset and the template's scale is
                    // copied, so the clone sits in the grid at the template's size.
                    clone.transform.parent = grid.transform;
                    clone.transform.localPosition = Vector3.zero;
                    script.Init(pro, tipsObj);
                    clone.transform.localScale = heroCase.transform.localScale;
                    studentScriptList.Add(script);
                }
                
                index++;
            }
        }
        else
        {
            // With no apprentices, exactly five placeholders are shown, reusing any made before
            // and instantiating only the missing ones.
            for (int i = 0; i < 5; i++)
            {
                if (i < heroLockList.Count)
                {
                    heroLockList[i].SetActive(true);
                    continue;
                }
                GameObject heroLockClone = GameObject.Instantiate(heroLock) as GameObject;
                heroLockClone.GetComponent<HeroLockScript>().Init(tipsObj);
                heroLockClone.transform.parent = grid.transform;
                heroLockClone.transform.localPosition = Vector3.zero;
                heroLockClone.transform.localScale = heroCase.transform.localScale;
                heroLockList.Add(heroLockClone);
            }
        }


        // Hides cards past the current count. For example, a delete that drops 4 apprentices to 3
        // hides card 3, and 0 apprentices hides every card.
        for (int i = heroList.Count; i < studentScriptList.Count; i++)
        {
            studentScriptList[i].gameObject.SetActive(false);
        }

        Dictionary<int, StudentRewardPro> rewardlist = Singleton<UserDataManager>.Instance.downLoadDataManager.mStudentRewardProList;
        int j = 0;
        foreach (StudentRewardPro item in rewardlist.Values)
        {
            // Rewards beyond the label count are logged and dropped. Lv shares index j with money,
            // so it needs at least as many labels.
            if (j >= money.Length)
            {
                Debuger.LogError("Init index out off randge, len = " + money.Length + " index = " + j );
                break;
            }
            money[j].text = item.mRewardGoodPro.mRewardNum.ToString();
            Lv[j].text = item.tLv.ToString() + "级";
            ++j;
        }
        heroNum.text = "徒弟：" + heroList.Count;
    }
    /// <summary>
    /// 师父面板
    /// </summary>
    /// <param name="sender"></param>
    void GetCoachPanel(GameObject sender)
    {
        masterPanel.SetActive(true);
    }

    void GetClose(GameObject sender) 
    {
       
        // Clicking the grey background closes the whole invite panel through PopViewManager.
        PopViewManager.ClosePopPanel(gameObject);
    }
   
}
