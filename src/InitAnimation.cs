/*
 * Configures a freshly spawned skill effect for one phase of its skill-time row. The base
 * constructor reads the row and grabs the object's sprite animations and position tween. It then
 * calls the virtual Init, so each override runs before its subclass constructor body and sees only
 * the base fields. The base Init mirrors enemy effects and places the object. InitTime0 to
 * InitTime3 then apply looping, frame rate, tween duration and a destroy timer from fields 0 to 3.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class InitAnimation  {

    protected SkillTimePro skillTimepro;

    protected UISpriteAnimation uISpriteAnimation;

    protected MySpriteAnimation mySpriteAnimation;

    protected TweenPosition tweenPosition;

    protected GameObject gb;

    protected Dictionary<int, SkillTimePro> skillTimeProDic;
    protected MyVector3 startPosition;
    protected MyVector3 endposition;
	protected Transform transform; 
	
	protected bool isEnemy;

    public InitAnimation(GameObject gb, int skillId, MyVector3 startPosition, MyVector3 endposition,Transform ts)
    {
        skillTimeProDic = Singleton<UserDataManager>.Instance.downLoadDataManager.mSkillTimePro;
        skillTimepro = skillTimeProDic[skillId];
        uISpriteAnimation = gb.GetComponent<UISpriteAnimation>();
        mySpriteAnimation = gb.GetComponent<MySpriteAnimation>();
        tweenPosition = gb.GetComponent<TweenPosition>();

        this.startPosition = startPosition;
        this.endposition = endposition;
        this.gb = gb;
		
		this.transform = ts;
		// Reads EffectManager.instance, so an EffectManager must be active whenever an effect is
		// built.
		this.isEnemy = EffectManager.instance.isEnemy;

        // This virtual call runs the override only after every field above has been set.
        Init();
    }


    /// <summary>
    /// Returns the point unchanged, so positions are used as given.
    /// </summary>
    public Vector3 GetFootPosition(Vector3 mid)
    {
        return new Vector3(mid.x, mid.y, mid.z);
    }
	
	
    public virtual void Init()
    {
		if(isEnemy){
			// Enemy effects are turned 180 degrees about Y to face the other way.
			gb.transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
		}
		
        // The object starts at the start point when there is one, otherwise at the end point; with
        // neither, it stays where its parent put it.
        if (startPosition != null)
        {
			gb.transform.localPosition = GetFootPosition(transform.InverseTransformPoint(startPosition.ToVector3()));
        }else if (endposition != null) {
			gb.transform.localPosition = GetFootPosition(transform.InverseTransformPoint(endposition.ToVector3()));
		}

        if (tweenPosition != null)
        {
            if (startPosition != null)
            {
                tweenPosition.from = GetFootPosition(transform.InverseTransformPoint(startPosition.ToVector3()));
            }
            if (endposition != null)
            {
				// With only an end point, the tween drops in from 400 local units above the
				// target.
				if(startPosition == null){
					Vector3 v3  = transform.InverseTransformPoint(endposition.ToVector3());
					tweenPosition.from= new Vector3(v3.x ,v3.y +400,v3.z);
                }
                tweenPosition.to = GetFootPosition(transform.InverseTransformPoint(endposition.ToVector3()));
            }
        }
    }
}

public class InitTime0 : InitAnimation
{
    public InitTime0(GameObject gb,int skillId, MyVector3 startPosition, MyVector3 endposition,Transform ts)
        : base(gb, skillId, startPosition,endposition,ts)
    { }


    public override void  Init()
    {
        base.Init();
        if (mySpriteAnimation != null)
        {
            mySpriteAnimation.loop = skillTimepro.tLoop0;
            // The frame rate is frames over seconds, truncated to an int; e.g. 12 frames over 0.5
            // s gives 24 fps, and 10 over 0.3 s gives 33.
            mySpriteAnimation.framesPerSecond = (int)(skillTimepro.tFrame0 / skillTimepro.tTime0);

        }
        if (uISpriteAnimation != null)
        {
            uISpriteAnimation.loop = skillTimepro.tLoop0;
            uISpriteAnimation.framesPerSecond = (int)(skillTimepro.tFrame0 / skillTimepro.tTime0);
        }

        if (tweenPosition != null)
        {
            tweenPosition.duration = skillTimepro.tTime0;
        }
        // Phase 0 lingers 0.2 s past its time before destruction; phases 1 to 3 are destroyed
        // exactly at their time.
        Object.Destroy(gb, skillTimepro.tTime0 + 0.2f);
    }
}

public class InitTime1 : InitAnimation
{
    public InitTime1(GameObject gb, int skillId, MyVector3 startPosition, MyVector3 endposition ,Transform ts)
        : base(gb, skillId, startPosition, endposition,ts)
    { }

    public override void  Init()
    {
        base.Init();
        if (mySpriteAnimation != null)
        {
            mySpriteAnimation.loop = skillTimepro.tLoop1;
            mySpriteAnimation.framesPerSecond = (int)(skillTimepro.tFrame1 / skillTimepro.tTime1);

        }
        if (uISpriteAnimation != null)
        {
            uISpriteAnimation.loop = skillTimepro.tLoop1;
            uISpriteAnimation.framesPerSecond = (int)(skillTimepro.tFrame1 / skillTimepro.tTime1);
        }

        if (tweenPosition != null)
        {
            tweenPosition.duration = skillTimepro.tTime1;
        }

        Object.Destroy(gb, skillTimepro.tTime1);
    }
}

public class InitTime2 : InitAnimation
{
    public InitTime2(GameObject gb, int skillId, MyVector3 startPosition, MyVector3 endposition,Transform ts)
        : base(gb, skillId, startPosition, endposition,ts)
    { }

    public override void  Init()
    {
        base.Init();

        if (mySpriteAnimation != null)
        {
            mySpriteAnimation.loop = skillTimepro.tLoop2;
            // Same pattern with the tTime2 fields, used for the hit effects on targets.
            mySpriteAnimation.framesPerSecond = (int)(skillTimepro.tFrame2 / skillTimepro.tTime2);

        }

        if (uISpriteAnimation != null)
        {
            uISpriteAnimation.loop = skillTimepro.tLoop2;
            uISpriteAnimation.framesPerSecond = (int)(skillTimepro.tFrame2 / skillTimepro.tTime2);
        }

        if (tweenPosition != null)
        {
            tweenPosition.duration = skillTimepro.tTime2;
        }
        Object.Destroy(gb, skillTimepro.tTime2);
    }
}


//all技能特效初始化
public class InitTime3 : InitAnimation
{
    /// <summary>
    /// Phase 3, used for the all-target effect, with the tTime3 fields.
    /// </summary>
    public InitTime3(GameObject gb, int skillId, MyVector3 startPosition, MyVector3 endposition,Transform ts)
        : base(gb, skillId, startPosition, endposition,ts)
    { }

    public override void Init()
    {

        base.Init();

        if (mySpriteAnimation != null)
        {
            mySpriteAnimation.loop = skillTimepro.tLoop3;
            mySpriteAnimation.framesPerSecond = (int)(skillTimepro.tFrame3 / skillTimepro.tTime3);

        }
        if (uISpriteAnimation != null)
        {
            uISpriteAnimation.loop = skillTimepro.tLoop3;
            uISpriteAnimation.framesPerSecond = (int)(skillTimepro.tFrame3 / skillTimepro.tTime3);
        }

        if (tweenPosition != null)
        {
            tweenPosition.duration = skillTimepro.tTime3;
        }

        Object.Destroy(gb, skillTimepro.tTime3);
    }
}
