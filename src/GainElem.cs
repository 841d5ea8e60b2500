/*
 * Animates one resource icon flying to its counter in two legs. Init picks the sprite and
 * animation for the resource type and tweens from the spawn point to a nearby offset; GoToNextPos
 * then waits half a second, tweens to the target and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class GainElem : MonoBehaviour 
{
	public enum GainEnum
	{
		forage,
		sliver,
		exploit,
		exp
	}

	UISprite sprite;
	UISpriteAnimation spriteAnimation;
	Vector3 centerPos;
	Vector3 endPos;
	TweenPosition tweener;

	public float speed1 = 0.001f;
	public float speed2 = 0.001f;
	// Use this for initialization
	void Start () 
	{

	}
	
	public void Init(GainEnum gainEnum, Vector3 centerPos, Vector3 endPos)
	{
		sprite = GetComponent<UISprite>();
		spriteAnimation = GetComponent<UISpriteAnimation>();
		switch (gainEnum)
		{
			case GainEnum.sliver:
			{
				sprite.spriteName = "biaozi001";
				spriteAnimation.namePrefix = "jinbi";
				break;
			}
			case GainEnum.forage:
			{
				sprite.spriteName = "biaozi002";
				spriteAnimation.namePrefix = "liang";
				break;
			}
			case GainEnum.exploit:
			{
				sprite.spriteName = "biaozi03";
				spriteAnimation.namePrefix = "zhangong";
				break;
			}
			case GainEnum.exp:
			{
				sprite.spriteName = "jingyan";
				spriteAnimation.namePrefix = "jingyan";
				break;
			}
		}
		// These overwrite the inspector defaults: 400 units per second for the first leg and 600
		// for the second.
		speed1 = 400f;
		speed2 = 600f;

		this.centerPos = this.transform.localPosition + centerPos;
		this.endPos = endPos;
		// Duration is distance divided by speed; an offset of (300, 400) is 500 units, which takes
		// 1.25 s.
		float f_Time = Vector3.Distance(this.centerPos, this.transform.localPosition) / speed1;
		tweener = GetComponent<TweenPosition>();
		tweener.to = this.centerPos;
		tweener.ResetToBeginning();
		tweener.duration = f_Time;
		tweener.PlayForward();
		StartCoroutine(GoToNextPos(f_Time));
	}

	IEnumerator GoToNextPos(float moveTime)
	{
		yield return new WaitForSeconds(moveTime + 0.5f);
		tweener.from = this.transform.localPosition;
		// endPos is a world position, converted into the parent's local space because the tween
		// moves localPosition.
		Vector3 localPos = this.transform.parent.InverseTransformPoint(endPos);
		tweener.to = localPos;
		float endTime = Vector3.Distance(this.transform.localPosition, localPos) / speed2;
		// The duration is scaled by a random factor between 0.5 and 1.2 so that the icons arrive
		// staggered.
		tweener.duration = endTime * Random.Range(0.5f, 1.2f);
		tweener.ResetToBeginning();
		tweener.PlayForward();
		Destroy(this.gameObject, tweener.duration);
	}
}
