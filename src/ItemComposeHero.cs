/*
 * Lists every colour variant of a hero that a chip item can compose into, one HeroComposePosition
 * row per entry in the item's chip cost table. Each row writes the chosen hero into getHero before
 * sending its request. When the server confirms a chip use, this pop-up shows the obtained hero,
 * closes itself and rebuilds the open bag window.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemComposeHero : MonoBehaviour
{
    public GameObject prefab;
	public UISprite background;
    public UIGrid grid;
    /// <summary>
    /// Set by the row that was pressed; read when the compose reply arrives.
    /// </summary>
    public HeroPro getHero;
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(background.gameObject).onClick=Close;
	}
	
	void Close(GameObject go)
	{
		PopViewManager.ClosePopPanel(gameObject);
	}
    internal void Init(ItemData itemData)
    {
        Dictionary<HeroColorTypeEnum, HeroChipPro> dic = itemData.mItemPro.mHeroNamePro.mChipCostList;
        foreach (KeyValuePair<HeroColorTypeEnum, HeroChipPro> pair in dic)
        {
            // Rows are added to the grid on each call, not replaced.
            GameObject go = NGUITools.AddChild(grid.gameObject, prefab);
            HeroComposePosition script = go.GetComponent<HeroComposePosition>();
            script.Init(pair.Value, itemData);
            // The back link lets a row record its hero on this panel.
            script.manager = this;

        }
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
            case Opcodes.KIT_BAG_CHIP_USE:
                GameObject go = PopViewManager.CreatePopPanel("Lobby/GetHeroPop");
                GetHeroManager script = go.GetComponent<GetHeroManager>();
                // The reward pop-up is created before this one closes.
                script.Init(getHero);
                PopViewManager.ClosePopPanel(this.gameObject);
                // Relies on a bag window being registered in BagManager.instance to rebuild its
                // slots.
                BagManager.instance.RefeshBag();
                break;
        }
    }
    #endregion
}
