/*
 * Shows one option for composing a hero from a chip item, with the hero head, colour name and
 * owned/needed chip count. Pressing its button stores the target hero on the parent
 * ItemComposeHero and then asks the server to spend the chips, so the parent knows which hero to
 * show when the reply comes.
 */
using UnityEngine;
/// <summary>
/// 每一项 合成英雄碎片定位
/// </summary>
public class HeroComposePosition : MonoBehaviour
{
    public UISprite ItemPic; 
    public UILabel ComposeLaber;
    public UILabel Num;
    public HeroHead heroHead;
    public GameObject ComposeBtn;
    public ItemComposeHero manager;
    private HeroChipPro heroChipPro;
    private ItemData itemData;

	// Use this for initialization
	void Start () 
	{
        UIEventListener.Get(ComposeBtn).onClick = BtnClick;
	}

    void BtnClick(GameObject go)
    {
        this.OnClick();
    }
    internal void Init(HeroChipPro heroChipPro, ItemData itemData)
    {
        this.heroChipPro = heroChipPro;
        this.itemData = itemData;
        // The object is named after the numeric colour type of the hero.
        this.gameObject.name = ((int)heroChipPro.mHeroPro.tColorType).ToString();
        KitBagAtlasManager.Instance.SetSprite(this.ItemPic, itemData.mItemPro.GetImg());
        ItemPic.spriteName = itemData.mItemPro.GetImg();
        this.heroHead.Init(heroChipPro.mHeroPro);
        this.ComposeLaber.text = heroChipPro.mHeroPro.mHeroColorPro.tColorName + "合成";
        // NGUI colour tags: 8 owned of 10 needed renders "[FF0000]8[-]/10" in red; reaching the
        // requirement turns the count green.
        string color = itemData.tNum < heroChipPro.mNeedChipNum ? "[FF0000]" : "[00FF00]";
        Num.text = color + this.itemData.tNum + "[-]/" + heroChipPro.mNeedChipNum;
    }

    void OnClick()
    {
        // Must be set before sending, because the parent reads getHero when the reply arrives.
        this.manager.getHero=this.heroChipPro.mHeroPro;
        Singleton<SendPacket>.Instance.KIT_BAG_CHIP_USE(this.itemData.mItemPro.tId, this.heroChipPro.mHeroColorTypeEnum);
    }
}
