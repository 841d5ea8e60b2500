/// <summary>
/// Bag entry for one item kind, keyed by item table id, with tNum as the stack size and tIsTemp
/// flagging a temporary stack; card queries read the ItemPro row and the sell price is the table
/// price times the count, e.g. 15 × 3 = 45.
/// </summary>
public class ItemData : ICard, ISendCard
{
    public int tItemProId;
    public int tNum;
    public int tIsTemp;

    public ItemPro mItemPro;

    public TableType GetTableType()
    {
        return TableType.TABLE_TYPE_NORMA_ITEM;
    }

    public int GetId()
    {
        return tItemProId;
    }

    public string GetName()
    {
        return mItemPro.tName;
    }

    public string GetImg()
    {
        return mItemPro.tImg;
    }

    public string GetDesc()
    {
        return mItemPro.tDesc;
    }

    public int GetNum()
    {
        return tNum;
    }

    public int GetPrice(int num)
    {
        return mItemPro.tSendPrice * num;
    }

    public string GetColorRGB()
    {
        return mItemPro.GetColorRGB();
    }
    public CommonColorTypePro GetCommonColor()
    {
        return mItemPro.mCommonColorTypePro;
    }

}
