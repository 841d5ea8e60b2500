/*
 * A sub-category filter entry in the prestige shop. Clicking it asks the manager to show the
 * current tab filtered to this sub-category, or unfiltered.
 */
using UnityEngine;

public class HonorSelectShowType2 : MonoBehaviour
{
	public UISprite mHookSprite;
	public UILabel mName;
	private PrestigeShowType2Pro mPrestigeShowType2Pro;
	public NewHonorManager mNewHonorManager;

	void Start()
	{

	}
	
	private void OnClick ()
	{
		// InitAll leaves the data null, so that entry selects the manager's all-items value.
		if ( mPrestigeShowType2Pro == null ) {
			mNewHonorManager.SetCurShowType ( mNewHonorManager.mCurPrestigeShowTypePro, mNewHonorManager.mAllShowType2 );
		} else {
			mNewHonorManager.SetCurShowType ( mNewHonorManager.mCurPrestigeShowTypePro, mPrestigeShowType2Pro.mShowType2 );
		}
	}

	public void Init ( PrestigeShowType2Pro prestigeShowType2Pro, NewHonorManager newHonorManager )
	{
		mPrestigeShowType2Pro = prestigeShowType2Pro;
		mName.text = mPrestigeShowType2Pro.mName;
		mNewHonorManager = newHonorManager;
	}

	public void InitAll ( NewHonorManager newHonorManager )
	{
		mNewHonorManager = newHonorManager;
	}
}
