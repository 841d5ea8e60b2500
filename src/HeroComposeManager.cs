/*
 * Shows a pop-up for composing a hero from its chip item, with the current and required chip
 * counts, and sends a use request for one item when confirmed. When the server acknowledges the
 * use, the pop-up closes itself and opens the hero reward pop-up for the same item. Replies are
 * handled only while it is enabled.
 */
using UnityEngine;

public class HeroComposeManager : MonoBehaviour {
    public UISprite itemPic;
    public UILabel itemText;
    public UISprite heroPic;
    public UISprite heroType;
    public UISprite heroKind;
    public UISprite back;
    public UIButton confirmBtn;
    public UILabel heroName;
    private ItemData itemData;
    public void Init(ItemData data)
    {
        this.itemData = data;
        this.itemPic.spriteName = data.mItemPro.tImg;
        // For example, 8 chips owned out of 10 needed reads "8/10 " followed by the item name.
        this.itemText.text = data.tNum + "/" + data.mItemPro.tNeedChipNum + " " + data.mItemPro.tName;
        HeroPro hero = data.mItemPro.mHeroPro;
        heroPic.spriteName = hero.tImgName;
        heroType.spriteName = hero.RankerTypeName;
        heroKind.spriteName = hero.tColorTypeImg;
        heroName.text = hero.tName;
    }
	// Use this for initialization
	void Start () {
        UIEventListener.Get(back.gameObject).onClick = Close;
        UIEventListener.Get(confirmBtn.gameObject).onClick = Confirm;
	}

    void Confirm(GameObject go)
    {
        // Requests use of one unit of the stored item; the result arrives later through OnReceive.
        Singleton<SendPacket>.Instance.KIT_BAG_ITEM_USE(itemData.GetTableType(), itemData.GetId(), 1);
    }
    void Close(GameObject go)
    {
        AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonCloseAudio);//音效处理
        PopViewManager. ClosePopPanel(gameObject);
    }
    #region 订阅服务器消息
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }
    private void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.KIT_BAG_ITEM_USE:
                // Any KIT_BAG_ITEM_USE reply received while this pop-up is enabled closes it and
                // shows the hero from the stored item.
                PopViewManager.ClosePopPanel(gameObject);//关闭当前界面
                GameObject go = PopViewManager.CreatePopPanel("Lobby/GetHeroPop");
                GetHeroManager script = go.GetComponent<GetHeroManager>();
                script.Init(itemData);
                break;
        }
    }
    #endregion
}
