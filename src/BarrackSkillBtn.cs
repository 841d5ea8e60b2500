/*
 * A talent button that shows one talent's icon, name and level, and opens the shared tips panel
 * with its data when clicked.
 */
using UnityEngine;

public class BarrackSkillBtn : MonoBehaviour
{
	public RankerData mRankerData;
	public UISprite skillImg;
	public UILabel skillLv;
	public UILabel nameLab;
	public RankeTelectShowData mRankeTelectShowData;
	private BarrackSkillTips skillTips;

	void Start()
	{
		UIEventListener.Get ( gameObject  ).onClick = SetTips;
	}

	public void Init ( RankeTelectShowData rts, BarrackSkillTips tips )
	{
		mRankeTelectShowData = rts;
		skillTips = tips;
		skillImg.spriteName = mRankeTelectShowData.mRankerTelentTypePro.tImg;
		nameLab.text = mRankeTelectShowData.mRankerTelentTypePro.tName;
		Change();
	}

	/// <summary>
	/// Refreshes only the level label, so the level can change without re-reading the icon and
	/// name.
	/// </summary>
	public void Change ()
	{
		skillLv.text = mRankeTelectShowData.GetLv().ToString();
	}

	private void SetTips ( GameObject sender )
	{
		skillTips.Init ( mRankeTelectShowData );
	}
}
