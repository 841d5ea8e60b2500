/*
 * Sweep result popup that reveals the results one at a time. Start runs a coroutine and puts this
 * panel and its scroll panel at fresh depths. The coroutine hides the close button and waits half
 * a second. For each entry but the last, it adds a result item below the previous one, scrolls to
 * it, waits a second and steps down by the item's measured height. The last entry becomes a
 * summary item with the drop list, and only then can the close button or the backdrop close the
 * popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 扫荡管理器
/// </summary>
public class SweepManager : MonoBehaviour
{
    public GameObject sweepPrefab;
    public UIScrollView parent;
    public GameObject closeBtn;
    public GameObject backgroundBtn;
    public GameObject sweepOverPrefab;

    void Start()
    {
        StartCoroutine(Init());

        gameObject.GetComponent<UIPanel>().depth = UIPanel.nextUnusedDepth;
        // The scroll panel gets a depth above this panel's, so its content draws on top.
        parent.panel.depth = UIPanel.nextUnusedDepth + 1;
    }

    IEnumerator Init()
    {
        // This is the starting y. Each item lowers it by its height plus a 10-unit gap, so a
        // 200-high first item moves the next one to -15.5.
        float yPos = 194.5f;
        List<SweepRewardData> mSweepRewardDataList = Singleton<UserDataManager>.Instance.mRewardDataManager.mSweepRewardDataList;

        // The close button is hidden while the coroutine runs and is shown again only after the
        // summary is added.
        closeBtn.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);

        // The last entry is left out here because it becomes the summary after the loop.
        for (int i = 0; i < mSweepRewardDataList.Count - 1; i++)
        {
            GameObject obj = NGUITools.AddChild(parent.gameObject, sweepPrefab);
            SweepItem item = obj.GetComponent<SweepItem>();
            item.titleLabel.text = string.Format("第{0}战", i + 1);
            item.Init(mSweepRewardDataList[i]);
            obj.transform.localPosition = new Vector3(0, yPos, 0);
            // The first item is not scrolled to.
            if (i > 0)
            {
                SpringPos(obj);
            }
            yield return new WaitForSeconds(1f);
            // Bounds are measured after the one-second wait.
            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(obj.transform);
            yPos -= (bounds.size.y + 10);
            // Once the stacked height is greater than the panel height, the content pivot is
            // switched to Bottom and the scroll position is reset.
            if (194.5f - yPos > parent.panel.height)
            {
                parent.contentPivot = UIWidget.Pivot.Bottom;
                parent.ResetPosition();
            }
        }

        //最后一个数据，包括特殊格式的信息，和掉落的格式
        GameObject overObj = NGUITools.AddChild(parent.gameObject, sweepOverPrefab);
        overObj.transform.localPosition = new Vector3(0, yPos);
        SweepRewardItemList list = overObj.GetComponentInChildren<SweepRewardItemList>();
        list.Init(mSweepRewardDataList[mSweepRewardDataList.Count - 1].mRewardGoodProList);
        SpringPos(overObj);

        closeBtn.gameObject.SetActive(true);
        // The handlers are attached only here, after the whole sequence, so closing cannot happen
        // earlier through these buttons.
        UIEventListener.Get(closeBtn).onClick += Close;

        UIEventListener.Get(backgroundBtn).onClick += Close;

    }

    /// <summary>
    /// Corners 0 and 2 are opposite corners, so their mean is the panel centre. Both the centre and
    /// the item are converted into the scroll view's local space. The panel springs by their
    /// difference, with strength 7, so the item lands at the centre.
    /// </summary>
    void SpringPos(GameObject obj)
    {
        GameObject go = parent.panel.cachedGameObject;
        Vector3[] corner = parent.panel.worldCorners; //获取一个UIPanel的四个点位置的坐标
        Vector3 v = (corner[2] + corner[0]) * 0.5f;
        Vector3 v2 = parent.transform.InverseTransformPoint(obj.transform.position);
        Vector3 v3 = parent.transform.InverseTransformPoint(v);
        Vector3 vt = v2 - v3;
        SpringPanel.Begin(go, parent.transform.localPosition - vt, 7);
    }

    void Close(GameObject sender)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }
}
