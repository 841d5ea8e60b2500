/*
 * Fills one reward slot from a RewardGoodPro: it shows "X" plus the amount and picks the icon
 * atlas by the card's table type. For heroes it also shows the quality frame and a star sprite,
 * then sets the icon from the card image.
 */
using UnityEngine;

/// <summary>
/// 物品脚本
/// </summary>
public class GoodsScript : MonoBehaviour
{
    /// <summary>
    /// 物品按钮
    /// </summary>
    public UISprite goodsSprite;

    public UILabel numLab;

    public UIAtlas common;

    public UIAtlas heroAtlas;

    public UISprite BianKuang;


    public UISprite xingxing;

    internal void Init(RewardGoodPro item)
    {
        numLab.text = "X" + item.mRewardNum;
        // Clears any star left from an earlier item, since only hero rewards set one.
        if (xingxing!=null)
        {
            xingxing.spriteName = string.Empty;
        }
        if (item.mCard.GetTableType() == TableType.TABLE_TYPE_ATTR)
        {
            goodsSprite.atlas = common;
        }
        else if (item.mCard.GetTableType() == TableType.TABLE_TYPE_HERO)
        {
            goodsSprite.atlas = heroAtlas;
            BianKuang.gameObject.SetActive(true);
            BianKuang.spriteName = (item.mCard as HeroPro).tColorTypeImg;
          
            if (xingxing!=null)
            {
                // Star level 3 gives "xing03".
                xingxing.spriteName="xing0"+item.tStarLv;
            }
        }
        else
        {
            KitBagAtlasManager.Instance.SetSprite(goodsSprite, item.mCard.GetImg());
            
        }
        goodsSprite.spriteName = item.mCard.GetImg();
    }
}
