/// <summary>
/// Holds one lucky box's server state (free draws used today and a free cooldown value) together
/// with its config, and turns them into prices and display strings. GetCountDown drives the rest: a
/// silver box that has used all its daily free draws reports 0, and otherwise the result comes from
/// TimeManager.GetFitureSyn for tFreeCd. GetPriceOne returns 0, meaning free, when the countdown is
/// over and a free draw is left, and otherwise the single price. GetCountDownStr shows the timer
/// while it runs and the free-count text after. mLuckyBoxPro must be set before any method is
/// called.
/// </summary>
public class LuckyBoxData
{
    //配表数据
    public LuckyBoxPro mLuckyBoxPro;

    //今日已发放免费次数
    public int tFreeNum;

    //免费次数的Cd时间
    public int tFreeCd;

    public LuckyBoxData()
    {

    }

    public string GetFreeNumStr()
    {
        if (GetCountDown() > 0)
        {
            return string.Empty;
        }

        string numStr = string.Empty;

        if (mLuckyBoxPro.mUserAttrPro.tId == AttrType.ATTR_SILVER)
        {
            string tempStr = "免费次数:{0:D}/{1:D}";
            // Shows remaining over the daily total; for example, a daily allowance of 5 with 2
            // used prints 3/5.
            numStr = string.Format(tempStr, (mLuckyBoxPro.tDailySendFreeNum - tFreeNum), mLuckyBoxPro.tDailySendFreeNum);
        }

        return numStr;
    }

    /// <summary>
    /// 免费的抽一次的价格
    /// </summary>
    public string GetPriceOneStr()
    {
        int priceTemp = GetPriceOne();
        if (priceTemp <= 0)
        {
			return "免费";
        }

        return mLuckyBoxPro.tOnePrice.ToString();
    }

    public int GetPriceOne()
    {
        // A box that is not silver is always free once its countdown reaches 0 or below.
        if (GetCountDown() <= 0)          //cd时间
        {
            if (mLuckyBoxPro.mUserAttrPro.tId == AttrType.ATTR_SILVER)
            {
                //银箱的每日免费次数
                if ((mLuckyBoxPro.tDailySendFreeNum - tFreeNum) <= 0)
                {
                    return mLuckyBoxPro.tOnePrice;
                }

            }

            return 0;

        }

        return mLuckyBoxPro.tOnePrice;
    }

    
    /// <summary>
    /// 抽十次的价格
    /// </summary>
    public string GetPriceTenStr()
    {
        return GetPriceTen().ToString();
    }

    public int GetPriceTen()
    {
        // The rate is in thousandths, and the multiplication happens before the division, so
        // truncation occurs only once: price 100 with rate 900 gives 100*10*900/1000 = 900.
        int priceTemp = (mLuckyBoxPro.tOnePrice * 10 * mLuckyBoxPro.tTenDiscountRate / 1000);     //tTenDiscountRate以千分之出的

        return priceTemp;
    }

    public int GetCountDown()
    {
        if (mLuckyBoxPro.mUserAttrPro.tId == AttrType.ATTR_SILVER)
        {
            //银箱的每日免费次数
            if ((mLuckyBoxPro.tDailySendFreeNum - tFreeNum) <= 0)
            {
                return 0;
            }

        }

        return TimeManager.GetFitureSyn(tFreeCd);
    }

    public string GetCountDownStr()
    {
        string str = string.Empty;
        int countDown = GetCountDown();
        if (countDown > 0)
        {
            str = TimeManager.GetTimeString(countDown, "HH:mm:ss");
        }
        else
        {
            str = GetFreeNumStr();
        }

        return str;
    }

    /// <summary>
    /// 返回折扣，删去末尾的零
    /// </summary>
    public string GetDiscount()
    {
        // Turns thousandths into a tenths-based figure: 900 gives 9 and 850 gives 8.5, and the
        // float's ToString drops trailing zeros.
        return (mLuckyBoxPro.tTenDiscountRate / 1000f * 10).ToString();
    }
}
