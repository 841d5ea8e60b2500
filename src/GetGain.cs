/*
 * Spawns a burst of GainElem icons for a resource gain. Each icon starts from a random point near
 * this object and flies toward the on-screen counter for that resource.
 */
using UnityEngine;

public class GetGain : MonoBehaviour 
{
	public GameObject prefab;
	public GameObject forageObj;
	public GameObject coinObj;
	public GameObject exploitsObj;
	public GameObject expObj;

	// Use this for initialization
	void Start () 
	{
	}


	public void ShowGain(GainElem.GainEnum gainEnum, int num)
	{
		AudioManager.Instance.PlayAudio(1026);
		// Icon count is a tenth of the amount clamped to 1–20, or the amount itself for
		// experience; e.g. 75 gives 7, 5 gives 1 and 500 gives 20.
		int countGain = Mathf.Clamp(num / 10, 1, 20);
		if (gainEnum == GainElem.GainEnum.exp)
			countGain = Mathf.Clamp(num, 1, 20);
		Vector3 forageZeroPos = GetGameScenePos(forageObj.transform.position);
		Vector3 coinZeroPos = GetGameScenePos(coinObj.transform.position);
		Vector3 exploitsZeroPos = GetGameScenePos(exploitsObj.transform.position);
		Vector3 expZeroPos = GetGameScenePos(expObj.transform.position);
		for (int i = 0;i < countGain; i ++ )
		{ 
			// The int overload excludes the upper bound, so x runs from −200 to 199 and y from
			// −100 to 99.
			int zeroX = Random.Range(-200, 200);
			int zeroY = Random.Range(-100, 100);
			Vector3 willForwardPo = new Vector3(zeroX, zeroY, 0);
			GameObject go = NGUITools.AddChild(this.gameObject, prefab);
			GainElem gain = go.GetComponent<GainElem>();
			switch (gainEnum)
			{
				case GainElem.GainEnum.exploit:
				{
					gain.Init(gainEnum, willForwardPo, exploitsZeroPos);
					break;
				}
				case GainElem.GainEnum.forage:
				{
					gain.Init(gainEnum, willForwardPo, forageZeroPos);
					break;
				}
				case GainElem.GainEnum.sliver:
				{
					gain.Init(gainEnum, willForwardPo, coinZeroPos);
					break;
				}
				case GainElem.GainEnum.exp:
				{
					gain.Init(gainEnum, willForwardPo, expZeroPos);
					break;
				}
			}
		}
	}

	Vector3 GetGameScenePos(Vector3 oldPos)
	{
		// Maps a position from UI-camera world space through screen space into game-camera world
		// space, then sets z to 0.
		Camera gameCamera = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("GameLayer"));
		Camera uiCamera = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("UILayer"));
		Vector3 screenPos = uiCamera.WorldToScreenPoint(oldPos);
		Vector3 gamePos = gameCamera.ScreenToWorldPoint(screenPos);
		gamePos.z = 0.0f;
		return gamePos;
	}
}
