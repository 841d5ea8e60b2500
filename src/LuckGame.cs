/*
 * Lucky box draw panel in which a box marker hops around the reward sprites in spriteList. It
 * speeds up, keeps a steady pace, then slows to the slot the server picked. Init fills the panel
 * for one box, and ClickStartBtn checks for a key and sends ITEM_BOX_OPEN. The reply reaches
 * OnReceive while the panel is enabled and calls StartGame, which chains NextPoint coroutines, one
 * per hop. Each hop waits currentSpeed seconds, so the speed fields hold delays, and smaller means
 * faster.
 */
using UnityEngine;
using System.Collections;
public class LuckGame:MonoBehaviour{

	public UITexture chestTexture;
	public UILabel chestName;
	public GameObject startBtn;
	public UISprite[] spriteList;
	public UITexture box;
	public Transform root;
    //总共多少个精灵
	private int count;
	//结束的位置
    public int endPoint;
    //加速阶段时间
    private float accTime;
    //减速阶段时间
	private float descTime;
    //加速度
	private float a;
    //减速度
	private float b;
    //总共经过几个点
	private int totalCount;
    //当前位置
	private int currentPos;
	//最快速度
    private float maxV;
	//是否开始
    private bool isStart;

    private ItemBoxShowData mItemBoxShowData;

    private GameObject mOutBox;

    public GameObject mCloseBtn;

    public GameObject AddBtn;

    public UILabel hasGetItemLab;
    public UILabel ruleLab;
    public UILabel keyNumLab;

    private ICard card;

    //开始时间
    public float totalTime = 5;
	//加速阶段圈数
	public int r = 5;

    //开始的速度
    private float startSpeed;
    //最大速度
    private float maxSpeed;
    //加速阶段个数
    private int accCount;

    //当前速度
    private float currentSpeed;

    //减速阶段
    private int descCount;
    //停留次数
    private int stayCount;
    //结束位置
    private int lastEndPos;
	
	void Start () {
        totalTime = 1f;
        startSpeed = 0.1f;
        maxSpeed = 0.01f;
        accTime = 0.5f;
        descTime = 2f;
        accCount = 10;
        descCount = 20;
        UIEventListener.Get(startBtn).onClick = ClickStartBtn;
        UIEventListener.Get(AddBtn).onClick = BuyKey;

        UIEventListener.Get(mCloseBtn).onClick = Close;
		count=spriteList.Length;
		r = 5;
        // Chosen so that the accCount accelerating delays startSpeed, startSpeed+a, ... sum to
        // accTime: 2*(0.5-0.1*10)/(10*9) ≈ -0.0111, so the delay shrinks by about 0.011 s per hop.
        a = 2f * (accTime - startSpeed * accCount) / (accCount * (accCount - 1));
	}
    void OnEnable() {
        // Subscribed only while enabled, so a hidden panel ignores packet events.
        PacketManager.OnReceiveEvent += OnReceive;
    }
    void OnDisable() {
        PacketManager.OnReceiveEvent -= OnReceive;
    }
    private void OnReceive(Opcodes opCode) {

        switch (opCode) {
            case Opcodes.ITEM_BOX_OPEN:
                int endIndex = Singleton<UserDataManager>.Instance.mItemBoxDataManager.mItemBoxOpenMsg.mBoxIndex;
				
				StartGame(endIndex);
                
                break;
            case Opcodes.SHOP_BUY:
                // A completed shop purchase, such as a key bought through BuyKey, refreshes the
                // key and reward labels.
                Change();
                break;
            default:
                break;
        }
    }

    public void Init(ItemBoxShowData itemBoxShowData, GameObject outBox) {
        mItemBoxShowData = itemBoxShowData;
        card = itemBoxShowData.mItemBoxPro.mNeedKitPro;
        chestTexture.mainTexture = Resources.Load("LuckBox/" + mItemBoxShowData.mItemBoxPro.tImg) as Texture;
        chestName.text = mItemBoxShowData.mItemBoxPro.tName;
        gameObject.SetActive(true);
        mOutBox = outBox;
        ruleLab.text = mItemBoxShowData.GetRule();
        //各个宝箱所含的物品信息
        int index = 0;
        foreach (ItemBoxRewardPro itemBoxRewardPro in mItemBoxShowData.mItemBoxPro.mItemBoxRewardPro) {
            if (index >= spriteList.Length) {
                continue;
            }
            spriteList[index++].GetComponent<ItemBase>().InitBase(itemBoxRewardPro.mRewardGoodPro.mCard);
        }

        Change();
    }

