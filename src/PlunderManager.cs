/*
 * Shows the matched plunder enemy and lets the player refresh the match or attack it. Init fills
 * every label from the shared PlunderDataManager. It runs at Start and again whenever a
 * PLUNDER_ENTER or PLUNDER_REFRESH_ENEMY packet arrives. The buttons only send requests, and the
 * screen changes when the reply arrives. The attack reply switches the scene to Fighting.
 */
using UnityEngine;

/// <summary>
/// 掠夺界面（Lobby/PlunderPop）：匹配到的敌人，刷新敌人，攻击
/// </summary>
public class PlunderManager : MonoBehaviour
{
    public UILabel nameLabel;         //敌人名字
    public UILabel levelLabel;        //敌人等级
    public UILabel scoreLabel;        //敌人积分
    public UILabel banneretLabel;     //敌人爵位
    public UILabel robSliverLabel;    //可掠夺银两
    public UILabel rewardSliverLabel; //胜利奖励银两
    public UILabel robExploitLabel;   //可掠夺战功
    public UILabel rewardExploitLabel;//胜利奖励战功
    public GameObject refreshBtn;
    public GameObject attackBtn;
    public GameObject closeBtn;

    void Start()
    {
        UIEventListener.Get(refreshBtn).onClick = RefreshEnemy;
        UIEventListener.Get(attackBtn).onClick = Attack;
        UIEventListener.Get(closeBtn).onClick = Close;
        Init();
    }

    void Init()
    {
        PlunderDataManager data = Singleton<UserDataManager>.Instance.mPlunderDataManager;
        nameLabel.text = data.mEnemyNickName;
        levelLabel.text = data.mEnemyUserLv.ToString();
        scoreLabel.text = data.mEnemyScore.ToString();
        // A missing rank record shows as an empty label instead of causing a null dereference.
        banneretLabel.text = data.mBanneretPro != null ? data.mBanneretPro.tName.Trim() : string.Empty;
        robSliverLabel.text = data.mRobSliver.ToString();
        rewardSliverLabel.text = data.mRewardSliver.ToString();
        robExploitLabel.text = data.mRobExploit.ToString();
        rewardExploitLabel.text = data.mRewardExploit.ToString();
    }

    void RefreshEnemy(GameObject go)
    {
        // Starts true, and the send call may set it to false through ref to suppress the generic
        // error popup.
        bool isNeedShowErr = true;
        Errcode err = Singleton<SendPacket>.Instance.PLUNDER_REFRESH_ENEMY(ref isNeedShowErr);
        if (err != Errcode.ERR_SUCCEED)
        {
            if (isNeedShowErr)
            {
                PacketManager.Instance.ShowErrCode((int)err);
            }
        }
    }

    void Attack(GameObject go)
    {
        // The return value is not checked here, and the scene changes only when
        // PLUNDER_BATTLE_START comes back through OnReceive.
        Singleton<SendPacket>.Instance.PLUNDER_BATTLE_START();
    }

    void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(gameObject);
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
            case Opcodes.PLUNDER_ENTER:
            case Opcodes.PLUNDER_REFRESH_ENEMY:
                //界面先于匹配结果打开，匹配或刷新的敌人到了再显示
                Init();
                break;
            case Opcodes.PLUNDER_BATTLE_START:
                //敌人阵容已由服务器发来，进入战斗
                GlobalModule.Instance.playerFightingWith = FightingWith.Plunder;
                GlobalModule.Instance.LoadLevel("Fighting");
                break;
            default:
                break;
        }
    }
}
