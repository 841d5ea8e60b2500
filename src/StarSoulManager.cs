/*
 * Drives the star soul map one layer at a time. Init() jumps to the player's current layer, sets
 * each soul position from its compose flag, and shows a line as reached only when all the souls it
 * costs are open. Before and After step layNum between 1 and the current layer, and Init(int)
 * redraws a past layer. The static instace lets soul positions and need slots reach the two tip
 * panels, and a STAR_SOUL_COMPOSE packet redraws the current layer.
 */
using UnityEngine;


public class StarSoulManager : MonoBehaviour {
	
	public StarLinePosition[] lineSprite = new StarLinePosition[5];
	
	public StarSoulPosition[] position = new StarSoulPosition[5];
	
	public UILabel Lay = null;
	
	public UILabel Lay2 = null;
	
	public UILabel AllStar = null;
	
	private int layNum = 0;
	
	public GameObject beforeBtn = null;
	
	public GameObject afterBtn = null;
	
	public StarTipPanel tip = null;
	
	public StarShowPanel tip2 = null;
	
	public GameObject CloseBtn = null;
	
	/// <summary>
	/// Set only by the first Start and cleared in Close, so a second manager started while one is
	/// registered does not replace it.
	/// </summary>
	public static StarSoulManager instace = null;
	// Use this for initialization
	void Start () {
		if (instace == null) {
			instace = this;
		}
		
		UIEventListener.Get (CloseBtn).onClick = Close;
		
		UIEventListener.Get (beforeBtn).onClick = Before;
		
		UIEventListener.Get (afterBtn).onClick = After;
		
		Init ();
	}
	
	private void After(GameObject go){
		// The player's current layer is the upper limit; with a current layer of 4, After on layer
		// 2 moves to 3.
		if (layNum >= UserDataManager.Instance.mStarSoulDataManager.mStarSoulData.tStarSoulLayerProId) {
			return;
		}else{
			Init(++layNum);
		}
	}
	
	private void Before(GameObject go){
		if (layNum <= 1) {
			return;
		}else{
			Init(--layNum);
		}
	}
	
	private void Close(GameObject go){
		instace = null;
		PopViewManager.ClosePopPanel (gameObject);
	}
	
	/// <summary>
	/// Redrawing the current layer is handed to Init() so that the real compose flags and line
	/// states are used; other layers draw their positions as open and their lines as reached.
	/// </summary>
	private void Init(int lay){
		if (lay == UserDataManager.Instance.mStarSoulDataManager.mStarSoulData.tStarSoulLayerProId) {
			Init();
		} else {
			Lay.text = lay.ToString();
			Lay2.text = lay.ToString();
			for (int i = 0; i < lineSprite.Length; i++) {
				lineSprite[i].Reset();
			}
			int[] temp = UserDataManager.Instance.mStarSoulDataManager.mStarSoulData.mSoulIsCompose;
			for (int i=0; i<temp.Length; i++) {
				position[i].Init(lay, i, 1);
			}
			var temp1 = UserDataManager.Instance.downLoadDataManager.mStarSoulLineProList;
			temp1 = temp1.FindAll(a=>a.tLay == lay);
			foreach (var item in temp1) {
				lineSprite[item.tName - 1].Init(item.tName,item.tLay,true);
			}

			if (layNum != UserDataManager.Instance.mStarSoulDataManager.mStarSoulData.tStarSoulLayerProId) {
				// A past layer shows that layer's total bonus; the current layer shows
				// CurrentLayerAdditionData(true) instead.
				var data = UserDataManager.Instance.mStarSoulDataManager.GetStarSoulAdditionDataInLayer(layNum);

                AllStar.text = "攻击+" + data.atk + "\n防御+" + data.defend + "\n血量+" + data.hp;
            }else
            {
                var data = UserDataManager.Instance.mStarSoulDataManager.CurrentLayerAdditionData(true);

                AllStar.text = "攻击+" + data.atk + "\n防御+" + data.defend + "\n血量+" + data.hp;
            }
		
		}
	}
	
	public void Init(){
		for (int i = 0; i < lineSprite.Length; i++) {
			lineSprite[i].Reset();
		}
		layNum = UserDataManager.Instance.mStarSoulDataManager.mStarSoulData.tStarSoulLayerProId;
		Lay.text = layNum.ToString();
		Lay2.text = layNum.ToString();
		int[] temp = UserDataManager.Instance.mStarSoulDataManager.mStarSoulData.mSoulIsCompose;
		for (int i=0; i<temp.Length; i++) {
			position[i].Init(layNum, i, temp[i]);
		}
		var temp1 = UserDataManager.Instance.downLoadDataManager.mStarSoulLineProList;
		temp1 = temp1.FindAll(a=>a.tLay == layNum);
		foreach (var item in temp1) {
			var judge = true;
			for (int i=0; i<item.tCostSoulId.Length; i++) {
				// Soul ids in tCostSoulId are 1-based; a line costing souls 1 and 3 checks
				// position[0] and position[2], and stays unlit if either is closed.
				if(!position[item.tCostSoulId[i] - 1].isOpen){
					judge = false;
					break;
				}
			}
			if (judge) {
				lineSprite[item.tName - 1].Init(item.tName,item.tLay,true);
			}else{
				lineSprite[item.tName - 1].Init(item.tName,item.tLay,false);
			}
		}
		if (layNum != UserDataManager.Instance.mStarSoulDataManager.mStarSoulData.tStarSoulLayerProId) {
			var data = UserDataManager.Instance.mStarSoulDataManager.GetStarSoulAdditionDataInLayer(layNum);

            AllStar.text = "攻击+" + data.atk + "\n防御+" + data.defend + "\n血量+" + data.hp;

        } else
        {
            var data = UserDataManager.Instance.mStarSoulDataManager.CurrentLayerAdditionData(true);

            AllStar.text = "攻击+" + data.atk + "\n防御+" + data.defend + "\n血量+" + data.hp;
        }
		
	}
	
	void OnEnable()
    {
        // Subscribed only while enabled, so a hidden map ignores compose results.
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
            case Opcodes.STAR_SOUL_COMPOSE:
                Init();
                break;
            default:
                break;
        }
    }
}
