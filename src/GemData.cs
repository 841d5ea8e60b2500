/// <summary>
/// Bag entry for one gem kind, keyed by gem table id, with mNum as the stack count; card queries
/// read the GemPro row, and the sell price is the color's per-gem price times the requested number,
/// e.g. 30 × 4 = 120.
/// </summary>
public class GemData : ICard, ISendCard
{
    public int tGemProId;
    public int tIsTemp;
    public int mNum;

    public GemPro mGemPro;

    public TableType GetTableType()
    {
        return TableType.TABLE_TYPE_GEM;
    }

    public int GetId()
    {
        return tGemProId;
    }

    public string GetName()
    {
        return mGemPro.tName;
    }

    public string GetImg()
    {
       return mGemPro.tImg;
    }

    public string GetDesc()
    {
        return mGemPro.tDesc;
    }

    public int GetNum()
    {
        return mNum;
    }

    public int GetPrice(int num)
    {
        return mGemPro.mGemColorTypePro.tSendPrice * num;
    }

    public string GetColorRGB()
    {
        return mGemPro.GetColorRGB();
    }

    public CommonColorTypePro GetCommonColor()
    {
        return mGemPro.GetCommonColor();
    }

}
