/*
 * Lists every downloaded announcement in a popup and closes it through PopViewManager. Start fills
 * the grid, wires the close button, then sets panel depths so the list draws above this panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnnounceManage : MonoBehaviour {
    public GameObject prefab;
    public GameObject grid;
    public GameObject CloseBtn;
	// Use this for initialization
	void Start () {
        Init();
        UIEventListener.Get(CloseBtn).onClick = Close;
        UIPanel panel = this.GetComponent<UIPanel>();
        // Puts this panel at the next free depth and the grid's parent panel one level above it,
        // so the entries draw on top.
        panel.depth = UIPanel.nextUnusedDepth;
        NGUITools.FindInParents<UIPanel>(grid).depth = panel.depth + 1;
	}

    void Close(GameObject go)
    {
        PopViewManager.CloseSecondPopPanel(this.gameObject);
    }
    /// <summary>
    /// Adds one prefab entry per announcement, in the order the dictionary enumerates them. An
    /// empty dictionary leaves the grid empty.
    /// </summary>
    void Init()
    {
        Dictionary<int, AnnouncementPro> dic = Singleton<UserDataManager>.Instance.downLoadDataManager.mAnnouncementProDic;
        foreach(KeyValuePair<int,AnnouncementPro> pair in dic)
        {
            GameObject preGo = NGUITools.AddChild(grid, prefab);
            AnnouncePrefab pre = preGo.GetComponent<AnnouncePrefab>();
            pre.Init(pair.Value);
        }
    }
}