    //改变
    public void Change() {
        hasGetItemLab.text = mItemBoxShowData.GetHasGetItemStr();
        keyNumLab.text = mItemBoxShowData.GetRemainKeyStr();
    }

    public void Close(GameObject sender){
        if (isStart) {
            StopAllCoroutines();
            // Stopping mid-run reduces currentPos to a slot index and keeps it as lastEndPos, so
            // the next run starts where the box stopped.
            currentPos = currentPos % count;
            lastEndPos = currentPos;
            isStart = false;
            Change();
        }
        gameObject.SetActive(false);
        mOutBox.SetActive(true);
    }
	private IEnumerator NextPoint(float time){
        //到达下一个点的延时
		yield return new WaitForSeconds(time);
		currentPos++;
        //改变箱子位置
		box.transform.localPosition=spriteList[currentPos%count].transform.localPosition;
        //游戏是否结束
		if(currentPos>=totalCount-1){
			startBtn.GetComponent<UIButton>().isEnabled=true;
			int temp=currentPos%count;
			currentPos=temp;
            //数据发生改变
            Change();
			isStart=false;
			lastEndPos = currentPos;
		}
		else{
            //加速阶段
            if (currentPos < accCount + lastEndPos)
            {
                //加速度
                currentSpeed += a;
            }
		    //减速阶段
			else if(currentPos>totalCount-descCount){
                currentSpeed += b;
			}

            // Once the shrinking delay drops below zero, after roughly ten hops since 0.1 -
            // 10*0.0111 is negative, it is held at maxSpeed (0.01 s).
            if (currentSpeed < 0)
            {
                currentSpeed = maxSpeed;
            }
            StartCoroutine(NextPoint(currentSpeed));
		}
	}
	/// <summary>
	/// totalCount is an absolute hop count of (r-1) laps plus endIndex, and the run stops when
	/// currentPos reaches totalCount-1. For example, count 12 and endIndex 3 give 51, and the box
	/// rests on slot 50 % 12 = 2.
	/// </summary>
	private void StartGame(int endIndex){
		//减速阶段结束位置
        int endPos = endIndex;
        //通过整个过程的点数
        totalCount = (r - 1) * count + endPos;
        //加速阶段结束速度
        float v = startSpeed + (accCount-1) * a;
        // Mirrors a: descCount delays growing from maxSpeed by b sum to descTime,
        // 2*(2-0.01*20)/(20*19) ≈ 0.0095, so the last hop waits about 0.19 s.
        b = 2f * (descTime - maxSpeed * descCount) / (descCount * (descCount - 1));
		//初始化流星位置
		box.transform.localPosition=spriteList[currentPos].transform.localPosition;

        float temp = startSpeed;
        currentSpeed = startSpeed;
		StartCoroutine(NextPoint(temp));
		startBtn.GetComponent<UIButton>().isEnabled = true;
	}
	public void ClickStartBtn(GameObject sender)
	{
        // isStart blocks repeat clicks until the run ends or Close runs; the lambda passed to
        // IsRequestEnough re-enters this method.
        if (!isStart && GlobalModule.Instance.IsRequestEnough(mItemBoxShowData.mItemBoxPro.mNeedKitPro, 1, () => { ClickStartBtn(this.gameObject); })) {
            isStart = true;
            Singleton<SendPacket>.Instance.ITEM_BOX_OPEN(mItemBoxShowData.mItemBoxPro.tId);
        }
    }

    /// <summary>
    /// 购买抽奖的钥匙
    /// </summary>
    private void BuyKey(GameObject sender) {
        // Matches the quick-buy entry whose goods id is the key card's id; with no match or no
        // shop entry, nothing opens.
        QuickBuyPro quickBuyPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mQuickBuyProList.Find(o => o.tGoodsId == card.GetId());

        if (quickBuyPro != null && null != quickBuyPro.mShopPro) {
            //在这批商品中找到了;
            ShopShowData shopShowData = Singleton<UserDataManager>.Instance.mShopDataManager.CreateShopShowData(quickBuyPro.mShopPro);
            if (shopShowData != null) {
                (PopViewManager.CreatePopPanel("Lobby/BuyEnsurePanel") as GameObject).GetComponent<BuyManager>().Init(shopShowData);
            }
        }
    }
}
