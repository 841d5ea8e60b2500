/*
 * Gem synthesis screen. Start builds the bag of owned gems and the target list for a default gem
 * type. Clicking a bag gem or scrolling the centered list picks the gem to make. Compose sends the
 * id of the source gem, one level below the centered target, and the KIT_BAG_GEM_COMPOSE reply
 * rebuilds the bag, redraws the costs and opens the success popup. GemIcon reaches this screen
 * through the static instance, which Close clears before showing the bag and hero views again.
 */
using UnityEngine;
using System.Collections.Generic;

public class GemCompose : MonoBehaviour {

	public UIGrid selectGrid;
	public GameObject selectPrefab;

	public UIGrid bagGrid;
	public GameObject IconPrefab;

	public GemCompose_Des ComposeDes;

	public static GemCompose instance;

	public GameObject back;
	public GameObject btn;

	void Start(){
		if(instance == null){instance = this;}

		UIEventListener.Get(back).onClick = Close;
		UIEventListener.Get(btn).onClick = Compose;
		InitBag();
		List<GemPro> list = new List<GemPro> (Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList.Values);
		// The second entry in the gem table's values is the default, so the table needs at least
		// two entries.
		Init (list [1]);
		ComposeDes.Init(list [1]);
	}

	void Compose(GameObject go)
	{
		if(ComposeDes.center.centeredObject == null){return;}
		GemSelect select = ComposeDes.center.centeredObject.GetComponent<GemSelect>();
		if(select == null){return;}
		Debuger.LogError(2);
		List<GemPro> list = new List<GemPro> (Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList.Values);
		Debuger.LogError("select.pro.tLevel" + select.pro.tLevel);
		Debuger.LogError("elect.pro.tGemColorType" + select.pro.tGemColorType);
		// A centered target at level 2 sends the id of the level-1 gem of its type; nothing is
		// sent when no such gem exists.
		GemPro afterData = list.Find (delegate(GemPro a) {
			return a.tGemTypeId == select.pro.tGemTypeId && a.tLevel == select.pro.tLevel -1;
		});
		if(afterData == null){
			return;
		}
		Debuger.LogError(3);
		Singleton<SendPacket>.Instance.KIT_BAG_GEM_COMPOSE(afterData.GetId());
	}

	void Close(GameObject go)
	{
		instance = null;
		PopViewManager.ClosePopPanel (gameObject);
		if(BagManager.instance != null){
		BagManager.instance.gameObject.SetActive (true);
		}

		if(HeroShowManger.instance != null){
		HeroShowManger.instance.gameObject.SetActive (true);
		}
	}

	public void Init(GemPro data)
	{
		foreach (Transform item in selectGrid.transform) {
			Destroy (item.gameObject);
		}
		List<GemPro> list = new List<GemPro> (Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList.Values);
		list = list.FindAll (delegate(GemPro a) {
			return a.tGemTypeId == data.tGemTypeId;
		});
		list.Sort (delegate(GemPro a, GemPro b) {
			return a.tLevel.CompareTo(b.tLevel);
		});
		foreach (GemPro item in list) {
			// Level-1 entries are skipped, so the list starts at level 2 and child index k holds
			// level k + 2.
			if(item.tLevel == 1){continue;}
			GameObject go = NGUITools.AddChild(selectGrid.gameObject,selectPrefab);
			go.GetComponent<GemSelect>().Init(item);
			if(item.tLevel == 2){
				ComposeDes.center.Recenter();
				go.GetComponent<GemSelect>().JinBian.gameObject.SetActive(true);
			}
		}
		selectGrid.GetComponent<UIGrid> ().repositionNow = true;
		selectGrid.transform.GetChild(0).GetComponent<GemSelect>().JinBian.gameObject.SetActive(true);
	}

	public void InitBag()
	{
		foreach (Transform item in bagGrid.transform) {
			Destroy(item.gameObject);
		}
		Dictionary<int, GemData> list = Singleton<UserDataManager>.Instance.mKitBagDataManager.mGemDataList;
		foreach (KeyValuePair<int, GemData> item in list){
			GameObject go = NGUITools.AddChild(bagGrid.gameObject,IconPrefab);
			go.GetComponent<GemIcon>().Init(item.Value);
		}
		bagGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	void OnEnable(){
		
		PacketManager.OnReceiveEvent += OnReceive;
	}
	void OnDisable(){
		PacketManager.OnReceiveEvent -= OnReceive;
	}
	void OnReceive(Opcodes opCode){
		switch (opCode)
		{
		case Opcodes.KIT_BAG_GEM_COMPOSE:
			InitBag();
			// Redraws for the target that is still centered, so the owned counts come from the bag
			// data after the reply.
			ComposeDes.Init(ComposeDes.center.centeredObject.GetComponent<GemSelect>().pro);
			GameObject go = PopViewManager.CreatePopPanel("Lobby/GemComposeSuccess");
			go.GetComponent<GemComposeSuccess>().Init(ComposeDes.GemAfterPro);
			break;
		}
	}

}
