/*
 * Chip popup for a hero: shows the chip's icon and name and the count owned against the count
 * needed for the hero's colour type. The back sprite closes it.
 */
using UnityEngine;

public class ShowChip : MonoBehaviour
{
    public UILabel chipName;
    public UISprite chipPic;
    public UILabel chipNum;
    public UISprite back;
    
    private void Start()
    {
        UIEventListener.Get(back.gameObject).onClick = Close;
    }
    private void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }
    
    public void Init( HeroData heroData )
    {
        // A hero without chip data counts as owning 0.
        int chipNowNum = heroData.HeroChipData != null ? heroData.HeroChipData.GetNum() : 0;
        // The chip image is looked up in mItemProList by the hero's chip id; the id must be
        // present there.
        KitBagAtlasManager.Instance.SetSprite(chipPic, Singleton<UserDataManager>.Instance.downLoadDataManager.
            mItemProList[heroData.heroPro.mHeroNamePro.tChipProId].
            GetImg());
        chipName.text = heroData.heroPro.GetName() + "(碎片)";
        chipPic.spriteName = Singleton<UserDataManager>.Instance.downLoadDataManager.
            mItemProList[heroData.heroPro.mHeroNamePro.tChipProId].
            GetImg();
        // Owned over needed for the current colour type, for example "3/10" when 3 are owned and
        // 10 are needed.
        chipNum.text = chipNowNum + "/" + heroData.heroPro.mHeroNamePro.mChipCostList[heroData.heroPro.tColorType].mNeedChipNum;
    }
}
