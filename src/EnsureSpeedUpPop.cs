/*
 * Asks the player to confirm spending gold to finish an upgrade. Init stores the cost and id,
 * fills the labels and binds the buttons, and confirming sends the speed-up request.
 */
using UnityEngine;

public class EnsureSpeedUpPop : MonoBehaviour 
{
	public UILabel tipsInfoLabel;
	public UILabel ensureLabel;
	public GameObject closeBtn;

	int id;
	int costGold;
	public void Init(int count, int id)
	{
		this.id = id;
		costGold = count;
		tipsInfoLabel.text = "确定要花费" + count + "元宝完成升级吗？";
		ensureLabel.text = count.ToString();
		UIEventListener.Get(closeBtn).onClick = Close;
		// The confirm button is the label's parent object.
		UIEventListener.Get(ensureLabel.transform.parent.gameObject).onClick = EnsureBtn;
	}

	void Close(GameObject sender)
	{
		PopViewManager.ClosePopPanel(this.gameObject);
	}
	void EnsureBtn(GameObject sender)
	{
		// When gold is short, nothing is sent and the pop stays open.
		if(GlobalModule.Instance.IsGoldEnough(costGold))
		{
			Singleton<SendPacket>.Instance.FLOOR_BUILD_GOLD_SPEED(id);
			PopViewManager.ClosePopPanel(this.gameObject);
		}
	}
}
