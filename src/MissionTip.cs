/*
 * Reward confirmation popup. The owning manager fills grid with reward items and calls Init, which
 * repositions the grid and, one frame later, fits the background height to it. The confirm button
 * hides the popup and sends a claim request for whichever data is set on the selected row of
 * manager or manager2. It then destroys the reward items.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class MissionTip : MonoBehaviour
{
	public GameObject[] gblist;
	
	public GameObject prefab;
	
	public UIGrid grid;
	
	public GameObject confirmBtn;
	
	public MissionManager manager;

    public RechargeManager manager2;
	
	public UISprite Back;
	
	public UILabel title;
	
	public void Init ()
	{
		grid.repositionNow = true;
			
		StartCoroutine (Sort ());
		
	}

	/// <summary>
	/// Yields one frame so the grid has laid out its children before their bounds are measured. The
	/// height is the two vertical borders plus the content height, capped at 459. For example,
	/// borders of 20 and 20 with 300 of content give 340.
	/// </summary>
	IEnumerator Sort ()
	{
		yield return null;
		
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds (grid.transform);
		
		Back.height = Mathf.RoundToInt (Back.border.y + bounds.size.y + Back.border.w);
		if (Back.height > 459)
		{
			Back.height = 459;
		}
	}
	

	void Start ()
	{
		UIEventListener.Get (confirmBtn).onClick = Click;
	}
	
	void Click (GameObject go)
	{
		this.gameObject.SetActive (false);
		
		if (manager != null)
		{
            if (manager.changeBtn.data != null)
            {
                Singleton<SendPacket>.Instance.TASK_MAIN_GET_REWARD(manager.changeBtn.data.tType);
            }

            if (manager.changeBtn.data2 != null)
            {
                manager.changeBtn.data2.SendGetRewardPack();
            }

            if (manager.changeBtn.onlineRewardData != null)
            {
                Singleton<SendPacket>.Instance.ONLINE_REWARD_GET(manager.changeBtn.onlineRewardData.tOnlineRewardProId);
            }

            if( manager.changeBtn.newRewardPro != null )
            {
                Singleton<SendPacket>.Instance.NEW_REWARD_GET();
            }
        }

        if (manager2 != null)
        {
            if (manager2.changeBtn.payOneReward != null)
            {
                Singleton<SendPacket>.Instance.PAY_ONE_REWARD_GET(manager2.changeBtn.payOneReward.payOneRewardProId);
            }

            if (manager2.changeBtn.paySumRewardData != null)
            {
                Singleton<SendPacket>.Instance.PAY_SUM_GET_REWARD(manager2.changeBtn.paySumRewardData.tPaySumRewardProId);
            }
        }

		Clean ();
	}
	
	void Clean ()
	{
		foreach (Transform item in grid.transform)
			{
				Destroy (item.gameObject);
			}
	}
}
