/*
 * Shows one apprentice card. Init fills the head image, nickname, level and a progress bar scaled
 * to level 60, then RewardBox decides which reward box to show. Clicking a box sends a reward
 * request and hides every box, and the server reply arrives through OnReceive and reruns
 * RewardBox. The break button sends a delete request and hides the card, and clicking the card
 * shows the shared tips object.
 */
using UnityEngine;
/// <summary>
/// 邀请拜师属性脚本
/// </summary>
public class StudentScript : MonoBehaviour 
{
    /// <summary>
    /// 颜色框
    /// </summary>
    public UISprite heroCase;
    /// <summary>
    /// 英雄头像
    /// </summary>
    public UISprite heroImg;
    /// <summary>
    /// 英雄名字
    /// </summary>
    public UILabel heroName;
    /// <summary>
    /// 英雄等级
    /// </summary>
    public UILabel heroLv;
    /// <summary>
    /// 解除师徒按钮
    /// </summary>
    public GameObject breakBtn;
    /// <summary>
    /// 等级进度条
    /// </summary>
    public UIProgressBar proBar;
    /// <summary>
    /// 宝箱
    /// </summary>
    public GameObject[] box;
    /// <summary>
    /// 邀请拜师提示窗
    /// </summary>
    private GameObject tipsObj;
    /// <summary>
    /// 徒弟实例
    /// </summary>
    private StudentData mStudentData;
    /// <summary>
    /// 是否能够领取奖励
    /// </summary>
    private bool isCanGetReward;
    /// <summary>
    /// 领取奖励等级
    /// </summary>
    private int mGetRewardLv;
	void Start () 
    {
        // box needs at least four entries, because RewardBox indexes up to box[3].
        for (int i = 0; i < box.Length; i++)
		{
            UIEventListener.Get(box[i]).onClick = GetClickBox;
        }
        UIEventListener.Get(breakBtn).onClick = Rupture;
        UIEventListener.Get(gameObject).onClick = ShowTips;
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
            // Every enabled card subscribes, so any reward reply makes each card re-evaluate its
            // own boxes.
            case Opcodes.SET_GET_STUDENT_REWARD:
                RewardBox();
                break;
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="studentData"></param>
    /// <param name="tips"></param>
    public void Init(StudentData studentData, GameObject tips)
    {
        mStudentData = studentData;
        tipsObj = tips;
        heroImg.spriteName = mStudentData.GetHeadImg();
        heroName.text = mStudentData.tStudentNickName;
        heroLv.text = mStudentData.tStudentLv.ToString();
        // The float divisor avoids integer truncation; for example, level 30 gives 0.5 and level
        // 60 fills the bar.
        proBar.value = mStudentData.tStudentLv/60f;
        RewardBox();
    }
    /// <summary>
    /// 奖励
    /// </summary>
    void RewardBox()
    {
        // tGetRewardLv picks the box: 0 gives box 0, 15 box 1, 30 box 2 and 45 box 3. Each branch
        // hides all boxes first, so at most one is visible. With any other value, box visibility
        // is left as it was.
        mGetRewardLv = mStudentData.tGetRewardLv;
        isCanGetReward = mStudentData.IsCanGetReward();

        if (isCanGetReward)
        {
            if (mGetRewardLv == 0)
            {
                showBox();
                box[0].SetActive(true);
            }
            else if (mGetRewardLv == 15)
            {
                showBox();
                box[1].SetActive(true);
            }
            else if (mGetRewardLv == 30)
            {
                showBox();
                box[2].SetActive(true);
            }
            else if (mGetRewardLv == 45)
            {
                showBox();
                box[3].SetActive(true);
            }
        }
		else
		{
			showBox();
		}
    }

    void GetClickBox(GameObject sender)
    {
        Singleton<SendPacket>.Instance.SET_GET_STUDENT_REWARD(mStudentData.tStudentUserId);
        // Boxes hide at once, and the reply's RewardBox call shows the next box if one is still
        // claimable.
        showBox();
    }

    void showBox()
    {
        for (int i = 0; i < box.Length; i++)
        {
            box[i].SetActive(false);
        }
    }

    void Rupture(GameObject sender)
    {
        Singleton<SendPacket>.Instance.SET_STUDENT_DELETE(mStudentData.tStudentUserId);
        // The card hides immediately; InviteManager rebuilds the list when the delete reply
        // arrives.
        gameObject.SetActive(false);
    }

    void ShowTips(GameObject sneder) 
    {
        tipsObj.SetActive(true);
    }
}
