/*
 * Drives the elite-stage screen. It switches between a chapter list and an elite level list, shows
 * the back button only while levels are displayed, and keeps a countdown label ticking once per
 * second. It also offers a gold purchase that refills attack attempts. Instance and the packet
 * subscription exist only while the component is enabled. When the server answers an
 * attack-cooldown request or an attempt purchase, the countdown is restarted from the updated
 * data.
 */
using UnityEngine;
using System.Collections;

public class NewEliteManager : MonoBehaviour
{
    public ChapterListManger chapterListManger;
    public EliteListManager eliteListManager;
    public TweenPosition downTween;
    public UIWidget backBtn;
    public UILabel countLabel;
    public GameObject addBtn;
    public static NewEliteManager Instance;

    void Start()
    {
        UIEventListener.Get(backBtn.gameObject).onClick += GoBackChapter;
        UIEventListener.Get(addBtn).onClick += AddTime;
        // Start launches the countdown. Each tick starts the next tick itself, so at most one
        // chain should be running at a time.
        StartCoroutine(CountDown());
    }
    void OnEnable()
    {
        Instance = this;
        PacketManager.OnReceiveEvent += OnReceive;
    }
    void OnDisable()
    {
        Instance = null;
        PacketManager.OnReceiveEvent -= OnReceive;
    }
    void OnReceive(Opcodes opCodes)
    {
        switch (opCodes)
        {
            case Opcodes.ELITE_ATK_CD:
            case Opcodes.ELITE_BUY_ATK_NUM:
                // StopAllCoroutines ends every pending tick before a new chain starts, so two
                // chains never update the label at the same time.
                StopAllCoroutines();
                StartCoroutine(CountDown());
                break;
            default:
                break;
        }
    }
    IEnumerator CountDown()
    {
        countLabel.text = UserDataManager.Instance.mEliteDataManager.GetCountDownStr();
        yield return new WaitForSeconds(1);
        // Each tick starts a new coroutine instead of looping. When no time remains, the cooldown
        // state is requested from the server instead, and OnReceive restarts the chain when that
        // reply arrives.
        if (UserDataManager.Instance.mEliteDataManager.GetRemainTime() > 0)
        {
            StartCoroutine(CountDown());
        }
        else
        {
            SendPacket.Instance.ELITE_ATK_CD();
        }
    }
    public void InitElite()
    {
        chapterListManger.InitElite();
        backBtn.alpha = 0.0f;
    }
    public void FightingBack()
    {
        // The chapter is looked up by GlobalModule's current chapter id, so that id must already
        // be set when this runs.
        EliteChapterPro elitePro = UserDataManager.Instance.downLoadDataManager.mEliteChapterPro[GlobalModule.Instance.currentChpater];
        GoLevel(elitePro);
    }
    public void GoBackChapter(GameObject sender)
    {
        backBtn.alpha = 0.0f;
        PopViewAnimManager.PlayIn(chapterListManger.gameObject, PopViewInOutAnim.LeftToRight, 0.5f);
        eliteListManager.Hide();
    }

    void AddTime(GameObject go)
    {
        string str = "您确定要消{0:D}元宝补充满挑战次数吗？";
        int gold = UserDataManager.Instance.downLoadDataManager.GetIntProValue(
            IntProEnum.ELITE_ATK_RECOVER_FULL_COST_GOLD);
        // Fills the {0:D} placeholder with the configured cost of a full refill. BuyAtkNum is
        // handed to ShowTips as the confirm callback.
        str = string.Format(str, gold);
        GlobalModule.Instance.ShowTips(str, BuyAtkNum);
    }
    void BuyAtkNum()
    {
        SendPacket.Instance.ELITE_BUY_ATK_NUM();
    }

    public void GoLevel(EliteChapterPro eliteChapterPro)
    {
        PopViewAnimManager.PlayOut(chapterListManger.gameObject, PopViewInOutAnim.RightToLeft, 0.5f);
        eliteListManager.InitElite(eliteChapterPro);
        eliteListManager.Show();
        // The back button is visible only while the level list is shown. InitElite and
        // GoBackChapter set its alpha back to zero.
        backBtn.alpha = 1.0f;
    }
    public void PlayIn()
    {
        eliteListManager.downObj.PlayForward();
    }
    public void PlayOut()
    {
        eliteListManager.downObj.PlayReverse();
    }
}
