/*
 * Shows a paged hero picker for the chip star-up panel. Init builds one ordered list, with
 * troop-seated heroes first and the rest sorted by Compares, and InitGrid fills the grid with the
 * current page of at most 20 entries. Pages change through the Before/After buttons or through a
 * horizontal drag on the background (Drag) or on an entry (ChipheroPrefab). Each of these calls
 * SelectBefore or SelectAfter, which move thisPage and rebuild the grid. Entries for seated heroes
 * show their IsUsed marker.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChipSelectHero : MonoBehaviour {

    public UIGrid grid;
    public GameObject prefab;
    public GameObject back;
    
    public GameObject Before;
    public GameObject After;
    /// <summary>
    /// Page size; MaxPage and GetThisPageHeroList both split AllList by this count.
    /// </summary>
    private int OnePageHeroNum = 20;
    public UILabel Num;
    
    /// <summary>
    /// Drag state: the press point and a plane through it, used on release to measure the
    /// horizontal swipe.
    /// </summary>
    private Vector3 mLastPos;
    private Plane mPlane;
    private Transform mTrans;


    private int thisPage;
    private List<HeroData> AllList;
    //容上阵武将的队列
    private List<HeroData> heroList;
	// Use this for initialization
	void Start () {
        UIEventListener.Get(back).onPress = Drag;
        UIEventListener.Get(Before).onClick = SelectBefore;
        UIEventListener.Get(After).onClick = SelectAfter;
        Init();
	}

    /// <summary>
    /// On press, records the world touch point and a plane facing back along the transform's
    /// rotation through it. On release, projects the touch onto that plane and pages by the x
    /// offset. A move of more than 0.2 units left goes to the next page and more than 0.2 right to
    /// the previous one; smaller moves do nothing.
    /// </summary>
    private void Drag(GameObject go, bool pressed)
    {
        if (mTrans == null)
        {
            mTrans = transform;
        }
        if (pressed)
        {
            mLastPos = UICamera.lastWorldPosition;
            mPlane = new Plane(mTrans.rotation * Vector3.back, mLastPos);
        }
        else
        {
            Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
            float dist = 0f;
            if (mPlane.Raycast(ray, out dist))
            {
                Vector3 currentPos = ray.GetPoint(dist);
                Vector3 offset = currentPos - mLastPos;
                mLastPos = currentPos;
                if (offset.x < -0.2f)
                {
                    SelectAfter(null);
                }
                else if (offset.x > 0.2f)
                {
                    SelectBefore(null);
                }
            }
        }
    }

    /// <summary>
    /// Moves forward only while thisPage + 1 stays below MaxPage. With 45 heroes MaxPage is 3, so
    /// pages 0 to 2 are reachable; from page 2 the increment is undone and the grid is not rebuilt.
    /// </summary>
    public void SelectAfter(GameObject go)
    {
        if (thisPage >= MaxPage)
        {
            return;
        }

        thisPage++;
        if (thisPage >= MaxPage )
        {
            thisPage--;
            return;
        }
        InitGrid();
    }

    /// <summary>
    /// Stops at page 0 without rebuilding the grid.
    /// </summary>
    public void SelectBefore(GameObject go)
    {
        if (thisPage <= 0)
        {
            return;
        } 

        thisPage--;

        if (thisPage < 0)
        {
            thisPage = 0;
            return;
        }
        InitGrid();
    }

    public void Close(GameObject go)
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Rounds the page count up. For example, 45 heroes / 20 = 2.25, which gives 3; an empty list
    /// gives 0.
    /// </summary>
    private int MaxPage
    {
        get
        {
            return Mathf.CeilToInt((AllList.Count* 1.0f) / OnePageHeroNum);
        }
    }

    //得到这页需要显示的武将
    private List<HeroData> GetThisPageHeroList
    {
        get
        {
            // Start index is thisPage * 20, and the count is the number of heroes left from there,
            // capped at 20. For page 2 of 45 heroes this is GetRange(40, 5).
            return AllList.GetRange((thisPage >= MaxPage? MaxPage :thisPage) * OnePageHeroNum, (AllList.Count - (thisPage * OnePageHeroNum)) < OnePageHeroNum?(AllList.Count - (thisPage * OnePageHeroNum)) : OnePageHeroNum);
        }
    }

    //初始化武将，排列
    private void Init()
    {
        //排序
        Dictionary<int, HeroData> heroClone = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList;
        //武将上阵队列
        heroList = new List<HeroData>();
        //上阵武将
        foreach (var data in Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList)
        {
            if (data.Value.mHeroData == null)
                continue;
            heroList.Add(data.Value.mHeroData);
        }

        // Copies the dictionary values into a list so they can be sorted.
        List<HeroData> sortList = new List<HeroData>(heroClone.Values);

        sortList.Sort(new Compares());

        //非上阵武将
        AllList = new List<HeroData>();
        // Seated heroes come first, in troop-seat enumeration order.
        AllList.AddRange(heroList);
        for (int i = 0; i < sortList.Count; i++)
        {
            // Drops seated heroes so they are not listed twice; i-- re-checks the element that
            // shifted into the removed slot.
            if (heroList.Contains(sortList[i]))
            {
                sortList.Remove(sortList[i]);
                i--;
            }
        }
        AllList.AddRange(sortList);

        // Every rebuild of the list starts again at the first page.
        thisPage = 0;
        InitGrid();
    }

    private void InitGrid()
    {
        // Shows the page number 1-based, for example "1/3".
        Num.text = thisPage + 1 + "/" + MaxPage;
        // Clears the previous page's entries before the new ones are added.
        foreach (Transform t in grid.transform)
        {
            Destroy(t.gameObject);
        }
        foreach (var data in GetThisPageHeroList)
        {
            GameObject heroObj = NGUITools.AddChild(grid.gameObject, prefab);
            ChipheroPrefab hPre = heroObj.GetComponent<ChipheroPrefab>();
            hPre.Init(data);
            // Gives the entry a back reference so its click can close this picker and its drag can
            // change pages.
            hPre.manager = this;
            if (heroList.Contains(data))
            {
                hPre.IsUsed.SetActive(true);
            }
            else
            {
                hPre.IsUsed.SetActive(false);
            }
        }
        // Makes UIGrid lay out the new children again.
        grid.repositionNow = true;
    }
    
}



/// <summary>
/// Orders heroes by star tId descending, then level descending, then hero id ascending. For
/// example, a 3-star hero comes before a 2-star one; with equal stars, level 40 comes before level
/// 30. Returns 0 only when all three are equal.
/// </summary>
public class Compares : IComparer<HeroData>
{
    #region IComparer<HeroData> 成员

    public int Compare(HeroData x, HeroData y)
    {
        //星级排序
        if (x.MOfficerStarPro.tId.CompareTo(y.MOfficerStarPro.tId) != 0)
        {
            return -(x.MOfficerStarPro.tId.CompareTo(y.MOfficerStarPro.tId));
        }

        //等级排序
        if (x.tLv.CompareTo(y.tLv) != 0)
        {
            return -(x.tLv.CompareTo(y.tLv));
        }

        //武将id排序
        if(x.heroPro.GetId().CompareTo(y.heroPro.GetId()) != 0)
        {
            return x.heroPro.GetId().CompareTo(y.heroPro.GetId());
        }
        return 0;
    }

    #endregion
}
