/*
 * A top-level tab of the prestige shop. Show and Hide swap its two backgrounds to mark it selected
 * or not, and a click opens its category with all sub-categories.
 */
using UnityEngine;

public class HonorShowTypeBtn : MonoBehaviour
{
	public GameObject mBg;
	public GameObject mFrontBg;
	private NewHonorManager mNewHonorManager;
	public PrestigeShowTypePro mPrestigeShowTypePro;
	public UILabel mUILabel;

	void Start()
	{

	}

	public void Hide ()
	{
		mBg.SetActive ( true );
		mFrontBg.SetActive ( false );
	}
	
	public void Show ()
	{
		mBg.SetActive ( false );
		mFrontBg.SetActive ( true );
	}

	public void Init ( NewHonorManager newHonorManager, PrestigeShowTypePro prestigeShowTypePro )
	{
		mNewHonorManager = newHonorManager;
		mPrestigeShowTypePro = prestigeShowTypePro;
		mUILabel.text = prestigeShowTypePro.mName;
		// The click handler is bound here rather than in Start, so the tab does nothing until it
		// has been initialized.
		UIEventListener.Get ( gameObject ).onClick = Onclick;
	}

	private void Onclick ( GameObject sender )
	{
		mNewHonorManager.SetCurShowType ( mPrestigeShowTypePro, mNewHonorManager.mAllShowType2 );
	}
}
