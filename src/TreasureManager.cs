/*
 * Init stores the activity data and title, then calls Refresh. Refresh shows either the map list
 * or the DetailTreasure view, depending on whether a map is already selected. Clicking a map sends
 * TREASURE_SELECT_SLIVER with the button's name as the id. The server's reply comes back through
 * OnReceiveEvent and runs Refresh again, which then switches to the detail view.
 */
using UnityEngine;

/// <summary>
/// 寻宝活动界面(Lobby/TreasurePanel) 还没选藏宝图时列出可选的藏宝图 选了之后由 DetailTreasure 显示这张图的寻宝
/// </summary>
public class TreasureManager : MonoBehaviour
{
    public UILabel titleLabel;
    public DetailTreasure detailTreasure;
    public UIGrid sliverGrid;           //藏宝图列表
    public GameObject sliverBtn;        //藏宝图按钮模板(带 UILabel)
    private ActivityTreasureShowData mActivityTreasureShowData;
    private GameObject activity;        //返回的活动列表
    private bool isSliverListInit = false;

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    public void Init(ActivityTreasureShowData activityTreasureShowData, string name, GameObject activity)
    {
        mActivityTreasureShowData = activityTreasureShowData;
        this.activity = activity;
        titleLabel.text = name;
        Refresh();
    }

    void OnReceive(Opcodes opCode)
    {
        // The null check ignores replies that arrive before Init has supplied data, since Refresh
        // reads that data directly.
        if (opCode == Opcodes.TREASURE_SELECT_SLIVER && mActivityTreasureShowData != null)
        {
            GlobalModule.Instance.CloseLoading();
            Refresh();
        }
    }

    void Refresh()
    {
        bool isSelect = mActivityTreasureShowData.IsSelectSliver();
        sliverGrid.gameObject.SetActive(!isSelect);
        detailTreasure.gameObject.SetActive(isSelect);
        if (isSelect)
        {
            detailTreasure.Init(mActivityTreasureShowData, mActivityTreasureShowData.mActivityTresaureData);
            return;
        }
        // The buttons are built only once per component; later refreshes keep the existing list as
        // it is.
        if (isSliverListInit)
        {
            return;
        }
        isSliverListInit = true;
        // The template stays hidden so that only its clones appear in the grid.
        sliverBtn.SetActive(false);
        foreach (ActivityTreasureSliverPro pro in mActivityTreasureShowData.mActivityTreasureSliverProList.Values)
        {
            GameObject go = NGUITools.AddChild(sliverGrid.gameObject, sliverBtn);
            go.SetActive(true);
            // The map id is stored in the object's name and parsed back in SelectSliver, so the
            // name must stay numeric.
            go.name = pro.tId.ToString();
            go.GetComponentInChildren<UILabel>().text = pro.tEnterLvStr + "\n" + pro.tCostSliverStr;
            UIEventListener.Get(go).onClick = SelectSliver;
        }
        sliverGrid.repositionNow = true;
    }

    void SelectSliver(GameObject go)
    {
        Singleton<SendPacket>.Instance.TREASURE_SELECT_SLIVER(int.Parse(go.name));
    }
}
