/*
 * Shows one VIP level's description page and slides it sideways. Init sets the text and resets
 * scrolling, and ResetPos keeps only the page that matches the user's level. Four methods tween
 * between x = -1000, 0 and 1000 at height 128.
 */
using UnityEngine;

public class VipScript : MonoBehaviour {
	
	public TweenPosition tweenPosition;
	private Vector3 pos;
	
	public UILabel DescriptionLab;
	public UIScrollView mScrollView;

	private bool isStart;
	
	void Awake() {
		// Replaces any inspector value with the scroll view on this same object.
		mScrollView = GetComponent<UIScrollView>();
	}
	void Start () {
	}
	
	public void Init(VipLvPro vipLvPro) {
		isStart = true;
		DescriptionLab.text = vipLvPro.tDesc;
		
		mScrollView.ResetPosition();
	}
	//取到的level与账号level相同时 active(true)
	public void ResetPos(int numVipLv,int userVipLv) {
		// The matching page gets its label at x 0; any other page moves the label to x 1000 and is
		// deactivated.
		if(numVipLv == userVipLv) {
			gameObject.SetActive(true);
			DescriptionLab.transform.localPosition = new Vector3(0,128,0);
		}
		else {
			DescriptionLab.transform.localPosition = new Vector3(1000,128,0);
			gameObject.SetActive(false);
		}
		mScrollView.ResetPosition();
	}
	
	//按左侧按钮
	public void LeftToCenter() {
		
		// Each slide activates the page first, because tweens on an inactive object do not update.
		gameObject.SetActive(true);
		pos = transform.localPosition;
		tweenPosition.from = new Vector3(-1000,128,0);
		tweenPosition.to = new Vector3(0,128,0);
		tweenPosition.ResetToBeginning();
		tweenPosition.PlayForward();
		
		
	}
	//从居中回退
	public void CenterToLeft() {
		
		gameObject.SetActive(true);
		tweenPosition.ResetToBeginning();
		tweenPosition.from = new Vector3(0,128,0);
		tweenPosition.to = new Vector3(-1000,128,0);
		tweenPosition.PlayForward();
		
	}
	//按右侧按钮
	public void RightToCenter() {
		
		gameObject.SetActive(true);
		pos = transform.localPosition;
		tweenPosition.from = new Vector3(1000,128,0);
		tweenPosition.to = new Vector3(0,128,0);
		tweenPosition.ResetToBeginning();
		tweenPosition.PlayForward();
		
	}
	//从居中回退
	public void CenterToRight() {
		
		gameObject.SetActive(true);
		pos = transform.localPosition;
		tweenPosition.from = new Vector3(0,128,0);
		tweenPosition.to = new Vector3(1000,128,0);
		tweenPosition.ResetToBeginning();
		tweenPosition.PlayForward();

	}
}
