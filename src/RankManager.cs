/*
 * Runs the ranking panel. On Start it requests ranking data from the server and shows a loading
 * indicator; when the SORT_INTO reply arrives it builds the battle-power list. The score and
 * stage-progress lists are built only when their toggle is clicked while their grid is still
 * empty. Each list is built in a coroutine that instantiates one row prefab per entry and yields a
 * frame between batches. Closing stops the builders, clears two of the shared lists and plays the
 * closing tween.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class RankManager : MonoBehaviour
{
    public GameObject GrayBagd, closeBtn;

    public GameObject sObj, jObj, zObj;

	public UIGrid sGrid,jGrid,zGrid;

    public GameObject toggle0, toggle1, toggle2;

    /// <summary>
    /// Taken from the score grid's parent and reset by all three toggles, so the three grids are
    /// expected to share one scroll view.
    /// </summary>
    private UIScrollView mScroollView;

    void Awake()
    {
        mScroollView = sGrid.transform.parent.GetComponent<UIScrollView>();
    }

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick = GetClose;
        UIEventListener.Get(toggle0).onClick = ClickToggle0;
        UIEventListener.Get(toggle1).onClick = ClickToggle1;
        UIEventListener.Get(toggle2).onClick = ClickToggle2;
        // The reply arrives through OnReceive, which hides the loading indicator and builds the
        // first list.
        Singleton<SendPacket>.Instance.SORT_INTO();
        GlobalModule.Instance.ShowLoading();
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
            case Opcodes.SORT_INTO:
                GlobalModule.Instance.CloseLoading();
                Init();
                break;
            default:
                break;
        }
    }

    void Init()
    {
        StartCoroutine(InitSortBattleEffectList());
    }


    IEnumerator InitRankOfScoreList()
    {
        List<SortScoreData> RankOfScoreList = UserDataManager.Instance.mSortDataManager.mSortScoreDataList;
        int count = 0;
        // Yields a frame after every fifth row: with 12 entries it pauses after rows 5 and 10, and
        // the final reposition places the remaining two.
        foreach (SortScoreData temp in RankOfScoreList)
        {
            GameObject scoreObj = Instantiate(sObj) as GameObject;
            scoreObj.GetComponent<SObjScript>().Init(temp);
            scoreObj.transform.parent = sGrid.transform;
            scoreObj.transform.localPosition = Vector3.zero;
			// Copies the grid's scale because reparenting with transform.parent keeps the row's
			// world scale.
			scoreObj.transform.localScale = sGrid.transform.localScale;
            count++;
            if (count % 5 == 0)
            {
                sGrid.repositionNow = true;
                yield return null;
            }
        }
        sGrid.repositionNow = true;
    }

    IEnumerator InitRankOfCourseList()
    {
        List<SortGateData> RankOfCourseList = UserDataManager.Instance.mSortDataManager.mSortGateData;
        int count = 0;
        foreach (SortGateData temp in RankOfCourseList)
        {
            GameObject scoreObj = Instantiate(jObj) as GameObject;
            scoreObj.GetComponent<JObjScript>().Init(temp);
            scoreObj.transform.parent = jGrid.transform;
            scoreObj.transform.localPosition = Vector3.zero;
			scoreObj.transform.localScale = jGrid.transform.localScale;
            count++;
            // Unlike the score list, also yields after each of the first four rows: with 12
            // entries it pauses after rows 1, 2, 3, 4, 5 and 10.
            if (count % 5 == 0 || count < 5)
            {
                jGrid.repositionNow = true;
                yield return null;
            }
        }
        jGrid.repositionNow = true;
    }
	
	IEnumerator InitSortBattleEffectList()
    {
        List<SortBattleEffect> SortBattleEffectList = UserDataManager.Instance.mSortDataManager.mSortBattleEffectList;
        int count = 0;
        foreach (SortBattleEffect temp in SortBattleEffectList)
        {
            GameObject zObj1 = Instantiate(zObj) as GameObject;
            zObj1.GetComponent<ZOBJScript>().Init(temp);
            zObj1.transform.parent = zGrid.transform;
            zObj1.transform.localPosition = Vector3.zero;
			zObj1.transform.localScale = zGrid.transform.localScale;
            count++;
            if (count % 5 == 0 || count < 5)
            {
                zGrid.repositionNow = true;
                yield return null;
            }
        }
        zGrid.repositionNow = true;
    }

    void ClickToggle0(GameObject sender)
    {
        // An empty grid means the list was never built, so a second click only resets the scroll
        // position.
        if (sGrid.transform.childCount == 0)
        {
            StartCoroutine(InitRankOfScoreList());
        }
        mScroollView.ResetPosition();
    }

    void ClickToggle1(GameObject sender)
    {
        if (jGrid.transform.childCount == 0)
        {
            StartCoroutine(InitRankOfCourseList());
        }
        mScroollView.ResetPosition();
    }

    void ClickToggle2(GameObject sender)
    {
        if (zGrid.transform.childCount == 0)
        {
            StartCoroutine(InitSortBattleEffectList());
        }
        mScroollView.ResetPosition();
    }
	
    void GetClose(GameObject sender)
    {
		// Stops any list still being built before its source data is cleared below.
		StopAllCoroutines();
        UserDataManager.Instance.mSortDataManager.mSortGateData.Clear();
        UserDataManager.Instance.mSortDataManager.mSortScoreDataList.Clear();
        LobbyManager.Instance.ShowMenuScrollView(0.3f);
        // Plays the panel's UIPlayTween in reverse as the closing animation.
        GetComponent<UIPlayTween>().Play(false);
    }

    public void ClosePanel()
    {
        PopViewManager.ClosePopPanel(gameObject);
    }
}
