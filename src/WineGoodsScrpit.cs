/*
 * One reward tile: Init shows the reward's name with its count and styles the tile by type. Hero
 * rewards get the hero atlas, a frame, a star-level sprite and a fixed glow; other items get a
 * glow sprite chosen by their colour tier.
 */
using UnityEngine;

public class WineGoodsScrpit : MonoBehaviour {
	
    public UISprite light = null;

    public UILabel name = null;

    public UISprite img = null;

    public UIAtlas hero = null;

    public UISprite star = null;

    public UISprite frame = null;
	// Use this for initialization
	void Start () {
	
	}

    public void Init(RewardGoodPro goodPro)
    {
        name.text = goodPro.mCard.GetName() + "X" + goodPro.mRewardNum;

        // Only heroes show the frame and star sprite; for items, alpha 0 hides them while they
        // stay active.
        if (goodPro.mCard.GetTableType() == TableType.TABLE_TYPE_HERO)
        {
            frame.alpha = 1;

            star.alpha = 1f;

            light.gameObject.SetActive(true);

            light.spriteName = "zi";

            img.atlas = hero;

            img.spriteName = goodPro.mCard.GetImg();

            star.spriteName = HeroData.GetStarImgName(goodPro.tStarLv);
		}
		else
		{
			frame.alpha = 0;
			
			star.alpha = 0f;

			KitBagAtlasManager.Instance.SetSprite(img, goodPro.mCard.GetImg());
			
			// Gray items hide the glow; a colour tier not listed here leaves the glow as the
			// previous Init set it.
			if (goodPro.mCard.GetCommonColor().tCommonColorTypeEnum == CommonColorTypeEnum.COMMON_COLOR_GREEN)
			{
				light.gameObject.SetActive(true);

				light.spriteName = "lv";
			}else if (goodPro.mCard.GetCommonColor().tCommonColorTypeEnum == CommonColorTypeEnum.COMMON_COLOR_BLUE)
			{
				light.gameObject.SetActive(true);

				light.spriteName = "lan";
			}else if (goodPro.mCard.GetCommonColor().tCommonColorTypeEnum == CommonColorTypeEnum.COMMON_COLOR_PURPLE)
			{
				light.gameObject.SetActive(true);

				light.spriteName = "zi";
			}else if (goodPro.mCard.GetCommonColor().tCommonColorTypeEnum == CommonColorTypeEnum.COMMON_COLOR_GOLD)
			{
				light.gameObject.SetActive(true);

				light.spriteName = "jin";
			}else if (goodPro.mCard.GetCommonColor().tCommonColorTypeEnum == CommonColorTypeEnum.OOMMON_COLOR_GRAY)
			{
				light.gameObject.SetActive(false);
			}
		}
    }
}
