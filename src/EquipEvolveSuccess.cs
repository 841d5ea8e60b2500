/*
 * Fills the popup shown after an equipment evolution: slot, name, a stat label chosen by equipment
 * type, and the stat before and after. The before value uses the pro stored in the kit-bag
 * manager's turn-success message, so that message must be set before Init runs. Clicking the back
 * sprite closes the popup.
 */
using UnityEngine;

public class EquipEvolveSuccess : MonoBehaviour
{
    public BagSlot equip;
    public UILabel equipName;
    public UILabel equipShowType;
    public UILabel equipBefore;
    public UILabel equipAfter;
    public GameObject NewGem;
    public UILabel GemColor; 
    public UISprite back;
	void Start () {
        UIEventListener.Get(back.gameObject).onClick = Close;
	}
    void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }
    public void Init(EquipData data)
    {
        NewGem.SetActive(false);
        equip.Init(data);
        equipName.text = data.mEquipPro.GetName();
        switch (data.mEquipPro.tType)
        {
            case EquipType.EQUIP_TYPE_WEAPON:
                equipShowType.text = "攻击力:";
                break;
            case EquipType.EQUIP_TYPE_DEFEND:
                equipShowType.text = "防御力:";
                break;
            case EquipType.EQUIP_TYPE_HP:
                equipShowType.text = "生命值:";
                break;
            case EquipType.EQUIP_TYPE_RANKER:
                equipShowType.text = "统帅:";
                break;
        }
        EquipPro ep = Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipTurnSuccessMsg.mBeforeEquipPro;
        // The before value is (level − 1) × growth rate + initial rate of the stored pro; e.g.
        // level 3, rate 5, initial 20 gives 2 × 5 + 20 = 30.
        equipBefore.text = ((data.tLv-1) * ep.tLvGrowUpRate + ep.tInitValueRate).ToString();
        equipAfter.text = data.GetThisLvValue.ToString();
    }

}
