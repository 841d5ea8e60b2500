/*
 * Sweep dialog for one gate. Init shows the chapter and gate names and the stamina cost for 1 and
 * 10 sweeps, then plays the scale tween forward. Each sweep button checks stamina, sends the sweep
 * request with its count and plays the tween back. The backdrop only plays the tween back. Awake
 * caches the tween, so Init can run before Start.
 */
using UnityEngine;

/// <summary>
/// 扫荡界面
/// </summary>
public class SweepPop : MonoBehaviour
{
    public UILabel chapterLabel;
    public UILabel gateLabel;
    public GameObject sweep1Btn;
    public GameObject sweep10Btn;
    public GameObject background;
    public UILabel sweep1CostLabel;
    public UILabel sweep10CostLabel;
    private TweenScale tween;
    private GatePro mGetePro;
    void Awake()
    {
        tween = gameObject.GetComponent<TweenScale>();
    }
    void Start()
    {
        UIEventListener.Get(sweep1Btn).onClick += SweepOne;
        UIEventListener.Get(sweep10Btn).onClick += SweepTen;
        UIEventListener.Get(background).onClick += Close;
    }

    public void Init(GatePro gatePro)
    {
        mGetePro = gatePro;
        // The chapter is looked up with the gate's tChapterId.
        GateChapterPro gateChapterPro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateChapterProList[gatePro.tChapterId];
        chapterLabel.text = gateChapterPro.tName;
        gateLabel.text = gatePro.tName;
        sweep1CostLabel.text = gatePro.tCostMuscle.ToString();
        // A gate cost of 6 shows 6 for one sweep and 60 for ten.
        sweep10CostLabel.text = (gatePro.tCostMuscle * 10).ToString();
        tween.PlayForward();
    }

    //发送扫荡
    void SweepTen(GameObject sender)
    {
        if (Singleton<UserDataManager>.Instance.troopDataManager.IsUserCanFighting(mGetePro.tCostMuscle * 10))
        {
            Singleton<SendPacket>.Instance.GATE_SWEEP(mGetePro.tId, 10);
            // The dialog closes only when the stamina check passes. Otherwise it stays open.
            Close(gameObject);
        }
    }

    void SweepOne(GameObject sender)
    {
        //单场扫荡
        GatePro gatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[mGetePro.tId];
        if (Singleton<UserDataManager>.Instance.troopDataManager.IsUserCanFighting(gatePro.tCostMuscle * 1))
        {
            Singleton<SendPacket>.Instance.GATE_SWEEP(mGetePro.tId, 1);
            Close(gameObject);
        } 

    }

    void Close(GameObject sender)
    {
        // This only reverses the scale tween, and the object stays active.
        tween.PlayReverse();
    }

    void Update()
    {

    }


}
