/*
 * Lucky box screen. Start builds one GoldBoxScript tile per lucky box record into the grid. Reward
 * packets open the chest panel using the box, currency flag, price and draw mode held in the
 * public fields. ClickAgainBtn repeats the draw, single or ten, after checking that the player can
 * pay.
 */
using UnityEngine;
using System.Collections.Generic;

public class WineManager : MonoBehaviour {

    public GameObject box = null;

    public UIGrid gird = null;

    public GameObject chostPanel = null;

    public GameObject closeBtn = null;

    public ChostScript chostScript = null;

    public bool gold = false;

    public int price = 0;

    public bool one = false;

    public WineManager mWineManager = null;

    public LuckyBoxData mLuckBoxPro = null;

    private GoldBoxScript mCommoScript = null;
	// Use this for initialization
	void Start () {

        UIEventListener.Get(closeBtn).onClick = Getclose;

        Init();
	}

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.LUCKY_BOX_GET_REWARD_ONE:
                chostPanel.SetActive(true);
                // Single and ten draws open the same chest panel; ChostScript receives the one
                // flag that tells them apart.
                chostScript.Init(mLuckBoxPro, gold, price, one);
                break;
            case Opcodes.LUCKY_BOX_GET_REWARD_TEN:
                chostPanel.SetActive(true);
                chostScript.Init(mLuckBoxPro, gold, price, one);
                break;
            default:break;
        }
    }

    private void Init()
    {
        Dictionary<int, LuckyBoxData> mLuckyBoxPro = UserDataManager.Instance.mLuckyBoxDataManager.mLuckyBoxDataDic;
        foreach (LuckyBoxData item in mLuckyBoxPro.Values)
        {
            GameObject g = Instantiate(box) as GameObject;

            mCommoScript = g.GetComponent<GoldBoxScript>();

            // Each tile is handed mWineManager rather than this instance.
            mCommoScript.Init(item, mWineManager);

            g.transform.parent = gird.transform;

            g.transform.localPosition = Vector3.zero;

            g.transform.localScale = box.transform.localScale;

            // Set inside the loop; either way, the grid lays out all the tiles on its next update.
            gird.GetComponent<UIGrid>().repositionNow = true;
        }
	}

    public void ClickAgainBtn()
    {
        // Single draws take the currency from the box's own attribute, gold or else silver, while
        // ten draws use the gold field instead. With one=false and gold=true, GetPriceTen is
        // checked against gold before the ten-draw request is sent.
        if (one == true)
        {
            if (mLuckBoxPro.mLuckyBoxPro.mUserAttrPro.tId == AttrType.ATTR_GOLD)
            {
                if (GlobalModule.Instance.IsGoldEnough(mLuckBoxPro.GetPriceOne()))
                {
                    Singleton<SendPacket>.Instance.LUCKY_BOX_GET_REWARD_ONE(mLuckBoxPro.mLuckyBoxPro.tId);
                }
            }else
            {
                if(GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER, mLuckBoxPro.GetPriceOne()))
                {
                    Singleton<SendPacket>.Instance.LUCKY_BOX_GET_REWARD_ONE(mLuckBoxPro.mLuckyBoxPro.tId);
                }
            }
        }
        else
        {
            if (gold == true)
            {
                if (GlobalModule.Instance.IsGoldEnough(mLuckBoxPro.GetPriceTen()))
                {
                    Singleton<SendPacket>.Instance.LUCKY_BOX_GET_REWARD_TEN(mLuckBoxPro.mLuckyBoxPro.tId);
                }

            }
            else
            {
                if(GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER, mLuckBoxPro.GetPriceTen()))
                {
                    Singleton<SendPacket>.Instance.LUCKY_BOX_GET_REWARD_TEN(mLuckBoxPro.mLuckyBoxPro.tId);
                }
            }
        }
    }

    private void Getclose(GameObject sender)
    {
        // Closes through PopViewManager rather than just hiding.
        PopViewManager.ClosePopPanel(gameObject);
    }
}
