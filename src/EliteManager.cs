/*
 * Builds an elite chapter selector from a single SelectElite prefab. Awake lists every elite
 * chapter the player has elite data for in ChapterGrid, and SelectElite swaps to EliteGrid filled
 * with that chapter's gates that have data. SelectChapter swaps back. A countdown label is
 * refreshed once per second for the component's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EliteManager : MonoBehaviour
{

    public GameObject prefab;
    public GameObject EliteGrid;
    public GameObject ChapterGrid;
    public UILabel textLaber;

    public static EliteManager instance;

    public EliteChapterPro selectChapter;
    UIScrollView scrollView;

    void Awake()
    {
        // The daily refresh runs before Init reads the elite data.
        Singleton<UserDataManager>.Instance.mDailyRefreshManager.DaiyRefresh();

        // Only the first instance is registered; later ones leave the static field unchanged.
        if (instance == null)
        {
            instance = this;
        }
        Init();
        // Calls RefreshTime by name at once and then every second.
        InvokeRepeating("RefreshTime", 0, 1);
        scrollView = GetComponent<UIScrollView>();
    }

    private void RefreshTime()
    {
        textLaber.text = Singleton<UserDataManager>.Instance.mEliteDataManager.GetCountDownStr();
    }

    public void Init()
    {
        Dictionary<int, EliteChapterPro> gateChapterProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mEliteChapterPro;
        Dictionary<int, EliteData> eliteData = Singleton<UserDataManager>.Instance.mEliteDataManager.mEliteDataList;

        List<int> tmpList = new List<int>();

        // Collect the distinct chapter ids of every elite entry, then add a button for each
        // chapter in that set.
        foreach (var item in eliteData.Values)
        {
            int eliteProId = item.tEliteProId;
            ElitePro elitePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mEliteProList[eliteProId];

            if (!tmpList.Contains(elitePro.tChapterId))
            {
                tmpList.Add(elitePro.tChapterId);
            }
        }

        foreach (var item in gateChapterProList)
        {
            if (tmpList.Contains(item.Value.tId))
            {
                GameObject btn = NGUITools.AddChild(ChapterGrid, prefab);
                SelectElite eliteBtn = btn.GetComponent<SelectElite>();
                eliteBtn.Init(item.Value);
            }
        }
    }

    public void SelectChapter()
    {
        LobbyManager.Instance.selectLevelManager.ResetBtns();
        ChapterGrid.gameObject.SetActive(true);
        EliteGrid.gameObject.SetActive(false);
        scrollView.ResetPosition();
    }

    public void SelectElite(EliteChapterPro data)
    {
        LobbyManager.Instance.selectLevelManager.eliteBtnLabel.text = "返回";
        GlobalModule.Instance.currentChpater = data.tId;

        // Unity destroys these at the end of the frame, so they are still children when the new
        // buttons are added below.
        foreach (Transform item in EliteGrid.transform)
        {
            Destroy(item.gameObject);
        }
        ChapterGrid.gameObject.SetActive(false);
        EliteGrid.gameObject.SetActive(true);

        Dictionary<int, ElitePro> tmpList = data.mEliteProList;
        foreach (var item in tmpList)
        {
            // A gate appears only if the player has elite data keyed by its id.
            if (Singleton<UserDataManager>.Instance.mEliteDataManager.mEliteDataList.ContainsKey(item.Key))
            {
                GameObject btn = NGUITools.AddChild(EliteGrid, prefab);
                SelectElite eliteBtn = btn.GetComponent<SelectElite>();
                EliteData tmpData = Singleton<UserDataManager>.Instance.mEliteDataManager.mEliteDataList[item.Key];
                eliteBtn.Init(tmpData);
            }
        }

        EliteGrid.GetComponent<UIGrid>().repositionNow = true;
    }
}
