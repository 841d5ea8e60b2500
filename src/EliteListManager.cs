/*
 * Shows the gates of one elite chapter as pooled GateBtn items, listing only gates whose id has an
 * entry in mEliteDataList and hiding unused pooled buttons. Show and Hide slide the panel in and
 * out, and the packet handler is attached only while the object is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 精英详细关卡列表管理器
/// </summary>
public class EliteListManager : MonoBehaviour
{
	public GameObject levelBtn;
	public TweenPosition downObj;
	public UIGrid grid;
	private List<GateBtn> chapterLevelBtnList;
	UIScrollView scrollView;

	EliteChapterPro eliteChapterPro;

	private void Awake ()
	{
		// The scroll view is cached in Awake because InitElite uses it to reset the scroll
		// position.
		if (scrollView == null) {
			scrollView = this.GetComponentInChildren<UIScrollView> ();
		}
	}

	private void Start ()
	{
	
	}

	public void InitElite (EliteChapterPro eliteChapterPro)
	{
		this.eliteChapterPro = eliteChapterPro;
		Dictionary<int, ElitePro> gateProList = eliteChapterPro.mEliteProList;
        int count = 0;
        if (chapterLevelBtnList == null)
        {
			chapterLevelBtnList = new List<GateBtn> ();
        }
		GateBtn openBtn = null;
		foreach (var item in gateProList) {
			if (Singleton<UserDataManager>.Instance.mEliteDataManager.mEliteDataList.ContainsKey (item.Key)) {
				EliteData tmpData = Singleton<UserDataManager>.Instance.mEliteDataManager.mEliteDataList [item.Key];
				GateBtn tmp = null;
				if (count < chapterLevelBtnList.Count) {
					tmp = chapterLevelBtnList [count];
					tmp.gameObject.SetActive (true);
				} else {
					GameObject btn = NGUITools.AddChild (grid.gameObject, levelBtn);
					tmp = btn.GetComponent<GateBtn> ();
					chapterLevelBtnList.Add (tmp);
				}

				count++;
				tmp.InitElite (tmpData);
				openBtn = tmp;
			}
		}

		// While the elite gate feature has not been entered, the last listed gate gets the new
		// mark only if it matches the last value in mEliteDataList's enumeration order.
		if (null != openBtn) {
			if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic [FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteGate].tIsEnter == 0) {
				List<EliteData> temp = new List<EliteData> (Singleton<UserDataManager>.Instance.mEliteDataManager.mEliteDataList.Values);
				if (temp.Count > 0) {
					if (temp [temp.Count - 1].tEliteProId == openBtn.eliteData.tEliteProId) {
						openBtn.mIsNew = true;
						openBtn.newSprite.gameObject.SetActive (true);
					}
				}
			}
		}

		for (int i = count; i < chapterLevelBtnList.Count; i++) {
			chapterLevelBtnList [i].gameObject.SetActive (false);
		}
      
		grid.repositionNow = true;
		// Removing before adding keeps a single ResetPosition handler across repeated InitElite
		// calls; removing one that is not attached does nothing.
		grid.onReposition -= scrollView.ResetPosition;
		grid.onReposition += scrollView.ResetPosition;
		// Also reset right away, not only after the grid repositions.
		scrollView.ResetPosition ();
	}
	/// <summary>
	/// 显示
	/// </summary>
	public void Show ()
	{
		PopViewAnimManager.PlayIn (this.gameObject, PopViewInOutAnim.RightToLeft);
	}


	/// <summary>
	/// 隐藏
	/// </summary>
	public void Hide ()
	{
		PopViewAnimManager.PlayOut (this.gameObject, PopViewInOutAnim.LeftToRight);
	}

	void Reset ()
	{
	}
	void OnEnable ()
	{
		PacketManager.OnReceiveEvent += OnReceive;
	}
	
	void OnDisable ()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}

	void OnReceive (Opcodes protocolID)
	{
		switch (protocolID) {
		
		}
	}

}
