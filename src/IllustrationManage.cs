/*
 * Builds the hero illustration book. On Start it fills four country grids with one
 * IllustrationHero entry per illustration record, using the first HeroPro of each, and marks
 * unopened heroes with the wenhao sprite. Clicks on those entries come back through createPop. On
 * its first call, createPop hides this panel and creates a single heroInformation panel beside it;
 * later calls reuse that panel. The close button plays this panel's tween backward, ClosePanel
 * removes it through PopViewManager, and destroying this panel also destroys the info panel.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 图鉴系统管理类 关闭类
/// 初始化
/// 用来管理点击后得弹出框 如关闭
/// </summary>
public class IllustrationManage : MonoBehaviour 
{
    /// <summary>
    /// 英雄实例预设
    /// </summary>
    public GameObject prefab;
    /// <summary>
    /// 魏国
    /// </summary>
    public GameObject weiGrid;
    /// <summary>
    /// 蜀国
    /// </summary>
    public GameObject shuGrid;
    /// <summary>
    /// 吴国
    /// </summary>
    public GameObject wuGrid;
    /// <summary>
    /// 群雄
    /// </summary>
    public GameObject qunGrid;
    /// <summary>
    /// 英雄表格控件
    /// </summary>
    public UITable table;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public GameObject CloseBtn;
    /// <summary>
    /// 英雄信息
    /// </summary>
    private heroInformation heroInf;
    void Start()
    {
        UIEventListener.Get(CloseBtn).onClick = Close;
        Init();
        // Init has already added every child by now, and Fresh repositions the table one frame
        // later.
        StartCoroutine(Fresh());
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="go"></param>
    void Close(GameObject go)
    {
        // Restores the lobby menu scroll view with 0.3f, then plays this panel's UIPlayTween in
        // reverse rather than destroying the panel.
        LobbyManager.Instance.ShowMenuScrollView(0.3f);
        GetComponent<UIPlayTween>().Play(false);
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public void ClosePanel()
    {
        PopViewManager.ClosePopPanel(this.gameObject);
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        //魏国
        InitGrid(CountryTypeEnum. COUNTRY_TYPE_WEI, weiGrid);
        //蜀国
        InitGrid(CountryTypeEnum.COUNTRY_TYPE_SHU, shuGrid);
        //吴国
        InitGrid(CountryTypeEnum.COUNTRY_TYPE_WU, wuGrid);
        //群雄
        InitGrid(CountryTypeEnum.COUNTRY_TYPE_QUN, qunGrid);
    }
    /// <summary>
    /// 初始化网格数据
    /// </summary>
    /// <param name="en"></param>
    /// <param name="gird"></param>
    void InitGrid(CountryTypeEnum en, GameObject gird)
    {
        foreach (var item in Singleton<UserDataManager>.Instance.mIllustrationsDataManager.mIllustrationsDataByCountryDic[en].mIllustrationsDataDic)
        {
            // Index 0 is used as the record's representative hero, so records with no HeroPro
            // entries are skipped.
            if (item.Value.mHeroNamePro.mHeroProList.Count == 0) continue;
            HeroPro pro = item.Value.mHeroNamePro.mHeroProList[0];
            GameObject obj = NGUITools.AddChild(gird, prefab);
            IllustrationHero heroObj = obj.GetComponent<IllustrationHero>();
            heroObj.Init(pro);
            heroObj.manager = this;
            // The wenhao sprite is set after Init so it overrides the hero picture.
            // IllustrationHero.OnClick later compares against this sprite name to pass isOpen
            // false.
            if (item.Value.tIsOpen == 0)
            {
                heroObj.heroPic.spriteName = "wenhao";
            }

        }
    }
    /// <summary>
    /// 刷新界面
    /// </summary>
    /// <returns></returns>
    IEnumerator Fresh()
    {
        // Waits one frame so the children added in Init are in place before the table is told to
        // reposition.
        yield return null;
        table.repositionNow = true;
    }
    /// <summary>
    /// 创建弹出窗
    /// </summary>
    /// <param name="pro"></param>
    /// <param name="isOpen"></param>
    public void createPop(HeroPro pro, bool isOpen)
    {
        // The reuse path sets colour and isNotOpen both ways, because an earlier call may have
        // left them black and true.
        if (heroInf != null)
        {
            heroInf.Init(pro);
            heroInf.heroPic.color = isOpen ? Color.white : Color.black;
            heroInf.isNotOpen = !isOpen;
            heroInf.gameObject.SetActive(true);
        }
        else
        {
            // On first use this panel is hidden and the info panel is added as a sibling under the
            // same parent. heroInformation.Close reactivates this panel through its manager field.
            this.gameObject.SetActive(false);
            GameObject prefab = Resources.Load("PopView/Lobby/HeroInfromation", typeof(GameObject)) as GameObject;
            GameObject obj = NGUITools.AddChild (this.gameObject.transform.parent.gameObject, prefab);
            heroInf = obj.GetComponent<heroInformation>();
            heroInf.Init(pro);
            heroInf.manager = this;
            // Only the not-open case is set on a fresh panel; the prefab's own colour and
            // isNotOpen value are kept otherwise.
            if (!isOpen)
            {
                heroInf.heroPic.color = Color.black;
                heroInf.isNotOpen = true;
            }
        }


    }
    /// <summary>
    /// 删除
    /// </summary>
    void OnDestroy()
    {
      
        // The info panel is a sibling, not a child, so it is destroyed here explicitly along with
        // this panel.
        if (heroInf != null)
        {
            Destroy(heroInf.gameObject);
        }
    }
}
