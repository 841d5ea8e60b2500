/*
 * Runs a step-by-step tutorial overlay. Create picks the guide group and queues its sorted
 * GuidePro steps. PlayQueue takes the next step and starts a retrying tag search. ShowLead then
 * parents this overlay to the found object, strips its drag components and shows a speech bubble.
 * A click on the target runs Click, which moves the overlay back under "PopViewParent" and
 * advances. When the queue empties, the lobby guide is reported finished, and the overlay either
 * hides or goes on to the next group's steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NoviceLead : MonoBehaviour
{
    

    public GameObject hand;

    public static NoviceLead instance;

    public GameObject Left;

    public GameObject Right;

    public UILabel laber1;

    public UILabel laber2;

    public TweenPosition handMove;

    public GameObject cd;

    public GameObject cd2;


    public UIPlayTween tween;

    public GameObject colider;

    public GameObject HandGb;

    public GameObject overBtn;

    public TweenAlpha tweenAlpha;

    /// <summary>
    /// Set by Create so only the first step of a run closes all popups.
    /// </summary>
    private bool isFirst = false;

    void Awake()
    {
        hand.SetActive(false);
        if (instance == null)
        {
            instance = this;
        }
        Left.SetActive(false);
        Right.SetActive(false);
    }

    /// <summary>
    /// Send type of the last step shown; it decides whether the next group continues on its own.
    /// </summary>
    GuideSendTypeEnum guideType;


    Queue<GuidePro> leadQueue = new Queue<GuidePro>();

    private GuidePro guidePro;

    /// <summary>
    /// Tag-search attempts for the current step. It is reset per step, and the search gives up
    /// after 11 failed lookups.
    /// </summary>
    private int ErrorCount=0;

    void Start()
    {
        // The cd catcher lets a step be skipped forward without clicking the target.
        UIEventListener.Get(cd).onClick = ColiderClick;

        UIEventListener.Get(overBtn).onClick = GetOver;
        Create();
    }

    void GetOver(GameObject go)
    {
        // The skip button clears the whole guide and removes the overlay.
        Singleton<UserDataManager>.Instance.mGuideDataManager.GuideClear();
        instance = null;
        Destroy(gameObject);
    }

    public void Create()
    {
        // A pending guide ID takes priority; otherwise the trigger guide's steps are used.
        if (Singleton<UserDataManager>.Instance.mGuideDataManager.mGuideData.mGuildeProIdEnum != GuildeProIdEnum.NULL)
        {
            leadQueue = FindList(Singleton<UserDataManager>.Instance.mGuideDataManager.mGuideData.mGuildeProIdEnum);
        }
        else
        {
            leadQueue = FindList(Singleton<UserDataManager>.Instance.mGuideDataManager.mTriggerGuideEnum);
        }
        isFirst = true;
        PlayQueue();
    }

    void ColiderClick(GameObject go)
    {
        cd.gameObject.SetActive(false);
        PlayQueue();
    }


    public void PlayQueue()
    {
        GuidePro pro = null;
        if (leadQueue.Count != 0)
        {
            pro = leadQueue.Dequeue();
            guidePro = pro;
        }

        if (pro != null && isFirst)
        {
            // The first step keeps popups open only when its target tag is "Gate".
            if (pro.tGameObject != "Gate")
            {
                PopViewManager.Instance.CloseAllPop();
            }
            isFirst = false;
        } 
        if (pro != null)
        {
            ErrorCount = 0;
            StartCoroutine(FindGameObject(pro.tGameObject));
            guideType = pro.mGuideSendTypeEnum;
            // mValue[0] == 1 shows the cd catcher for this step, and mValue[2] == 1 hides the
            // collider and hand object; ShowLead reads mValue[1] for the bubble.
            if (pro.mValue[0] == 1)
            {
                cd.gameObject.SetActive(true);
            }
            if (pro.mValue[2] == 1)
            {
                colider.SetActive(false);
                HandGb.SetActive(false);
            }
            else
            {
                colider.SetActive(true);
                HandGb.SetActive(true);
            }
        }
        else
        {
            Debuger.Log("finish");

            // Queue empty: the lobby guide step is reported finished before the next guide ID is
            // checked.
            Singleton<UserDataManager>.Instance.mGuideDataManager.GuideProFinish(GuideSendTypeEnum.GUIDE_SEND_TYPE_LOBBY);
            if (Singleton<UserDataManager>.Instance.mGuideDataManager.mGuideData.mGuildeProIdEnum == GuildeProIdEnum.NULL)
            {
                gameObject.SetActive(false);
            }
            else
            {
                leadQueue = FindList(Singleton<UserDataManager>.Instance.mGuideDataManager.mGuideData.mGuildeProIdEnum);
                // The next group starts at once only if the step just finished was a lobby step;
                // otherwise the refilled queue waits for a later PlayQueue call.
                if (guideType == GuideSendTypeEnum.GUIDE_SEND_TYPE_LOBBY)
                {
                    Debuger.Log("over");
                    PlayQueue();
                }
            }
        }
    }

    private IEnumerator FindGameObject(string tag)
    {
        Debuger.Log("tag= " + tag);
        // Counts before comparing, so lookups run with counts 0 through 10 and the twelfth call
        // gives up.
        if (ErrorCount++ > 10)
        {
            Debuger.LogError("没有找到指定物体" + tag);
            instance = null;
            Destroy(gameObject);
            Singleton<UserDataManager>.Instance.mGuideDataManager.GuideClear();
            yield break;
        }
        GameObject gb = GameObject.FindGameObjectWithTag(tag);

        if (gb == null)
        {
            // Not found: wait four frames, then retry in a new coroutine.
            yield return null;
            yield return null;
            yield return null;
            yield return null;

            StartCoroutine(FindGameObject(tag));
        }
        else
        {
            // Waits one frame and checks again; Unity's null check is also true if the object was
            // destroyed during the wait.
            yield return null;


            if (gb == null)
            {
                yield return null;
                StartCoroutine(FindGameObject(tag));
            }
            else
            {
                ShowLead(gb);
            }
        }
    }

    Queue<GuidePro> FindList(GuildeProIdEnum id)
    {
        List<GuidePro> list = Singleton<UserDataManager>.Instance.downLoadDataManager.mGuideProList.FindAll(a=>{return a.tId == id;});
        if(list==null)
        {
            return new Queue<GuidePro>();
        }
        // Sort uses GuidePro's own ordering to decide the step order.
        list.Sort();
        Queue<GuidePro> Queue1 = new Queue<GuidePro>();
        foreach(var item in list)
        {
            Queue1.Enqueue(item);
        }
        return Queue1;
    }

    void ShowLead(GameObject go)
    {
        // Added with +=, so the target's own click handler still runs; Click removes it again.
        UIEventListener.Get(go).onClick += Click;
        if (go.tag == "Fight" || go.tag == "WareHouse" || go.tag == "Troop" || go.tag == "Wine" || go.tag == "Task" || go.tag == "Barn")
        {
            // These lobby tags first scroll the lobby to the target.
            LobbyManager.Instance.JumpToTarget(go, null);
        }
        // The drag and drop components are destroyed, not disabled, so they stay gone on that
        // object after the guide.
        Destroy(go.GetComponent<UIDragScrollView>());
        Destroy(go.GetComponent<EquipDropItem>());
        Destroy(go.GetComponent<DragLayer>());
        Destroy(go.GetComponent<TroopDropItem>());
        // Parenting to the target with a zero local transform puts the hand on top of it.
        transform.parent = go.transform;
        transform.localPosition = Vector3.zero;
        transform.localScale = new Vector3(1, 1, 1);
        transform.localRotation = Quaternion.identity;
        hand.SetActive(true);
        cd2.SetActive(false);

        //设置气泡
        if (guidePro.mValue[1] == 0)
        {
            // mValue[1] == 0 shows a bubble. These tags always use the right bubble; other targets
            // use the left bubble when their world x is above 0, and the right one otherwise.
            if (go.tag == "Fight" || go.tag == "Troop" || go.tag == "GoldMine" || go.tag == "Barn")
            {
                Left.SetActive(false);
                laber2.text = guidePro.mValueStr[0];
                Right.SetActive(true);
            }
            else if (go.transform.position.x > 0)
            {
                Right.SetActive(false);
                laber1.text = guidePro.mValueStr[0];
                Left.SetActive(true);
            }
            else
            {
                Left.SetActive(false);
                laber2.text = guidePro.mValueStr[0];
                Right.SetActive(true);
            }
        }
        else
        { //隐藏
            Left.SetActive(false);
            Right.SetActive(false);
        }
        // Targets in the upper half of the screen get bubbles at local y -54, and lower targets at
        // 54. The tweens' from and to points are moved as well, so the animation keeps that
        // height.
        float pos = Camera.main.WorldToScreenPoint(go.transform.position).y;
        if (pos > Screen.height / 2)
        {
            Left.transform.localPosition = new Vector3(Left.transform.localPosition.x, -54, Left.transform.localPosition.z);
            Left.GetComponent<TweenPosition>().from = new Vector3(Left.GetComponent<TweenPosition>().from.x, -54, Left.GetComponent<TweenPosition>().from.z);
            Left.GetComponent<TweenPosition>().to = new Vector3(Left.GetComponent<TweenPosition>().to.x, -54, Left.GetComponent<TweenPosition>().to.z);
            Right.transform.localPosition = new Vector3(Right.transform.localPosition.x, -54, Right.transform.localPosition.z);
            Right.GetComponent<TweenPosition>().from = new Vector3(Right.GetComponent<TweenPosition>().from.x, -54, Right.GetComponent<TweenPosition>().from.z);
            Right.GetComponent<TweenPosition>().to = new Vector3(Right.GetComponent<TweenPosition>().to.x, -54, Right.GetComponent<TweenPosition>().to.z);
        }
        else
        {
            Left.transform.localPosition = new Vector3(Left.transform.localPosition.x, 54, Left.transform.localPosition.z);
            Left.GetComponent<TweenPosition>().from = new Vector3(Left.GetComponent<TweenPosition>().from.x, 54, Left.GetComponent<TweenPosition>().from.z);
            Left.GetComponent<TweenPosition>().to = new Vector3(Left.GetComponent<TweenPosition>().to.x, 54, Left.GetComponent<TweenPosition>().to.z);
            Right.transform.localPosition = new Vector3(Right.transform.localPosition.x, 54, Right.transform.localPosition.z);
            Right.GetComponent<TweenPosition>().from = new Vector3(Right.GetComponent<TweenPosition>().from.x, 54, Right.GetComponent<TweenPosition>().from.z);
            Right.GetComponent<TweenPosition>().to = new Vector3(Right.GetComponent<TweenPosition>().to.x, 54, Right.GetComponent<TweenPosition>().to.z);
        }

        tween.Play(true);
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
    }

    void Click(GameObject go)
    {
        // Shows cd2 and hides the hand until the next target is found.
        cd2.gameObject.SetActive(true);
        hand.SetActive(false);
        // Moves the overlay back under the popup parent so it stops following the clicked target.
        transform.parent = GameObject.FindGameObjectWithTag("PopViewParent").transform;
        PlayQueue();
        // Removed from this target only; the next target gets its own handler from ShowLead at
        // least one frame later.
        UIEventListener.Get(go).onClick -= Click;

        Left.SetActive(false);
        Right.SetActive(false);
    }

    /// <summary>
    /// 置手势
    /// </summary>
    public void ResetHand()
    {
        // Hand bobs ping-pong between (0, 0, 0) and (21, -10, 0), 0.5 seconds each way.
        handMove.from = new Vector3(0, 0f, 0);
        handMove.to = new Vector3(21, -10, 0f);
        handMove.style = UITweener.Style.PingPong;
        handMove.duration = 0.5f;
    }
}
