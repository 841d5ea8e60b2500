/*
 * Holds compile-time integer limits shared across the game; as C# constants, each value is copied
 * into any code that reads it, so changing one means rebuilding that code.
 */
using UnityEngine;
public class CustomData
{
	public const int	troopSeatNum		= 9;
	public const int	troopMaxHeroNum		= 5;
	
	public const int	shopMaxBuyNum		= 1000000;//商店最大购买次数

	/// <summary>
	/// Equals 24 × 60 × 60 seconds.
	/// </summary>
	public const int 	oneDaySecond		= 86400;
	
	public const int 	equipSlotNum		= 4;

	public const int skillMaxNum = 3 ;

	public const int worldChatMsgMax = 50;
	public const int countryChatMsgMax = 50;
	public const int systemChatMsgMax = 50;
	
	public const int rewardBoxGoodsNum = 16;
	public const int itemBoxHasGetNumMax = 10;
	
	public const int mailValueMax = 5 ;
	public const int mailNumMax = 20 ;

	public const int starSoulSeatMax = 12;

	public const int taskDailyValueMax = 7;


	public const int cutSceneGateProId = 400001;
	public const int luckyBoxMutiNum = 10;

	
	public const int	gateStarRewardNum		= 3;
	public const int   gateStarMax 				= 3;
	/// <summary>
	/// Same value as int.MaxValue, 2^31 − 1, the largest 32-bit signed integer.
	/// </summary>
	public const int intMax = 2147483647;
	public const int maxUseNum = 999;

	
	
	public const int	noticeStrValueMax		= 4;
	public const int    noticeIntValueMax		= 4;
	
	
}
