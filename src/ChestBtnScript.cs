/*
 * Button for one item box in the lucky box list. Init stores the box data, the LuckGame panel and
 * the outer list, caches the user's level and labels the enter button by whether that level
 * reaches tOpenLv. Clicking either enters the game, hiding the outer list, or shows the box's
 * locked text as a tip.
 */
using UnityEngine;

public class ChestBtnScript : MonoBehaviour {

    public UISprite chestSprite;
    public UILabel name;
    public UILabel prompt;
    public UILabel enterLab;
    public GameObject enterBtn;

    private ItemBoxShowData mItemBoxShowData;
    private LuckGame mLuckGame;
    private GameObject mOutBox;

    private int userLv;

	// Use this for initialization
	void Start () {
        UIEventListener.Get(enterBtn).onClick = ClickEnterBtn;
	}
	
	public void Init(ItemBoxShowData itemBoxShowData, LuckGame luckGame, GameObject outBox) {
        mItemBoxShowData = itemBoxShowData;
        mOutBox = outBox;
        mLuckGame = luckGame;

        
        // Read once here, so a level gained while the list is open is not seen by ClickEnterBtn.
        userLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);


        chestSprite.spriteName = mItemBoxShowData.mItemBoxPro.tImg.Trim();
        name.text = mItemBoxShowData.mItemBoxPro.tName;
        prompt.text = mItemBoxShowData.mItemBoxPro.tIconDesc;
        if (userLv >= mItemBoxShowData.mItemBoxPro.tOpenLv) {
            enterLab.text = "进入";
        }
        else {
            enterLab.text = mItemBoxShowData.mItemBoxPro.tUnOpenStr;
        }
    }

    private void ClickEnterBtn(GameObject sender) {

        if (userLv >= mItemBoxShowData.mItemBoxPro.tOpenLv) {
            mOutBox.SetActive(false);
            mLuckGame.Init(mItemBoxShowData, mOutBox);
        }
        else {
            GlobalModule.Instance.ShowTips(mItemBoxShowData.mItemBoxPro.tUnOpenStr);
        }
    }
}
