/*
 * Forwards three calls to the ChostScript in showMove; ChostStarObj also plays the success sound.
 */
using UnityEngine;

public class ShowShostScript : MonoBehaviour {
	public ChostScript showMove;
	
	
	public void Init() {
		showMove.ShowGoods();
	}
	
	//井底盖子移动
	public void ChostObj() {
		showMove.ChostObjMove();
	}
	
	//金色星星移动
	public void ChostStarObj() {
		showMove.ChostStarMove();
		
		AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonSuccessAudio);
	}
}
