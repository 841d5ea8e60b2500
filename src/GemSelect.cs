/*
 * Target-list entry: Init keeps the GemPro that the synthesis screens read back, and shows its
 * image and level.
 */
using UnityEngine;

public class GemSelect : MonoBehaviour {

	public UISprite GemPic;

	public UILabel GemLv;

	public UISprite JinBian;

	public GemPro pro;

    internal void Init(GemPro item)
    {
        pro = item;
        KitBagAtlasManager.Instance.SetSprite(GemPic, item.GetImg());
        GemPic.spriteName = item.GetImg();
        GemLv.text = "LV." + item.tLevel;
    }
}
