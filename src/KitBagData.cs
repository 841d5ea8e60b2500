/*
 * Plain holders for bag screens: the bag split into items, chips, gems and equipment rows, the
 * hero linked to a used chip, and the gem picked for composing.
 */
using System.Collections.Generic;

public class KitBagShowData
{
    public KitBagShowEnum mKitBagShowEnum;
    public List<ItemData>  mItemList;
    public List<ItemData> mChipList;
    public List<GemData> mGemList;
    public List<EquipPro> mEquipList;
}

public class KitBagChipUseMsg
{
    /// <summary>
    /// 道具Panle展示界面，有相关武将，所以用一个数据类链接武将碎片和武将
    /// </summary>
    public HeroData mHeroData;
}

public class KitBagGemComposeMsg
{
    //宝石的id不同，但是tId从0开始，需要保存GemData，方便调用
    public GemData mGemData;
}
