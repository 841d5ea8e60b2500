/*
 * Moves one announcement label in two tween legs. Move slides it left by its width plus 60 at 70
 * units per second. GoOnMove, called with isFinished 1, slides it further by the panel clip width
 * and asks SystemChat for the next message. Called with isFinished 2, GoOnMove unregisters the
 * label and destroys it.
 */
using UnityEngine;

public class SystemMsgLab : MonoBehaviour 
{
	public TweenPosition tweenPosition;
	private float mIndex;
	private float mPndex;
	private int mCount;
	private int isFinished = 0;
	private GameObject mManagerObj;
	
	private float interval = 60;//左侧
	private float speed = 70;//移动速度

	//0，消失，1已创建 2播放动画  TweenPosition 已完成为1
	public int currentStep = 0;
	
	void Start() 
	{
		
	}

	/// <summary>
	/// 移动
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="pIndex">P index.</param>
	/// <param name="gameObj">Game object.</param>
	/// <param name="count">Count.</param>
	public void Move(float index, float pIndex, GameObject gameObj, int count) 
	{
		currentStep = 1;
		this.mIndex = index;
		this.mPndex = pIndex;
		this.mManagerObj = gameObj;
		this.mCount = count;
		this.tweenPosition.from = new Vector3(163, 0, 0);
		this.tweenPosition.to = new Vector3(163 - (index + interval), -2, 0);
		// Duration is distance over speed; for example, width 220 gives 280 units, which takes 4
		// s.
		this.tweenPosition.duration = Mathf.Abs (index + interval)/speed;
		this.tweenPosition.ResetToBeginning ();
		this.tweenPosition.PlayForward ();
		isFinished = 1;
	}

	public void GoOnMove() 
	{
		if (isFinished == 2) 
		{
			isFinished = 0;
			currentStep = 0;
			// Unregisters through LobbyManager's systemChat before SetActive checks whether the
			// list is empty.
			LobbyManager.Instance.systemChat.msgLabList.Remove (this);
			mManagerObj.GetComponent<SystemChat> ().SetActive ();
			Destroy (this.gameObject);
		} 
		else if (isFinished == 1) 
		{
			this.tweenPosition.from = transform.localPosition;
			this.tweenPosition.to = new Vector3(transform.localPosition.x - mPndex, -2, 0);
			// The second leg covers the clip width; for example, 350 units takes 5 s.
			this.tweenPosition.duration = Mathf.Abs (mPndex) /speed;
			this.tweenPosition.ResetToBeginning ();
			this.tweenPosition.PlayForward ();
			currentStep = 2;
			mManagerObj.GetComponent<SystemChat> ().Init ();
			isFinished = 2;
		}

	}
}
