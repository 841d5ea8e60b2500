/*
 * Popup for choosing how many of one bag item to use, kept between 1 and a per-item maximum. Init
 * fills the labels and sets the slot and limit that the buttons then use. Confirm sends a use
 * request for the chosen count. While enabled, the panel listens for incoming packets and closes
 * itself when a KIT_BAG_ITEM_USE one arrives.
 */
using UnityEngine;

public class UseManager : MonoBehaviour {
	public UISprite Pic;
	public UILabel Name;
	public UILabel BagNum;
	public UILabel Num;
	public GameObject Minus;
	public GameObject Add;
	public GameObject Max;
	public GameObject Confirm;
	public GameObject Back;
	int number;// 当前选择的使用数量
	int maxNum;// 最大允许使用的数量
	BagSlot slot;

	void Start () {
		UIEventListener.Get(Minus).onClick = MinFunc;
		UIEventListener.Get(Add).onClick = AddFunc;
		UIEventListener.Get(Max).onClick = MaxFunc;
		UIEventListener.Get(Confirm).onClick = ConfirmFunc;
		UIEventListener.Get(Back).onClick = Close;
	}

	void Close(GameObject go){
		PopViewManager.ClosePopPanel (gameObject);
	}

	void ConfirmFunc(GameObject go){
		Singleton<SendPacket>.Instance.KIT_BAG_ITEM_USE (slot.iCard.GetTableType (), slot.iCard.GetId (), number);
	}

	void MaxFunc(GameObject go){
		number = maxNum;
		SetNum ();
	}

	void AddFunc(GameObject go){
		number++;
		// Caps at maxNum; with maxNum 5, pressing Add at 5 gives 6, then back to 5.
		if(number>=maxNum){
			number = maxNum;
		}
		SetNum ();
	}

	void MinFunc(GameObject go){
		number--;
		// Floor is 1, so Minus at 1 stays 1.
		if(number<=1){
			number = 1;
		}
		SetNum ();
	}




	public void Init(BagSlot slot){
		this.slot = slot;
		BagNum.text = slot.num.ToString ();
		KitBagAtlasManager.Instance.SetSprite (Pic,slot.icon.spriteName);
		Pic.spriteName = slot.icon.spriteName;
		Name.text = slot.slotName;
		// Each Init restarts the count at 1.
		number = 1;
		maxNum = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsUseMax (slot.iCard);
		SetNum ();
	}

	void SetNum(){
		Num.text = number.ToString ();
	}

	/// <summary>
	/// set使用数量，根据总数和背包最大数量来显示数量，如果数量为0，则置1
	/// </summary>
	public void ValidateInput(){
		Debuger.LogError ("validate");
		UIInput inputNum = Num.gameObject.GetComponent<UIInput> ();
		// Non-numeric text becomes 1; "12" with maxNum 5 becomes 5 and is written back to the
		// input.
		if(!int.TryParse (inputNum.value, out number)){
			number = 1;
		}
		if(number<=1){
			number = 1;
		}
		if(number>=maxNum){
			number = maxNum;
		}
		inputNum.value = number.ToString ();
	}



	void OnEnable(){
		// Subscribing only while enabled means a hidden panel ignores replies.
		PacketManager.OnReceiveEvent += OnReceive;
	}

	void OnDisable(){
		PacketManager.OnReceiveEvent -= OnReceive;
	}

	void OnReceive(Opcodes opCode){
		switch (opCode) {
		// Any packet with this opcode closes the panel; other opcodes are ignored.
		case Opcodes.KIT_BAG_ITEM_USE:
			Close (null);
			break;
		}
	}
}
