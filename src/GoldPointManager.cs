/*
 * Runs the gold exchange panel, where gold buys silver or another attribute, together with its
 * confirmation dialog and purchase history. GoldPointManager finds the next purchase row in
 * mGoldExchangeNumProList from exchangeData.tBuyNum, checks how many purchases the VIP level
 * allows, and passes a batch size to EnsureGoldPoint. EnsureGoldPoint totals the cost and yield
 * and sends GOLD_EXCHANGE_BUY. On the reply, GoldPointManager refreshes its labels, and GetResult
 * adds one GoldPointHistoryElem for each purchase made since lastBuyNum. The dialog is shown and
 * hidden through its panel alpha instead of being deactivated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EnsureGoldPoint:MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel costCountLabel;
    public UILabel getCountLabel;
    public UISprite getTypeSprite;
    /// <summary>
    /// Sum of tCostGold over the rows Init priced; EnsureUse checks it against the player's gold.
    /// </summary>
    private int totalCostGold;
    private int buyCount;
    public GameObject ensureBtn;
    public GameObject quitBtn;
    public GameObject background;
    private GoldExchangeData exchangeData;
    private UIPanel mPanel;
    void Awake()
    {
        mPanel = GetComponent<UIPanel>();
    }
    void Start()
    {
        UIEventListener.Get(ensureBtn).onClick += EnsureUse;
        UIEventListener.Get(quitBtn).onClick += QuitUse;
        UIEventListener.Get(background).onClick += QuitUse;

    }

    public void Init(GoldExchangeData exchangeData, int count)
    {
        buyCount = count;
        // Init makes the dialog visible by alpha; EnsureUse and QuitUse hide it the same way.
        mPanel.alpha = 1f;
        this.exchangeData = exchangeData;
        string titleFormat = "连续使用[D9D919]{0}[-]次点金手";
        var tPro = UserDataManager.Instance.downLoadDataManager.mGoldExchangeProDic[exchangeData.tGoldExchangeProId];
        titleLabel.text = string.Format(titleFormat, count);
        if (tPro.tUserAttrId == 3)
        {
            getTypeSprite.spriteName = "biaozi001";
        }
        else
        {
            getTypeSprite.spriteName = "biaozi03";
        }
        getTypeSprite.MakePixelPerfect();
        int getCount = 0;
        totalCostGold = 0;
        // Prices purchases tBuyNum+1 through tBuyNum+count. With tBuyNum 4 and count 3 it sums
        // rows 5, 6 and 7, and each gain is computed for the player's level and that row's
        // purchase number.
        for (int i = 1; i <= count; i++)
        {
            var numPro = UserDataManager.Instance.downLoadDataManager.mGoldExchangeNumProList.Find(o => o.tGoldExchangeProId == exchangeData.tGoldExchangeProId && o.tBuyNum == exchangeData.tBuyNum + i);
            totalCostGold += numPro.tCostGold;
            getCount += numPro.goldExchangePro.GetNum(UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV), numPro.tBuyNum);
        }
        costCountLabel.text = "x" + totalCostGold;
        getCountLabel.text = "x" + getCount;
    }

    void EnsureUse(GameObject sender)
    {
        if (GlobalModule.Instance.IsGoldEnough(totalCostGold))
        {
            // Only the product id and count are sent. If gold is short, nothing is sent and the
            // dialog stays open.
            Singleton<SendPacket>.Instance.GOLD_EXCHANGE_BUY(exchangeData.tGoldExchangeProId, buyCount);
            mPanel.alpha = 0f;
        }
    }

    void QuitUse(GameObject sender)
    {
        mPanel.alpha = 0f;
    }
}

public class GoldPointHistoryElem : MonoBehaviour
{
    public UILabel usedGoldNumLabel;
    public UISprite getTypeSprite;
    public UILabel getNumLabel;

    void Start()
    {
    }

    /// <summary>
    /// Renders one finished purchase: gold spent, the amount gained at the current level, and the
    /// icon for the gained attribute, chosen by the same rule as EnsureGoldPoint.
    /// </summary>
    public void Init(GoldExchangeNumPro numPro, GoldExchangeData exchangeData)
    {
        usedGoldNumLabel.text = numPro.tCostGold.ToString();
        getNumLabel.text = numPro.goldExchangePro.GetNum(UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV), numPro.tBuyNum).ToString();
        if (numPro.goldExchangePro.tUserAttrId == 3)
        {
            getTypeSprite.spriteName = "biaozi001";
        }
        else
        {
            getTypeSprite.spriteName = "biaozi03";
        }
        getTypeSprite.MakePixelPerfect();
    }
}

public class GoldPointManager:MonoBehaviour
{
    public UISprite typeSprite;
    public UILabel nameLabel;
    private UISprite nameSprite;
    public UILabel canUsedTimeLabel;
    public UILabel desciptionLabel;
    public UILabel needGold;
    public UISprite getTypeSprite;
    public UILabel getNumLabel;
    public GameObject useBtn;
    public GameObject multiUseBtn;
    public GameObject closeBtn;
    public UIPanel historyPanel;
    public EnsureGoldPoint ensureGoldPoint;
    private GoldExchangeData exchangeData;
    private UIScrollView scrollView;
    public GameObject historyElemPrefab;
    /// <summary>
    /// Holds the history rows in creation order, capped at 10 by GetOnePoint, which reuses the
    /// oldest first.
    /// </summary>
    Queue<GoldPointHistoryElem> historyQueue = new Queue<GoldPointHistoryElem>();
    public UIGrid historyGrid;
    AttrType goldPointType;
    GoldExchangeNumPro goldExchangeNumPro;
    /// <summary>
    /// The tBuyNum as of the last Init or the last finished GetResult; purchases above it are the
    /// ones still to show in the history.
    /// </summary>
    int lastBuyNum;
    void Awake()
    {
        scrollView = historyPanel.GetComponent<UIScrollView>();
        nameSprite = nameLabel.transform.parent.GetComponent<UISprite>();
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(useBtn).onClick += EnsureGetOne;
        UIEventListener.Get(multiUseBtn).onClick += EnsureGetMulti;
        UIEventListener.Get(closeBtn).onClick += CLose;
    }

    public void Init(AttrType goldPointType)
    {
        var panel = gameObject.GetComponent<UIPanel>();
        // Stacks the panels: this one at the next free depth, history one above it, and the
        // confirmation two above, hidden by alpha.
        panel.depth = UIPanel.nextUnusedDepth;
        historyPanel.depth = panel.depth + 1;
        var ensurePanel = ensureGoldPoint.GetComponent<UIPanel>();
        ensurePanel.depth = historyPanel.depth + 1;
        ensurePanel.alpha = 0f;
        this.goldPointType = goldPointType;
        if (!UserDataManager.Instance.mGoldExchangeDataManager.mGoldExchangeDataDic.ContainsKey((int)goldPointType))
        {
            // With no saved record for this type, starts from a fresh record with zero purchases
            // whose product id is the type's int value.
            exchangeData = new GoldExchangeData();
            exchangeData.tBuyNum = 0;
            exchangeData.tGoldExchangeProId = (int)goldPointType;
        }
        else
        {
            exchangeData = UserDataManager.Instance.mGoldExchangeDataManager.mGoldExchangeDataDic[(int)goldPointType];
            
        }
        lastBuyNum = exchangeData.tBuyNum;
        if (goldPointType == AttrType.ATTR_SILVER)
        {
            getTypeSprite.spriteName = "biaozi001";
            nameSprite.spriteName = "biaozi001";
            desciptionLabel.text = "用少量的元宝兑换大量的银两";
            nameLabel.text = "点金手";
        }
        else
        {
            getTypeSprite.spriteName = "biaozi03";
            nameSprite.spriteName = "biaozi03";
            desciptionLabel.text = "用少量的元宝兑换大量的战功";
            nameLabel.text = "点战功";
        }
        getTypeSprite.MakePixelPerfect();
        nameSprite.MakePixelPerfect();
        InfoChange();
        
    }

    void InfoChange()
    {
        // The next purchase is the row numbered tBuyNum + 1; if no such row exists, the cost and
        // gain labels keep their old text.
        goldExchangeNumPro = UserDataManager.Instance.downLoadDataManager.mGoldExchangeNumProList.Find(o => o.tGoldExchangeProId == (int)goldPointType && o.tBuyNum == exchangeData.tBuyNum + 1);
        if (goldExchangeNumPro != null)
        {
            needGold.text = goldExchangeNumPro.tCostGold.ToString();
            getNumLabel.text = goldExchangeNumPro.goldExchangePro.GetNum(UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV), exchangeData.tBuyNum + 1).ToString();
        }
        int vipLv = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV);
        // The daily limit counts the rows the VIP level allows: 10 such rows with 3 purchases made
        // shows 7/10.
        var list = UserDataManager.Instance.downLoadDataManager.mGoldExchangeNumProList.FindAll(o => o.tGoldExchangeProId == (int)goldPointType && o.tNeedVipLv <= vipLv);
        canUsedTimeLabel.text = string.Format("今日可用{0}/{1}", list.Count - exchangeData.tBuyNum, list.Count);
        
        
    }

    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.GOLD_EXCHANGE_BUY:
                InfoChange();
                // InfoChange runs first, then GetResult adds each new purchase to the history.
                StartCoroutine(GetResult());
                break;
        }
    }

    void EnsureGetOne(GameObject sender)
    {
		int vipLv = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV);
		var kkk = UserDataManager.Instance.downLoadDataManager.mGoldExchangeNumProList.FindAll(o => o.tGoldExchangeProId == (int)goldPointType && o.tNeedVipLv <= vipLv);
		// Stops when allowed rows minus purchases is zero or less, which means no purchase is left
		// at this VIP level.
		if((kkk.Count-exchangeData.tBuyNum)<=0)
		{
			GlobalModule.Instance.ShowTextTips("点金次数不足！请提升您的VIP等级");
			return;
		}
        ensureGoldPoint.Init(exchangeData, 1);
    }

    void EnsureGetMulti(GameObject sender)
    {
		int vipLv = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV);
		var kkk = UserDataManager.Instance.downLoadDataManager.mGoldExchangeNumProList.FindAll(o => o.tGoldExchangeProId == (int)goldPointType && o.tNeedVipLv <= vipLv);
		if((kkk.Count-exchangeData.tBuyNum)<=0)
		{
			GlobalModule.Instance.ShowTextTips("点金次数不足！请提升您的VIP等级");
			return;
		}

        goldExchangeNumPro = UserDataManager.Instance.downLoadDataManager.mGoldExchangeNumProList.Find(o => o.tGoldExchangeProId == (int)goldPointType && o.tBuyNum == exchangeData.tBuyNum + 1);
        // The batch size is the number of allowed rows from the next purchase onward that cost the
        // same as that purchase. For example, at tBuyNum 4, if rows 5–8 cost 20 and later rows
        // cost more, the batch is 4.
        var list = UserDataManager.Instance.downLoadDataManager.mGoldExchangeNumProList.FindAll(o => o.tGoldExchangeProId == exchangeData.tGoldExchangeProId && o.tNeedVipLv <= UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV) && o.tCostGold == goldExchangeNumPro.tCostGold && o.tBuyNum >= goldExchangeNumPro.tBuyNum);
        ensureGoldPoint.Init(exchangeData, list.Count);
    }

    IEnumerator GetResult()
    {
        // Waits 0.5 s between rows so the purchases appear one after another; lastBuyNum moves up
        // only after the loop ends.
        for (int i = lastBuyNum + 1; i <= exchangeData.tBuyNum; i++)
        {
            GoldExchangeNumPro tmp = UserDataManager.Instance.downLoadDataManager.mGoldExchangeNumProList.Find(o => o.tGoldExchangeProId == (int)goldPointType && o.tBuyNum == i);
            GetOnePoint(tmp);
            yield return new WaitForSeconds(0.5f);
        }
        lastBuyNum = exchangeData.tBuyNum;
    }

    void GetOnePoint(GoldExchangeNumPro numPro)
    {
        GoldPointHistoryElem elem;
        // With fewer than 10 rows a new child of the grid is created. Otherwise the oldest row is
        // dequeued and reused, which moves it to the back of the queue.
        if (historyQueue.Count < 10)
        {

            GameObject elemObj = NGUITools.AddChild(historyGrid.gameObject, historyElemPrefab);
            elem = elemObj.GetComponent<GoldPointHistoryElem>();
        }
        else
        {
            elem = historyQueue.Dequeue();
        }
        elem.Init(numPro, exchangeData);
        // Zero-padded to seven digits so that names compare in purchase order as text: 12 becomes
        // 0000012, which comes after 0000009.
        elem.name = numPro.tBuyNum.ToString("0000000");
        historyQueue.Enqueue(elem);
        historyGrid.Reposition();
        // Once there are more than 3 rows, the scroll view springs to the newest one.
        if (historyQueue.Count > 3)
        {
            StartCoroutine(SpringPos(elem.gameObject));
        }
    }

    IEnumerator SpringPos(GameObject obj)
    {
        // Waits one frame so the grid's Reposition has placed obj before its position is read.
        yield return null;
        GameObject go = historyPanel.cachedGameObject;
        Vector3[] corners = historyPanel.worldCorners;

        // Figure out the difference between the chosen child and the panel's center in local coordinates
        Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;
        // The target point is the panel's horizontal centre, a third of the way up from its bottom
        // edge: with bottom 0 and top 300, y is 100.
        panelCenter = new Vector3((corners[0].x + corners[2].x) * 0.5f, (2 * corners[0].y / 3 + corners[2].y / 3));
        Vector3 cp = historyPanel.transform.InverseTransformPoint(obj.transform.position);
        Vector3 cc = historyPanel.transform.InverseTransformPoint(panelCenter);

        // Offset this value by the difference
        Vector3 localOffset = cp - cc;

        // Shifts the panel by the offset between obj and that point so obj ends up there, with
        // spring strength 7.
        SpringPanel.Begin(go, historyPanel.transform.localPosition - localOffset, 7f);
    }
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void CLose(GameObject sender)
    {
        PopViewManager.CloseSecondPopPanel(gameObject);
    }
    
    

    
}
