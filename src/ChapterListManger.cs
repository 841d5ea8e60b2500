/*
 * Fills a UIGrid with ChapterBtn items for either the normal chapter list (InitChapter) or the
 * elite chapter list (InitElite). Both passes reuse buttons from chapterLevelBtnList by position,
 * spawn new ones from the chapterBtn prefab only when the pool runs out, and hide pooled buttons
 * past the count used. Each pass also keeps the last four buttons it configured in tmpQueue, and
 * InitChapterBtn drains that queue, calling SetTex on each. popType records which list was built
 * last.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// 章节列表
/// </summary>
public class ChapterListManger : MonoBehaviour
{
    GateInManager.PopType popType;
    public GameObject chapterBtn;
    public UIGrid grid;
    private List<ChapterBtn> chapterLevelBtnList;
    private Queue<ChapterBtn> tmpQueue;
    private UIScrollView mScrollView;
    private void Start()
    {
        if (mScrollView == null)
        {
            mScrollView = this.GetComponentInChildren<UIScrollView>();
        }
    }
    /// <summary>
    /// Sorts by button name, which holds the chapter id as text, in descending string order; for
    /// ids 2 and 10 the compare is "10".CompareTo("2"), which is negative, so "2" is placed before
    /// "10".
    /// </summary>
    private int GridCunstomSort(Transform a, Transform b)
    {
        return b.name.CompareTo(a.name);
    }

    public void InitChapter()
    {
		popType = GateInManager.PopType.Gate;
        if (tmpQueue == null)
        {
            tmpQueue = new Queue<ChapterBtn>();
        }
        else
        {
            tmpQueue.Clear();
        }

        // Current progress: the furthest gate id and whether it was won (tIsWin 1); that gate's
        // config gives the current chapter.
        int gateId = Singleton<UserDataManager>.Instance.mGateDataManager.mGateData.tGateId;
        int tIsWin = Singleton<UserDataManager>.Instance.mGateDataManager.mGateData.tIsWin;
        GatePro gatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[gateId];
        Dictionary<int, GateChapterPro> gateChapterProList = Singleton<UserDataManager>.Instance.downLoadDataManager.gateChapterProList;
        grid.onCustomSort = GridCunstomSort;
        int count = 0;
        if (chapterLevelBtnList == null)
        {
            chapterLevelBtnList = new List<ChapterBtn>();
        }

        foreach (var item in gateChapterProList.Keys)
        {
            // Outside test mode the loop stops at the first chapter key greater than the current
            // chapter; in test mode every chapter gets a button.
            if (!GlobalModule.Instance.isTestLevel)
            {
                if (item > gatePro.tChapterId)
                {
                    break;
                }
            }
            ChapterBtn tmp = null;
            // Reuse the pooled button at this position, or create and pool a new one.
            if (count < chapterLevelBtnList.Count)
            {
                tmp = chapterLevelBtnList[count];
                tmp.gameObject.SetActive(true);
            }
            else
            {
                tmp = NGUITools.AddChild(grid.gameObject, chapterBtn).GetComponent<ChapterBtn>();
                chapterLevelBtnList.Add(tmp);
            }
            tmpQueue.Enqueue(tmp);
            // Keeps only the four most recently configured buttons; with six buttons configured,
            // the queue ends holding the third through sixth.
            if (tmpQueue.Count > 4)
            {
                tmpQueue.Dequeue();
            }

			bool isShowNew = false;
			// The current chapter shows the new mark while the chapter feature's tIsEnter flag is
			// still 0.
			if(item == gatePro.tChapterId)
			{
				tmp.name = gateChapterProList[item].tId.ToString();
				//查找章节开启查询
				if(Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumGateChapter].tIsEnter == 0)
				{
					isShowNew = true;
				}
				// When the last won gate is this chapter's max gate, the chapter shows as passed
				// and, if a next chapter exists, an extra button for it fills the next pool slot
				// as not passed and without the new mark; this inner count++ plus the one at the
				// loop end move past both slots.
				if(tIsWin == 1 && gateChapterProList[item].mMaxGatePro != null && gateId == gateChapterProList[item].mMaxGatePro.tId)
				{
					//创建一个补充用按钮
					tmp.InitChapter(gateChapterProList[item], true, isShowNew);
					if (gateChapterProList[item].mNextGateChapterPro != null)
					{
						count++;
						ChapterBtn tmp1 = null;
						if (count < chapterLevelBtnList.Count)
						{
							tmp1 = chapterLevelBtnList[count];
							tmp1.gameObject.SetActive(true);
						}
						else
						{
							tmp1 = NGUITools.AddChild(grid.gameObject, chapterBtn).GetComponent<ChapterBtn>();
							chapterLevelBtnList.Add(tmp1);
						}
						tmp1.InitChapter(gateChapterProList[item].mNextGateChapterPro, false, false);
						tmp1.name = gateChapterProList[item].mNextGateChapterPro.tId.ToString();
						tmpQueue.Enqueue(tmp1);
						if (tmpQueue.Count > 4)
						{
							tmpQueue.Dequeue();
						}
					}

				}
				else
				{
					tmp.InitChapter(gateChapterProList[item], false, isShowNew);
				}
				tmp.tag = "Chapter";
			}
			else
			{
				// Chapters other than the current one are shown as passed; in test mode this
				// includes chapters after the current one.
				tmp.InitChapter(gateChapterProList[item], true, isShowNew);
                tmp.name = gateChapterProList[item].tId.ToString();
			}
       
			count++;
        }

        // Hide pooled buttons left over from a longer earlier list.
        for (int i = count; i < chapterLevelBtnList.Count; i++)
        {
            chapterLevelBtnList[i].gameObject.SetActive(false);
        }

        InitChapterBtn();

        grid.repositionNow = true;
    }

    private void InitChapterBtn()
    {
        while (tmpQueue.Count > 0)
        {
            tmpQueue.Dequeue().SetTex();
        }
    }

    /// <summary>
    /// Lists the elite chapters that own at least one elite data entry, in mEliteChapterPro
    /// enumeration order.
    /// </summary>
    public void InitElite()
    {
        if (tmpQueue == null)
        {
            tmpQueue = new Queue<ChapterBtn>();
        }
        else
        {
            tmpQueue.Clear();
        }
		popType = GateInManager.PopType.Elite;
        Dictionary<int, EliteChapterPro> gateChapterProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mEliteChapterPro;

        Dictionary<int, EliteData> eliteData = Singleton<UserDataManager>.Instance.mEliteDataManager.mEliteDataList;

        List<int> tmpList = new List<int>();

        // Collect the distinct chapter ids of every elite entry the player has data for.
        foreach(var item in eliteData.Values)
        {
            int eliteProId = item.tEliteProId;
            ElitePro elitePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mEliteProList[eliteProId];
            if(!tmpList.Contains(elitePro.tChapterId))
            {
                tmpList.Add(elitePro.tChapterId);
            }
        }

        int count = 0;
        if (chapterLevelBtnList == null)
        {
            chapterLevelBtnList = new List<ChapterBtn>();
        }
        ChapterBtn openedBtn = null;
        foreach (var item in gateChapterProList)
        {
            if(tmpList.Contains(item.Value.tId))
            {
                ChapterBtn tmp = null;
                if (count < chapterLevelBtnList.Count)
                {
                    tmp = chapterLevelBtnList[count];
                    tmp.gameObject.SetActive(true);
                }
                else
                {
                    GameObject btn = NGUITools.AddChild(grid.gameObject, chapterBtn);
                    tmp = btn.GetComponent<ChapterBtn>();
                    chapterLevelBtnList.Add(tmp);
                }

                tmp.InitElite(item.Value);
                tmpQueue.Enqueue(tmp);
                if (tmpQueue.Count > 4)
                {
                    tmpQueue.Dequeue();
                }
                // After the loop this is the last chapter listed, the only one that can get the
                // new mark.
                openedBtn = tmp;
                count++;
            }          
        }

        //判断是否需要显示new标记
        if (openedBtn != null)
        {
            if(Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteChapter].tIsEnter == 0)
            {
                openedBtn.mIsNew = true;
                openedBtn.newSprite.gameObject.SetActive(true);
            }
        }


        for (int i = count; i < chapterLevelBtnList.Count; i++)
        {
            chapterLevelBtnList[i].gameObject.SetActive(false);
        }

        grid.repositionNow = true;

        InitChapterBtn();
    }
}
