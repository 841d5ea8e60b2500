/*
 * One sweep row for a gate. Init shows the gate's name, its stamina cost and the sweep count, and
 * disables the button when the gate can't be swept. Clicking either sends a sweep request for that
 * count or first offers a stamina purchase.
 */
using UnityEngine;

public class StarGate : MonoBehaviour {
	
	public UILabel chapterName  = null;
	
	public UILabel costNum  = null;
	
	public UILabel Times = null;
	
	public GameObject btn = null;
	
	private GatePro pro = null;
	
	private int times = 0;
	
	private GatePro gate = null;
	
	
	
	private int num = 0;
	
	internal void Init (GatePro item,int times){
		this.times = times;
		pro = item;
		gate = item;
		num = times;
		chapterName.text = item.tName;
		costNum.text = item.tCostMuscle.ToString();
		Times.text = "挑战" + times + "次";
		if(!UserDataManager.Instance.mGateDataManager.IsGateCanSweep(item.tId)){
			btn.GetComponent<UIButton>().isEnabled = false;
		}
	}
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get (btn).onClick = Click;
	}
	
	private void Click(GameObject go){
		// When the sweep count times the cost is zero, the purchase prompt is shown; confirming it
		// buys stamina and then sweeps once. Otherwise the count stored by Init is sent only if
		// the troop check accepts the total cost, e.g. 3 sweeps at 6 stamina checks 18.
		if (times * pro.tCostMuscle == 0) {
			int attr = UserDataManager.Instance.mUserAttr.RecoverMuscleNeedGold ();

            int num = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_BUY_NUM);

            string tips = "体力不足,是否花费[FF0000]{0}[-]元宝购买[00FF00]{1}[-]点体力?";

            GlobalModule.Instance.ShowTips(string.Format(tips, attr, num), delegate ()
            {
                Singleton<SendPacket>.Instance.USER_MUSCLE_BUY();

                Singleton<SendPacket>.Instance.GATE_SWEEP(gate.tId, 1);
            });
		} else {
			if(UserDataManager.Instance.troopDataManager.IsUserCanFighting(times * pro.tCostMuscle)){
				Singleton<SendPacket>.Instance.GATE_SWEEP (gate.tId,num);
			}
		}
		
	}
}
