/*
 * KnockInf holds a start and end position, a RankerTypeEnum and a knock count; its constructor
 * sets only the start position and ranker type and leaves the rest at defaults.
 */
using UnityEngine;

public class KnockManager : MonoBehaviour
{
    public KnockManager()
    { }
	/// <summary>
	/// 击飞控制器
	/// </summary>
	/// <param name="heroFight"></param>
	public void Knock(HeroFighting heroFight)
	{
	}
}

public class KnockInf
{
    public Vector3 startPosition;
    public Vector3 endPosition;
    public RankerTypeEnum rankerType;
    public int knockNum;

    public KnockInf(Vector3 startPosition, RankerTypeEnum rankerType)
    {
        this.startPosition = startPosition;
        this.rankerType = rankerType;
    }
}
