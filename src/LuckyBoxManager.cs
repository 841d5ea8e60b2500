/*
 * Item box list popup. On start it binds the backdrop to close the popup and builds one
 * ChestBtnScript button per box from the item box data manager. Each button gets the shared
 * LuckGame panel and the mOutBox container so entering a box can swap the two.
 */
using UnityEngine;

public class LuckyBoxManager : MonoBehaviour
{
    public GameObject AddBtn;

    public UILabel gift;
    public UILabel ExplanationLab;

    public LuckGame mLuckGame;

    public UIGrid chestGrid;
    public GameObject chestPrefab;

    public GameObject mOutBox;

    public GameObject grayBagd;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(grayBagd).onClick = GetClose;
        UIEventListener.Get(AddBtn).onClick = AddBtnOnClick;
        Init();
    }

    private void Init()
    {
        //获取宝箱数据
        System.Collections.Generic.List<ItemBoxShowData> itemBoxShowDataList = Singleton<UserDataManager>.Instance.mItemBoxDataManager.GetItemBoxShowDataList();
        foreach (ItemBoxShowData itemBoxShowData in itemBoxShowDataList)
        {
            GameObject instanceObj = Instantiate(chestPrefab) as GameObject;
            instanceObj.GetComponent<ChestBtnScript>().Init(itemBoxShowData, mLuckGame, mOutBox);
            instanceObj.transform.parent = chestGrid.transform;
            instanceObj.transform.localPosition = Vector3.zero;
            // Children take the grid's own local scale instead of Vector3.one.
            instanceObj.transform.localScale = chestGrid.transform.localScale;
        }

    }

    private void AddBtnOnClick(GameObject sneder)
    {
    }
    private void GetClose(GameObject sender)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }
}
