/*
 * Shows the three gem slots of a piece of equipment and opens the gem compose panel when the
 * button is pressed. Init hands slot data and slot types 1–3 to GemPosition entries 0–2 and stores
 * the equipment. OnReceive reuses the stored equipment to redraw the slots after a successful gem
 * insert.
 */
using UnityEngine;

public class NewEquip_Gem : MonoBehaviour {

    public Gem_Position[] GemPosition;

    private EquipData data;

    public GameObject btn;

    public EquipmentManager manager;

	// Use this for initialization
	void Start () {
        UIEventListener.Get(btn).onClick = Click;
	}

    void Click(GameObject go) {

        PopViewManager.ClosePopPanel(manager.gameObject);
        PopViewManager.CreatePopPanel("Lobby/GemCompose");

        HeroShowManger.instance.gameObject.SetActive(false);
    }

    public void Init(EquipData data)
    {
        // Stored for OnReceive, so Init must run before an EQUIP_ADD_GEM reply arrives; data needs
        // at least three slot entries.
        this.data = data;

		GemPosition [0].equipSlotData = data.mEquipSlotDataList [0];
		GemPosition [0].slotType = data.mEquipPro.tGemId1Type1;
		GemPosition [0].Init();

		GemPosition [1].equipSlotData = data.mEquipSlotDataList [1];
		GemPosition [1].slotType = data.mEquipPro.tGemId1Type2;
		GemPosition [1].Init();

		GemPosition [2].equipSlotData = data.mEquipSlotDataList [2];
		GemPosition [2].slotType = data.mEquipPro.tGemId1Type3;
		GemPosition [2].Init();
    }

    void OnEnable ()
	{
		PacketManager.OnReceiveEvent += OnReceive;
	}
	
	void OnDisable ()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}

    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.EQUIP_ADD_GEM:

                GlobalModule.Instance.ShowTextTips("宝石镶嵌成功");

                Init(data);

                HeroShowManger.instance.InitHeroDetail();

                break;
        }
    }

}
