/*
 * Shows the ranker's talent list as toggle buttons under a grid and offers a talent reset behind a
 * confirm box. Init pulls the current talent data and reuses the buttons it already made, creating
 * only the ones still missing. While the panel is enabled it listens for the train and reset
 * replies, and each one calls Init again to refresh the list. The reset button opens the confirm
 * box with the cost, and confirming sends the reset request.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillBarrack : MonoBehaviour {
    public UIGrid mUiGrid;
    public GameObject resetBtn;  //重置天赋按钮
    public GameObject skillBtn;  //天赋按钮
    public GameObject seeInfo; //天赋信息
    public GameObject tips;  //重置天赋时提示框
    public GameObject cancelBtn;
    public GameObject confirmBtn;
    public UILabel tipsLab;

    private GameObject obj;
    private RankeTelectShowData rankeTelect;

    private List<RankeTelectShowData> mRankerTelentShowData;  //天赋显示数据列表
    /// <summary>
    /// Buttons are kept across Init calls so a refresh reuses them instead of adding duplicates.
    /// </summary>
    private List<BarrackSkillBtn> BarrackSkillBtnList;//天赋列表

    void Start () {
        Init();
        UIEventListener.Get(resetBtn).onClick = ShowTips;
        UIEventListener.Get(cancelBtn).onClick = CloseTips;
        UIEventListener.Get(confirmBtn).onClick = GetReset;
	}

    //初始化
   public void Init()
   {
       //创建天赋图标列表
       if (BarrackSkillBtnList == null)
       {
           BarrackSkillBtnList = new List<BarrackSkillBtn>();
           
       }

       //天赋显示数据列表
       mRankerTelentShowData = Singleton<UserDataManager>.Instance.mRankerDataManager.GetRankeTelectShowDataList();

       int i = 0;
       foreach (RankeTelectShowData data in mRankerTelentShowData)
       {
           // For example, with 3 buttons and 5 data entries, the first 3 are reinitialised and 2
           // new ones are created.
           if (i < BarrackSkillBtnList.Count)//判断天赋图标列表数量是否小于天赋数据列表，若小于就直接初始化
           {
               BarrackSkillBtnList[i].Init(data, seeInfo.GetComponent<BarrackSkillTips>());
           }
           else//大于则创建后初始化，并加入天赋图标列表
           {
               obj = Object.Instantiate(skillBtn) as GameObject;

               BarrackSkillBtn btn = obj.GetComponent<BarrackSkillBtn>();
               btn.Init(data, seeInfo.GetComponent<BarrackSkillTips>());

               // Parents the new button under the grid and resets its scale to one.
               obj.transform.parent = mUiGrid.gameObject.transform;
               obj.transform.localScale = Vector3.one;

               BarrackSkillBtnList.Add(btn);

               // Only the very first build selects the first talent and fills the info panel,
               // because on later refreshes index 0 already has a button.
               if (i == 0)
               {
                   obj.GetComponent<UIToggle>().value = true;
                   seeInfo.GetComponent<BarrackSkillTips>().Init(data);
               }
           }
           i++;
       }  

   }



   void OnEnable()
   {
       // Subscribes to the static packet event only while enabled, and OnDisable removes the
       // handler again.
       PacketManager.OnReceiveEvent += OnReceive;
   }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    //网络协议监听
    void OnReceive(Opcodes opCode)
    {

        switch (opCode)
        {
            case Opcodes.RANKER_TRAIN:
            case Opcodes.RANKER_RESET_TELENT:
                Init();
                break;
            default:
                break;
        }
    }

    //重置天赋
    public void GetReset(GameObject sender)
    {

        //判断货币是否充足
        if (GlobalModule.Instance.IsGoldEnough(Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.RANKER_TELENT_RESET_COST)))
        {
            // The reset request is sent only after the gold check passes, but the confirm box
            // closes in both cases.
            Singleton<SendPacket>.Instance.RANKER_RESET_TELENT();
        }
        tips.SetActive(false);
    }
    //  显示确定操作的弹出框
    public void ShowTips(GameObject sneder)
    {
        tips.SetActive(true);
        // Shows the same configured cost that GetReset checks.
        tipsLab.text = "重置天赋需要消耗" + Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.RANKER_TELENT_RESET_COST) + "元宝，您确定重置天赋吗？";
    }

    // 关闭弹出窗口
    public void CloseTips(GameObject sender)
    {
        tips.SetActive(false);
    }
}
