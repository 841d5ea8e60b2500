/*
 * A list button bound to one ranker entry. Entries the player does not own are tinted gray, and a
 * click re-fills the shared info panel with this entry.
 */
using UnityEngine;

public class ArmsBtn : MonoBehaviour
{
	public RankerShowData mRankerShowData;
	public UISprite mImg;
	public UISprite mBg;
	public UILabel mName;
	private ArmsInfo mArmsInfo;
	
	void Start()
	{
		UIEventListener.Get ( gameObject ).onClick = GetOnclick;
	}

	public void Init ( RankerShowData rankerShowData, ArmsInfo armsInfo )
	{
		mArmsInfo = armsInfo;
		mRankerShowData = rankerShowData;
		mImg.spriteName = mRankerShowData.mRankerPro.tImg.Trim();
		mName.text = mRankerShowData.mRankerPro.tName;
		if ( !mRankerShowData.IsOwn() ) {
			mImg.color = Color.gray;
			mBg.color = Color.gray;
			mName.color = Color.gray;
		}
	 }

	public void GetOnclick ( GameObject sender )
	{
		// Uses the single ArmsInfo handed over by the list, so every button drives the same panel.
		mArmsInfo.Init ( mRankerShowData );
	}
}
