/*
 * Runs the prestige shop panel. InitPro groups the downloaded shop items into a two-level tree:
 * category, then sub-category, then item list. Init creates one tab per category and opens the
 * first category at its first sub-category. SetCurShowType is the single selection path shared by
 * tabs, filter entries and the all button. It refills the goods grid from a reusable object pool,
 * highlights the tab and remembers the chosen sub-category per category, which InitSelectPannel
 * reads to place the check mark.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sub-category node: its id, its display name and the shop items under it in download order.
/// </summary>
public class PrestigeShowType2Pro {
	public int mShowType2;
	public string mName;
	public List<PrestigeShopPro> mPreStigeShopProList = new List<PrestigeShopPro>();
}

/// <summary>
/// Category node: its id, its name and its sub-categories keyed by sub-category id.
/// </summary>
public class PrestigeShowTypePro {
	public int mShowType;
	public string mName;
	public Dictionary<int, PrestigeShowType2Pro> mPrestigeShowType2ProDic = new Dictionary<int, PrestigeShowType2Pro>();
}

public class NewHonorManager : MonoBehaviour
{
	public UIScrollView mUIScrollView;
	public GameObject SelectShowType2Btn;
	public GameObject closeMenuBtn;
	
	public UILabel HonorNum;
	public UIGrid mGoodsGird;
	public GameObject mHonorGoodsObj;
	
	public UIGrid mUIGridSelectShowType2;
	public GameObject mHonorShowTypeBtn;

	public GameObject closeBtn;
	public GameObject mSelectBtn;
	public HonorSelectShowType2 mAllSelect;

	public GameObject honorShowTypeBtn;
	public UIGrid mShowTypeBtnGrid;

	public PrestigeShowTypePro mCurPrestigeShowTypePro;
	public int mCurShowType2;
	/// <summary>
	/// Sub-category value that means all items of the category. In SetCurShowType, any value that
	/// is not a key among the current category's sub-categories acts the same way.
	/// </summary>
	public int mAllShowType2;
	
	public UILabel mShowType2Lab;
	
	public GameObject mSelectPannel;

	
	/// <summary>
	/// Goods item objects reused across selections; entries are only added to the list and are
	/// hidden before each refill.
	/// </summary>
	private List<GameObject> mHonorObjPool = new List<GameObject>();
	/// <summary>
	/// Maps each category id to the sub-category last chosen in it, starting at the all value; the
	/// filter panel checks the entry stored here.
	/// </summary>
	private Dictionary<int, int> mClickLogDic = new Dictionary<int, int>();
	
	public Dictionary<int, PrestigeShowTypePro> mPrestigeShowTypeProDic = new Dictionary<int, PrestigeShowTypePro>();
	public Dictionary<int, HonorShowTypeBtn> mHonorShowTypeBtnDic = new Dictionary<int, HonorShowTypeBtn>();
	public List<HonorSelectShowType2> mHonorSelectShowType2Pool = new List<HonorSelectShowType2>();

	void Start()
	{
		UIEventListener.Get ( mSelectBtn ).onClick = ClickSelectBtn;
		UIEventListener.Get ( mAllSelect.gameObject ).onClick = OnClickAllSelect;
		UIEventListener.Get ( closeBtn ).onClick = Close;
		UIEventListener.Get ( closeMenuBtn ).onClick += CloseMenu;
		Init();
	}

	void CloseMenu (GameObject go)
	{
		mSelectPannel.SetActive ( false );
	}
	public void Init ()
	{
		mAllSelect.gameObject.SetActive ( false );
		InitPro();
		// Category order comes from the dictionary enumeration, and the first category enumerated
		// is the one opened.
		IDictionaryEnumerator enumer = mPrestigeShowTypeProDic.GetEnumerator();
		PrestigeShowTypePro first = null;
		int i = 0;
		while ( enumer.MoveNext() ) {
			PrestigeShowTypePro prestigeShowTypePro = enumer.Entry.Value as PrestigeShowTypePro;
			if ( i++ == 0 ) {
				first = prestigeShowTypePro;
			}
			GameObject obj = NGUITools.AddChild ( mShowTypeBtnGrid.gameObject, this.honorShowTypeBtn );
			HonorShowTypeBtn honorShowTypeBtn = obj.GetComponent<HonorShowTypeBtn>();
			honorShowTypeBtn.Init ( this,  prestigeShowTypePro );
			mHonorShowTypeBtnDic[prestigeShowTypePro.mShowType] = honorShowTypeBtn;
			mClickLogDic[prestigeShowTypePro.mShowType] = mAllShowType2;
		}
		// Opens the first enumerated sub-category rather than the all view. Every category has
		// one, because InitPro creates both levels together.
		IDictionaryEnumerator dicEnumer = first.mPrestigeShowType2ProDic.GetEnumerator();
		if ( dicEnumer.MoveNext() ) {
			PrestigeShowType2Pro preType2Pro = dicEnumer.Entry.Value as PrestigeShowType2Pro;
			SetCurShowType ( first, preType2Pro.mShowType2 );
		}
		Change();
	}

	private void ClickSelectBtn ( GameObject sender )
	{
		InitSelectPannel();
	}
	
	public void Change ()
	{
		HonorNum.text = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr ( AttrType.ATTR_PRESTIGE ).ToString();
	}
	
	/// <summary>
	/// Rebuilds the tree on each call. Items with tIsNeedShow of 0 are left out, and the first item
	/// seen for a category or sub-category sets its name.
	/// </summary>
	private void InitPro ()
	{
		mPrestigeShowTypeProDic.Clear();
		List<PrestigeShopPro> prestigeShopProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mPrestigeShopProList;
		int cout =  prestigeShopProList.Count;
		for ( int i = 0; i < cout; i++ ) {
			PrestigeShopPro prestigeShopPro = prestigeShopProList[i];
			if ( prestigeShopPro.tIsNeedShow == 0 ) {
				continue;
			}
			PrestigeShowTypePro prestigeShowTypePro = null;
			if ( mPrestigeShowTypeProDic.ContainsKey ( prestigeShopPro.tShowType ) ) {
				prestigeShowTypePro = mPrestigeShowTypeProDic[prestigeShopPro.tShowType];
			} else {
				prestigeShowTypePro = new PrestigeShowTypePro();
				prestigeShowTypePro.mShowType = prestigeShopPro.tShowType;
				prestigeShowTypePro.mName = prestigeShopPro.tShowTypeName;
				mPrestigeShowTypeProDic[prestigeShopPro.tShowType] = prestigeShowTypePro;
			}
			PrestigeShowType2Pro prestigeShowType2Pro = null;
			if ( prestigeShowTypePro.mPrestigeShowType2ProDic.ContainsKey ( prestigeShopPro.tShowType2 ) ) {
				prestigeShowType2Pro = prestigeShowTypePro.mPrestigeShowType2ProDic[prestigeShopPro.tShowType2];
			} else {
				prestigeShowType2Pro = new PrestigeShowType2Pro();
				prestigeShowType2Pro.mShowType2 = prestigeShopPro.tShowType2;
				prestigeShowType2Pro.mName = prestigeShopPro.tShowType2Name;
				prestigeShowTypePro.mPrestigeShowType2ProDic[prestigeShopPro.tShowType2] = prestigeShowType2Pro;
			}
			prestigeShowType2Pro.mPreStigeShopProList.Add ( prestigeShopPro );
		}
	}

	/// <summary>
	/// Closes the filter panel and hides every pooled item before refilling. A known sub-category
	/// shows just its own items; any other value shows the items of all sub-categories,
	/// concatenated in enumeration order.
	/// </summary>
	public void SetCurShowType ( PrestigeShowTypePro prestigeShowTypePro, int showType2 )
	{
		mSelectPannel.SetActive ( false );
		mCurPrestigeShowTypePro = prestigeShowTypePro;
		mCurShowType2 = showType2;
		HideGoods();
		if ( mCurPrestigeShowTypePro.mPrestigeShowType2ProDic.ContainsKey ( showType2 ) ) {
			PrestigeShowType2Pro prestigeShowType2Pro = mCurPrestigeShowTypePro.mPrestigeShowType2ProDic[showType2];
			mShowType2Lab.text = prestigeShowType2Pro.mName;
			AddGoods ( prestigeShowType2Pro );
		} else {
			mShowType2Lab.text = "全部";
			IDictionaryEnumerator enumer = mCurPrestigeShowTypePro.mPrestigeShowType2ProDic.GetEnumerator();
			List<PrestigeShopPro> allPreStigeShopProList = new List<PrestigeShopPro>();
			while ( enumer.MoveNext() ) {
				PrestigeShowType2Pro prestigeShowType2Pro = enumer.Entry.Value as PrestigeShowType2Pro;
				int cout =  prestigeShowType2Pro.mPreStigeShopProList.Count;
				for ( int i = 0; i < cout; i ++ ) {
					allPreStigeShopProList.Add ( prestigeShowType2Pro.mPreStigeShopProList[i] );
				}
			}
			int cout2 =  allPreStigeShopProList.Count;
			for ( int i = 0; i < cout2; i ++ ) {
				AddGoods ( allPreStigeShopProList );
			}
		}
		// Repositions once all items are active, then resets the scroll view so the new list
		// starts at its beginning.
		mGoodsGird.repositionNow = true;
		mUIScrollView.ResetPosition();
		IDictionaryEnumerator enumer2 = mHonorShowTypeBtnDic.GetEnumerator();
		while ( enumer2.MoveNext() ) {
			HonorShowTypeBtn btn = enumer2.Entry.Value as HonorShowTypeBtn;
			if ( btn.mPrestigeShowTypePro.mShowType == prestigeShowTypePro.mShowType ) {
				btn.Show();
			} else {
				btn.Hide();
			}
		}
		// Records the choice so that reopening the filter panel for this category checks the same
		// entry.
		mClickLogDic[prestigeShowTypePro.mShowType] = showType2;
	}

	private void HideGoods ()
	{
		int pool = mHonorObjPool.Count;
		for ( int i = 0; i < pool; i++ ) {
			GameObject obj = mHonorObjPool[i];
			obj.SetActive ( false );
		}
	}

	public void AddGoods ( PrestigeShowType2Pro prestigeShowType2Pro )
	{
		AddGoods ( prestigeShowType2Pro.mPreStigeShopProList );
	}
	/// <summary>
	/// Fills pool slots by index and creates objects only past the pool's end. A pool of 4 with 6
	/// items reuses 4 and adds 2, while a list of 2 leaves the other pooled objects hidden by
	/// HideGoods.
	/// </summary>
	private void AddGoods ( List<PrestigeShopPro> preStigeShopProList )
	{
		int cout =  preStigeShopProList.Count;
		int pool = mHonorObjPool.Count;
		for ( int i = 0; i < cout; i++ ) {
			PrestigeShopPro prestigeShopPro = preStigeShopProList[i];
			GameObject obj = null;
			if ( i >= pool ) {
				obj = NGUITools.AddChild ( mGoodsGird.gameObject, mHonorGoodsObj );
				mHonorObjPool.Add ( obj );
			} else {
				obj = mHonorObjPool[i];
			}
			obj.GetComponent<HonorGoodsBtn>().Init ( prestigeShopPro );
			obj.SetActive ( true );
		}
	}
	
	/// <summary>
	/// Rebuilds the filter list for the current category, reusing pooled entries by index and
	/// creating more past the pool's end; entries beyond the sub-category count stay hidden.
	/// </summary>
	private void InitSelectPannel ()
	{
		mSelectPannel.SetActive ( true );
		int pool =  mHonorSelectShowType2Pool.Count;
		for ( int i = 0; i < pool; i++ ) {
			mHonorSelectShowType2Pool[i].gameObject.SetActive ( false );
		}
		int index = 0;
		foreach ( int showType2 in mCurPrestigeShowTypePro.mPrestigeShowType2ProDic.Keys ) {
			PrestigeShowType2Pro prestigeShowType2Pro = mCurPrestigeShowTypePro.mPrestigeShowType2ProDic[showType2];
			HonorSelectShowType2 honorSelectShowType2 = null;
			if ( index >= pool ) {
				GameObject obj = NGUITools.AddChild ( mUIGridSelectShowType2.gameObject, mHonorShowTypeBtn );
				honorSelectShowType2 = obj.GetComponent<HonorSelectShowType2>();
				mHonorSelectShowType2Pool.Add ( honorSelectShowType2 );
			} else {
				honorSelectShowType2 = mHonorSelectShowType2Pool[index];
			}
			honorSelectShowType2.gameObject.SetActive ( true );
			honorSelectShowType2.gameObject.name = index.ToString();
			honorSelectShowType2.Init ( prestigeShowType2Pro, this );
			// The check mark goes on the remembered sub-category. This lookup needs the category
			// to have been registered in Init.
			if ( mClickLogDic[mCurPrestigeShowTypePro.mShowType] == prestigeShowType2Pro.mShowType2 ) {
				honorSelectShowType2.mHookSprite.gameObject.SetActive ( true );
			} else {
				honorSelectShowType2.mHookSprite.gameObject.SetActive ( false );
			}
			index++;
		}
		// The all entry is bound with no data, so its click selects the all value.
		mAllSelect.InitAll ( this );
		if ( mClickLogDic[mCurPrestigeShowTypePro.mShowType] == mAllShowType2 ) {
			mAllSelect.mHookSprite.gameObject.SetActive ( true );
		} else {
			mAllSelect.mHookSprite.gameObject.SetActive ( false );
		}
	}

	public void OnClickAllSelect ( GameObject sender )
	{
		SetCurShowType ( mCurPrestigeShowTypePro, mAllShowType2 );
	}
	
	void Close ( GameObject sender )
	{
		closeBtn.gameObject.SetActive ( false );
		// Hides the close button, then plays the 0.5 s down-to-up exit animation, handing it the
		// parent object and the "ShowMenu" name.
		PopViewAnimManager.PlayOut ( gameObject, PopViewInOutAnim.DownToUp, 0.5f,  transform.parent.gameObject, "ShowMenu" );
	}

	void OnEnable ()
	{
		PacketManager.OnReceiveEvent += OnReceive;
	}
	
	void OnDisable ()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}
	/// <summary>
	/// On a completed prestige purchase, refreshes the prestige total, plays a sound and shows a
	/// text tip. Each goods button updates its own price label separately.
	/// </summary>
	void OnReceive ( Opcodes protocolID )
	{
		switch ( protocolID ) {
		case Opcodes.PRESTIGE_SHOP_BUY:
			Change();
			AudioManager.Instance.PlayAudio( 1000 );
			GlobalModule.Instance.ShowTextTips ( "购买成功" );
			break;
		}
	}
}
