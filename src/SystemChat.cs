/*
 * Queues system announcements and scrolls them one at a time through a clipped panel. GetStart
 * appends to mList and starts a label only when the queue was empty and no label is in step 1.
 * Init clones chatLab, takes the oldest message, and passes the label width and the panel clip
 * width to SystemMsgLab.Move. The label calls Init again when it starts its second leg, and
 * SetActive hides this object once msgLabList is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SystemChat: MonoBehaviour 
{
	public UILabel chatLab;
	public UIPanel labPanel;

	public List<SystemMsgLab> msgLabList;
	public List<string> mList = new List<string>();
	private float interval = 60;//左侧

	void Start() 
	{ 
		this.gameObject.SetActive(false);
	}

	public void GetStart(string msg) 
	{
		// Empty strings are ignored.
		if(string.Empty == msg) return;

		if (null == msgLabList) {
			msgLabList = new List<SystemMsgLab>();
		} 
		if (mList.Count == 0) {
			ListGet (msg);
			// A label in step 1 is still entering; the new message waits until that label calls
			// Init.
			if (msgLabList.Find (o => o.currentStep == 1) == null) {
				Init ();
			}
		} else {
			ListGet (msg);
		}
		
	}

	/// <summary>
	/// 缓存消息
	/// </summary>
	private void ListGet(string msg) 
	{
		mList.Add (msg);
	}

	/// <summary>
	/// 公告消息
	/// </summary>
	public void Init() 
	{
		if (mList.Count != 0) 
		{
			this.gameObject.SetActive (true);		
			GameObject labObj = Instantiate (chatLab.gameObject) as GameObject;
			labObj.transform.parent = labPanel.transform;
			labObj.transform.localScale = chatLab.transform.localScale;
			// The start x of 163 matches the tween's from position in SystemMsgLab.Move.
			labObj.transform.localPosition = new Vector3 (163, -2, 0);
			GetMsg(labObj);

			Bounds b = NGUIMath.CalculateRelativeWidgetBounds (labObj.transform);
			float size = labObj.GetComponent<UILabel>().localSize.x;
			float pIndex = labPanel.baseClipRegion.z;
			SystemMsgLab sysMsg = labObj.GetComponent<SystemMsgLab>();
			sysMsg.Move (size, pIndex, this.gameObject, mList.Count);
			msgLabList.Add (sysMsg);
		}	
	}

	/// <summary>
	/// 取消息
	/// </summary>
	/// <param name="obj">Game object.</param>
	private void GetMsg(GameObject obj) 
	{
		UILabel lab = obj.GetComponent<UILabel>();
		// Messages leave the queue oldest first.
		lab.text = mList[0];
		mList.RemoveAt(0);
	}

	public void SetActive() 
	{
		if (msgLabList.Count == 0) 
		{
			this.gameObject.SetActive(false);
		}
	}
}
