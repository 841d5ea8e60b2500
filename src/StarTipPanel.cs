/*
 * Tip panel for one star soul. Init fills the icon, name, effect texts and cost slots from a
 * StarSoulPro and shows current stamina, and the compose button sends a compose request for the
 * stored id. Packet replies drive the rest: a compose reply closes the panel and opens a success
 * popup for the same soul, and a sweep reply opens the sweep results and reruns Init to refresh
 * the costs. ShowChoose slides the tip aside and lists the gates that drop an item.
 */
using UnityEngine;

public class StarTipPanel : MonoBehaviour {

    public UISprite sprite;
    public UILabel SoulName;
    public UILabel[] EffectLabel;
    public StarSoulNeed[] SoulEffect;
    public GameObject ComposeBtn;
    public GameObject back;

    public GameObject tip;
    public GameObject choose;
    public UIGrid grid;
    public GameObject prefab;

    public UILabel tili;

    public UILabel chapterName;


    private int id;
    private StarSoulPro starSoulPro;

    void Start () {
        UIEventListener.Get(back).onClick = Close;
        UIEventListener.Get(ComposeBtn).onClick = Compose;
    }

    private void Compose(GameObject go) {
        Singleton<SendPacket>.Instance.STAR_SOUL_COMPOSE(id);
    }

    private void Close(GameObject go) {
        gameObject.SetActive(false);
    
    }



    internal void Init(StarSoulPro pro,int id)
    {
        // The tip is snapped back to its start, so a new Init never opens with the gate list slid
        // out.
        tip.GetComponent<TweenPosition>().ResetToBeginning();
        choose.SetActive(false);
        this.id = id;
        starSoulPro = pro;
        sprite.spriteName=pro.tImg;
        SoulName.text = pro.tName;
        // The loop is driven by EffectLabel, so pro.tEffectList needs at least as many entries as
        // there are labels.
        for (int i = 0; i < EffectLabel.Length; i++) {
            EffectLabel[i].text=pro.tEffectList[i].tDesc;
        
        }
        int j = 0;
        // Cost items fill the slots in dictionary order, so there must be no more cost items than
        // SoulEffect slots.
        foreach (var temp in pro.CostItemDic) {
            SoulEffect[j++].Init(temp.Key,temp.Value );
        }

        for (int i = 0; i < SoulEffect.Length; i++) {
            SoulEffect[i].Select(false);
        }

        InitTili();
    }

    /// <summary>
    /// 初始化体力
    /// </summary>
    private void InitTili() {
      tili.text = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE).ToString();
    }


    private void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    private void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    private void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.STAR_SOUL_COMPOSE:
                // Close only deactivates the panel; OnDisable then unsubscribes, but this case
                // still runs to the end.
                Close(null);
                GameObject comGo = PopViewManager.CreatePopPanel("Lobby/StarComposeSuccess");
                comGo.GetComponent<StarComposeSuccess>().Init(starSoulPro,id);
                break;
            case Opcodes.GATE_SWEEP:

                PopViewManager.CreatePopPanel("Lobby/SweepResultPanel");
                // Reuses the stored soul and id, refreshing the slots and stamina after the sweep;
                // it also hides the gate list and resets the tip.
                Init(starSoulPro, id);
                StarSoulManager.instace.Init(); //刷新星灵界面

                break;
        }
    }

    /// <summary>
    /// 展示扫荡列表
    /// </summary>
    public void ShowChoose(ItemPro pro, int times) {
        tip.GetComponent<TweenPosition>().PlayForward();
        choose.SetActive(true);
        InitGrid(pro,times);
    
    }

    private void InitGrid(ItemPro pro,int times) {
        foreach (Transform temp in grid.transform)
        {
            // Destroy takes effect at the end of the frame, and repositionNow lays the grid out on
            // its next update, so only the new rows are arranged.
            Destroy(temp.gameObject);
        }


        foreach (GatePro temp in pro.mGetGateProList)
        {
            GameObject tempGo = NGUITools.AddChild(grid.gameObject, prefab);
            tempGo.GetComponent<StarGate>().Init(temp, times);
        }

        grid.repositionNow = true;
        // The chapter name comes from the first gate, so the item's gate list must not be empty,
        // and every gate is shown under that one chapter.
        chapterName.text = Singleton<UserDataManager>.Instance.downLoadDataManager.gateChapterProList[pro.mGetGateProList[0].tChapterId].tName;
    }

    /// <summary>
    /// 扫荡列表关闭，弹回
    /// </summary>
    private void CloseChoose() {
        tip.GetComponent<TweenPosition>().PlayReverse();
        choose.SetActive(false);
    }

}
