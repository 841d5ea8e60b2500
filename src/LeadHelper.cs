/*
 * Drives in-battle dialogue and click tips. PlayDialogue and PlayEndDialogue collect the matching
 * FightDialoguePro rows, queue them, and PlayQueue shows one line per click on Mycollider, with
 * NotEnemy lines on the left and the rest on the right. When the queue empties, the panel is
 * hidden and FightCallBack runs. ShowClickTip places a hand over a target object, and TipClick
 * forwards the click to that target's HeroFighting and fires TipCallBack once. ShowLaber types out
 * guide text on a separate story panel and hides it after a delay. The static Instance is set on
 * Awake or OnEnable and cleared on OnDisable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#region    FightDialogueStruct
/// <summary>
/// Key for a dialogue batch: the dialogue ID plus the attack round and turn it belongs to;
/// FindDialogue unpacks it into the three-field search.
/// </summary>
public struct FightDialogueStruct
{

    public int FightDialogueID;

    public int AtkRound;
    public int AtkTurn;

    public FightDialogueStruct(int FightDialogueID, int AtkRound, int AtkTurn)
    {
        this.FightDialogueID = FightDialogueID;
        this.AtkRound = AtkRound;
        this.AtkTurn = AtkTurn;
    }
}
#endregion
public class LeadHelper : MonoBehaviour
{
    /// <summary>
    /// Lines still waiting to be shown. Each PlayDialogue or PlayEndDialogue replaces it, and
    /// PlayQueue consumes one line per click.
    /// </summary>
    private Queue<FightDialoguePro> queue = new Queue<FightDialoguePro>();
    /// <summary>
    /// Becomes null whenever any LeadHelper is disabled, and is only reclaimed by the next Awake or
    /// OnEnable.
    /// </summary>
    public static LeadHelper Instance;
    public List<FightDialoguePro> mFightDialogueProList;

    /// <summary>
    /// Runs when the queue runs out. It is not cleared after firing, so it stays until
    /// PlayEndDialogue or the four-argument PlayDialogue replaces it.
    /// </summary>
    public event Action FightCallBack;

    /// <summary>
    /// One-shot: TipClick calls it and then sets it to null.
    /// </summary>
    public event Action TipCallBack;

    public UITexture LeftHeroPic;

    public UITexture RightHeroPic;

    public UILabel LeftLaber;

    public UILabel RightLaber;

    public UILabel LeftName;

    public UILabel RightName;

    public Collider Mycollider;

    public UISprite back;

    Action<GameObject> CallBack;

    public GameObject TipBack;

    public GameObject Tiphand;

    /// <summary>
    /// Target of the current tip; TipClick forwards the click to its HeroFighting component.
    /// </summary>
    GameObject ClickGameObject;

    #region   Story
    public GameObject panel;
    /// <summary>
    /// 显示故事
    /// </summary>
    public UILabel story;
    #endregion

    /// <summary>
    /// True only for dialogue ID 400001. While it is set, clicking the tip backdrop cannot close
    /// the tip.
    /// </summary>
    private bool isMandatory;

    public GameObject LeftBar;

    public GameObject RightBar;

    /// <summary>
    /// While true, ShowClickTip ignores new tips until TipClick or a non-mandatory SkipTip clears
    /// it.
    /// </summary>
    private bool judgeClick;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        // The story panel starts hidden; ShowLaber opens it.
        panel.SetActive(false);
    }

    void Start()
    {
        // Holds the downloaded list itself; every FindDialogue filters it again.
        mFightDialogueProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mFightDialogueProList;
        UIEventListener.Get(Mycollider.gameObject).onClick = Click;
        UIEventListener.Get(Tiphand).onClick = TipClick;
        UIEventListener.Get(TipBack).onClick = SkipTip;
        // The click catcher and tip layer stay hidden until a dialogue or tip is shown.
        Mycollider.gameObject.SetActive(false);
        TipBack.SetActive(false);
    }

    /// <summary>
    /// A backdrop click closes the tip without forwarding the click or firing TipCallBack.
    /// </summary>
    void SkipTip(GameObject go)
    {
        if (!isMandatory)
        {
            TipBack.SetActive(false);
            judgeClick = false;
        }
    }

    public void TipClick(GameObject go)
    {
        if (ClickGameObject == null)
        {
            return;
        }
        // The click reaches the target only through HeroFighting.OnClick; a target without that
        // component just logs an error, and the tip still closes.
        HeroFighting Test = ClickGameObject.GetComponent<HeroFighting>();
        if (Test != null)
        {
            Test.OnClick();
        }
        else
        {
            Debuger.LogError("点击物体上没有检测");
        }
        judgeClick = false;

        TipBack.SetActive(false);
        if (TipCallBack != null)
        {
            // Cleared right after the call, so it runs at most once per tip.
            TipCallBack();
            TipCallBack = null;
        }
    }


    /// <summary>
    /// Each click on the dialogue collider advances to the next queued line.
    /// </summary>
    private void Click(GameObject go)
    {
        PlayQueue();
    }

    /// <summary>
    /// 查找战斗剧情
    /// </summary>
    /// <returns></returns>
    List<FightDialoguePro> FindDialogue(int FightDialogueID, int AtkRound, int AtkTurn)
    {
        // Matches all three keys. Sort uses FightDialoguePro's own ordering to decide the play
        // order.
        List<FightDialoguePro> newList = mFightDialogueProList.FindAll(a => { return a.FightDialogueID == FightDialogueID && a.AtkRound == AtkRound && a.AtkTurn == AtkTurn; });
        newList.Sort();
        return newList;
    }

    List<FightDialoguePro> FindDialogue(FightDialogueStruct key)
    {
        return FindDialogue(key.FightDialogueID, key.AtkRound, key.AtkTurn);
    }

    List<FightDialoguePro> FindDialogue(int FightingDialogueId)
    {
        // Matches the ID only and is not sorted, so ShowClickTip reads TipsId from whichever
        // matching row comes first in the downloaded list.
        return mFightDialogueProList.FindAll(a => { return a.FightDialogueID == FightingDialogueId; });
    }

    /// <summary>
    /// 播放战斗剧情
    /// </summary>
    /// <param name="FightDialogueID"></param>
    /// <param name="AtkRound"></param>
    /// <param name="AtkTurn"></param>
    /// <returns>找到返回true</returns>
    public bool PlayDialogue(int fightDialogueID, int atkRound, int atkTurn, Action fightingCallBack)
    {
        // The callback is stored before the lookup, so it is kept even when no lines are found and
        // false is returned.
        FightCallBack = fightingCallBack;
        return PlayDialogue(fightDialogueID, atkRound, atkTurn);
    }
    public bool PlayDialogue(int FightDialogueID, int AtkRound, int AtkTurn)
    {
        // ID 400001 is marked mandatory and also skips the gate check below.
        if (FightDialogueID == 400001)
        {
            isMandatory = true;
        }
        else
        {
            isMandatory = false;
        }
        if (FightDialogueID != 400001)
        {
            // Other IDs play only when they are not below the current tGateId and tAtkGateNum is
            // zero. For example, ID 100005 with tGateId 100007 returns false.
            if (FightDialogueID < Singleton<UserDataManager>.Instance.mGateDataManager.mGateData.tGateId || Singleton<UserDataManager>.Instance.mGateDataManager.mGateData.tAtkGateNum != 0)
            {
                return false;
            }
        }

        Debuger.Log("FightDialogueID" + FightDialogueID + "AtkRound" + AtkRound + "AtkTurn" + AtkTurn);
        List<FightDialoguePro> mList = FindDialogue(FightDialogueID, AtkRound, AtkTurn);
        if (mList.Count == 0)
        {
            return false;
        }
        back.gameObject.SetActive(true);
        // A fresh queue drops any lines left over from an earlier dialogue.
        queue = new Queue<FightDialoguePro>();
        foreach (var item in mList)
        {
            queue.Enqueue(item);
        }

        // The first line is shown at once; later lines wait for clicks.
        PlayQueue();
        return true;
    }

    public bool ShowClickTip(int fightDialogueId, GameObject go, Action callBack)
    {
        List<FightDialoguePro> mList = FindDialogue(fightDialogueId);
        if (mList.Count == 0)
        {
            return false;
        }
        // A TipsId of 0 on the first match means no tip, except for ID 400001, which shows one
        // anyway.
        if (mList[0].TipsId == 0 && fightDialogueId != 400001)
        {
            return false;
        }
        ShowClickTip(go, callBack);
        return true;
    }

    public void ShowClickTip(GameObject go, Action callBack)
    {
        if (judgeClick)
        {
            return;
        }
        judgeClick = true;
        TipCallBack = callBack;
        // The dialogue collider is hidden so the click goes to the tip layer.
        Mycollider.gameObject.SetActive(false);
        TipBack.SetActive(true);
        ClickGameObject = go;
        // Moves the hand to the target's world position.
        Tiphand.transform.position = ClickGameObject.transform.position;
    }

    /// <summary>
    /// 播放结束剧情
    /// </summary>
    /// <param name="FightDialogueID"></param>
    /// <returns></returns>
    public bool PlayEndDialogue(int FightDialogueID, Action callBack)
    {
        FightCallBack = callBack;
        // End-of-battle lines are the rows stored with round 0 and turn 0.
        List<FightDialoguePro> mList = FindDialogue(FightDialogueID, 0, 0);
        if (mList.Count == 0)
        {
            return false;
        }
        back.gameObject.SetActive(true);
        queue = new Queue<FightDialoguePro>();

        foreach (var item in mList)
        {
            queue.Enqueue(item);
        }
        PlayQueue();
        return true;
    }

    void PlayQueue()
    {
        // Any open tip is closed before the next line.
        TipBack.SetActive(false);
        if (queue.Count > 0)
        {
            FightDialoguePro pro = queue.Dequeue();
            Mycollider.gameObject.SetActive(true);
            // Each side's Init call also clears the opposite side, so only one speaker shows at a
            // time.
            if (pro.NotEnemy)
            {
                InitLeft(pro);
            }
            else
            {
                InitRight(pro);
            }
        }
        else
        {
            // Queue empty: clear both sides, hide the click catcher and backdrop, then notify the
            // caller.
            LeftHeroPic.mainTexture = null;
            LeftLaber.text = string.Empty;
            RightHeroPic.mainTexture = null;
            RightLaber.text = string.Empty;

            Mycollider.gameObject.SetActive(false);
            back.gameObject.SetActive(false);


            if (FightCallBack != null)
            {
                FightCallBack();
            }

        }
    }
    private void InitLeft(FightDialoguePro talk)
    {
        if (talk != null)
        {
            Texture tex;
            // A speaker ID of 10001 is shown as the first hero in heroDataList's values, using
            // that hero's portrait and name.
            if (talk.SpeakHero.GetId() == 10001)
            {
                List<HeroData> list = new List<HeroData>(Singleton<UserDataManager>.Instance.heroDataManager.heroDataList.Values);
                tex = Resources.Load("HeroTex/" + list[0].heroPro.tImgName.Trim()) as Texture;
                LeftName.text = list[0].heroPro.tName + ":";
            }
            else
            {
                tex = Resources.Load("HeroTex/" + talk.SpeakHero.tImgName.Trim()) as Texture;
                LeftName.text = talk.SpeakHero.tName + ":";
            }
            LeftHeroPic.mainTexture = tex;

            TweenPosition tp = LeftHeroPic.GetComponent<TweenPosition>();
            // The slide-in tween is rewound so it replays for every line.
            tp.ResetToBeginning();
            tp.PlayForward();

            TypewriterEffect oldLeftEffect = LeftLaber.GetComponent<TypewriterEffect>();
            // DestroyImmediate removes the old typewriter now. A plain Destroy would leave it
            // attached until the end of the frame, next to the new one added below at 40
            // characters per second.
            if (oldLeftEffect != null) DestroyImmediate(oldLeftEffect);
            LeftLaber.gameObject.SetActive(true);
            LeftLaber.text = talk.Conversation;
            LeftLaber.gameObject.AddComponent<TypewriterEffect>().charsPerSecond = 40;
            LeftBar.SetActive(true);
            // Clears the right side so only the left speaker shows.
            InitRight(null);
        }
        else
        {

            // Null talk: clears the left portrait, text, name and bar.
            LeftHeroPic.mainTexture = null;
            GameObject.Destroy(LeftLaber.GetComponent<TypewriterEffect>());
            LeftLaber.gameObject.SetActive(false);
            LeftName.text = string.Empty;
            LeftBar.SetActive(false);
        }
    }

    private void InitRight(FightDialoguePro talk)
    {
        if (talk != null)
        {
            Texture tex;
            if (talk.SpeakHero.GetId() == 10001)
            {
                List<HeroData> list = new List<HeroData>(Singleton<UserDataManager>.Instance.heroDataManager.heroDataList.Values);
                tex = Resources.Load("HeroTex/" + list[0].heroPro.tImgName.Trim()) as Texture;
                RightName.text = list[0].heroPro.tName + ":";
            }
            else
            {
                tex = Resources.Load("HeroTex/" + talk.SpeakHero.tImgName.Trim()) as Texture;
                RightName.text = talk.SpeakHero.tName + ":";
            }
            RightHeroPic.mainTexture = tex;

            TweenPosition tp = RightHeroPic.GetComponent<TweenPosition>();
            tp.ResetToBeginning();
            tp.PlayForward();

            TypewriterEffect oldRightEffect = RightLaber.GetComponent<TypewriterEffect>();
            if (oldRightEffect != null) DestroyImmediate(oldRightEffect);
            RightLaber.gameObject.SetActive(true);
            RightLaber.text = talk.Conversation;
            RightLaber.gameObject.AddComponent<TypewriterEffect>().charsPerSecond = 40;
            RightBar.SetActive(true);
            // Clears the left side so only the right speaker shows.
            InitLeft(null);
        }
        else
        {
            // Null talk: clears the right portrait, text, name and bar.
            RightHeroPic.mainTexture = null;
            Destroy(RightLaber.GetComponent<TypewriterEffect>());
            RightLaber.gameObject.SetActive(false);
            RightName.text = string.Empty;
            RightBar.SetActive(false);
        }
    }

    void OnEnable()
    {
        if (Instance == null)
        {
            // Reclaims the static handle after a disable cleared it.
            Instance = this;
        }
    }

    void OnDisable()
    {
        // Clears the handle without checking that this object is the one it points to.
        Instance = null;
    }

    #region    活动说明

    /// <summary>
    /// Shows guide text on the story panel. An id of 1 or 2 picks the first or second string of the
    /// first GuidePro, '|' becomes a line break, and the typing speed comes from mValue[0].
    /// </summary>
    public void ShowLaber(int id)
    {
        panel.SetActive(true);
        string mText = null;
        GuidePro pro = Singleton<UserDataManager>.Instance.downLoadDataManager.mGuideProList[0];
        switch (id)
        {
            case 1:
                mText = pro.mValueStr[0];
                break;
            case 2:
                mText = pro.mValueStr[1];
                break;
        }
        story.text = " " + mText.Replace("|", "\n");

        // A new typewriter is added on every call.
        TypewriterEffect tew = story.gameObject.AddComponent<TypewriterEffect>();
        tew.charsPerSecond = pro.mValue[0];

        // The untrimmed text and the speed are passed on so the coroutine can time the panel's
        // close.
        StartCoroutine(SetFalse(mText, id, tew.charsPerSecond));
    }

    /// <summary>
    /// Waits for typing time plus 5 seconds, using integer division: 130 characters at 40 per
    /// second gives 3 + 5 = 8 seconds. Id 2 then loads the lobby and reports the battle guide
    /// finished; the panel is hidden for either id.
    /// </summary>
    IEnumerator SetFalse(string str, int id, int speed)
    {
        GuidePro pro = Singleton<UserDataManager>.Instance.downLoadDataManager.mGuideProList[0];
        yield return new WaitForSeconds(str.Length / speed + 5);
        if (id == 2)
        {
            GlobalModule.Instance.LoadLevel("Lobby");
            Singleton<UserDataManager>.Instance.mGuideDataManager.GuideProFinish(GuideSendTypeEnum.GUIDE_SEND_TYPE_BATTLE);
        }
        panel.SetActive(false);
    }
    #endregion

}
