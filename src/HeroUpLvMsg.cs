using UnityEngine;


public class HeroUpLvMsg
{
	/// <summary>
	/// 用于保证升级特效之后，刷新界面不残留错误数据
	/// </summary>
	public int tHeroId;
}
