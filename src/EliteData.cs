/*
 * Plain data holder for one elite level's attempt counts and gold-battle flag.
 */
#region using

#endregion

public class EliteData
{
    public int tEliteProId;
    public int tAtkNum = 0;
    public int tGoldAtkNum = 0;
    public int tIsInGoldAtk = 0;//是否进入金币战斗中 0:没有 1：有

    public ElitePro mElitePro;    //精英关卡信息

}
