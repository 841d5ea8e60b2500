/*
 * Plays a skill's visual sequence from its row in the downloaded skill-time table. CreateEffect
 * starts BeginAndWait, which waits out each phase scaled by fightingSpeed. The phases are the
 * use-skill marker, then the cast effect, then travelling effects, the all-target effect and
 * particles, then hit effects on each target. DamageFunc finally fires Damage and CallBack.
 * Prefabs are loaded from Resources by skill id plus a letter suffix, and most absent ones are
 * skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//关于技能特效释放的脚本
public class EffectManager : MonoBehaviour {

	public static EffectManager instance;
	public int SkillTestId = 2001;		//测试用技能ID	
	/// <summary>
	/// Maps a skill id to its timing row; it is filled in Start, so CreateEffect must not run
	/// before Start.
	/// </summary>
	public Dictionary<int,SkillTimePro> skillTimeProDic;    //技能时间事件表

    public bool isEnemy;

    public GameObject ef1;
	public GameObject ef2;


	void Start () {
		
		if(instance == null){
			instance = this; 
		}
		
		skillTimeProDic = Singleton<UserDataManager>.Instance.downLoadDataManager.mSkillTimePro;
	    Resources.Load("Effect/useSkill",typeof(GameObject));
	}

	
	//CallBack   特效结束后的回调函数
	//Damage   动作回调函数（动作从开始到生伤害传递点做的列表，为OK ）
    public void CreateEffect(int skillId,Vector3 startPosition, List<Vector3> endposition, bool isEnemy, System.Action CallBack, System.Action Damage)
    {
        // A nonzero tReplaceEffect makes the whole sequence play that other skill id instead.
        if (skillTimeProDic[skillId].tReplaceEffect != 0)
        {
            skillId = skillTimeProDic[skillId].tReplaceEffect;

        }
        if (!skillTimeProDic.ContainsKey(skillId)) Debuger.Log("skillTime表中没有这个技能，id:" + skillId);

        StartCoroutine(BeginAndWait(skillId, startPosition, endposition, CallBack, Damage, isEnemy));
       
		 // The coroutine has only run up to its first wait at this point, and no InitAnimation has
		 // been built yet, so every effect from this call reads this value when InitAnimation
		 // copies it.
		 this.isEnemy  = isEnemy;
    }
	
	
	
	///all特效
	void AllAttack(int skillId,System.Action CallBack, System.Action Damage,bool isEnemy, Vector3 endPosition){
		
		GameObject obj = Resources.Load("Effect/" + skillId + "/" + skillId+"d", typeof(GameObject)) as GameObject;
		if(obj == null){
			return;
		}
		GameObject skillO = NGUITools.AddChild(gameObject,obj);        
        
        // tSkillClass 1 places the all-target effect at the first target; otherwise it gets no
        // position and stays where AddChild put it.
        if(skillTimeProDic[skillId].tSkillClass == 1)
        	 new InitTime3(skillO, skillId, null, new MyVector3(endPosition),transform);
		else
			new InitTime3(skillO, skillId, null, null,transform);
	}

	

    IEnumerator BeginAndWait(int skillId, Vector3 startPosition, List<Vector3> endposition, System.Action CallBack, System.Action Damage, bool isEnemy) {
        // The marker shows only for a nonzero pre-time, but the wait below is taken either way;
        // every wait multiplies table seconds by fightingSpeed.
        if (skillTimeProDic[skillId].tPreTime != 0) {
            Begin(startPosition, skillId);
        }
        yield return new WaitForSeconds(skillTimeProDic[skillId].tPreTime * FightingManager.Instance.fightingSpeed);

        if (skillTimeProDic[skillId].tTime0 != 0) {
            EffectSkill(skillId, startPosition);
        }

        yield return new WaitForSeconds(skillTimeProDic[skillId].tTime0Wait * FightingManager.Instance.fightingSpeed);

        AudioManager.Instance.SkillSound(skillId);

        CreateEffectMove(skillId, startPosition, endposition);
        Debuger.Log("endposition count :" + endposition.Count);
        // Only the first target is passed on here, so endposition must hold at least one entry.
        AllAttack(skillId, CallBack, Damage, isEnemy, endposition[0]);
        particleManager.instance.CreateEffect(skillId, startPosition, null, isEnemy);
        yield return new WaitForSeconds(skillTimeProDic[skillId].tTime1 * FightingManager.Instance.fightingSpeed);
        EnemyEffect(skillId, endposition);
        // Damage timing runs as its own coroutine, so its delay counts from the moment the hit
        // effects spawn.
        StartCoroutine(DamageFunc(skillTimeProDic[skillId].tDamageTime, Damage,skillId,CallBack));
    }

    void Begin(Vector3 startPosition, int skillId) {

        if (skillTimeProDic[skillId].tPreTime == 0)
        {

            return;
        }
        
        AudioManager.Instance.PlayAudio(4015);
        GameObject obj = Resources.Load("Effect/useSkill", typeof(GameObject)) as GameObject;
        GameObject sk = NGUITools.AddChild(gameObject, obj);

        MySpriteAnimation myS = sk.GetComponent<MySpriteAnimation>();
        // The frame rate is 6 divided by the pre-time, rounded; e.g. tPreTime 0.5 gives 12 fps,
        // and the object is destroyed after the same 0.5 s.
        myS.framesPerSecond = Mathf.RoundToInt(6 / skillTimeProDic[skillId].tPreTime);
        myS.loop = false;
        TweenAlpha tA = sk.GetComponent<TweenAlpha>();
        tA.duration = skillTimeProDic[skillId].tPreTime;
        Vector3 v3 = transform.InverseTransformPoint(startPosition);
        sk.transform.localPosition = v3;
        sk.transform.localScale = Vector3.one * 2;
        Destroy(sk, skillTimeProDic[skillId].tPreTime);

    }

    void  EffectSkill(int skillId,Vector3 startPosition) {
                
        GameObject obj=  Resources.Load("Effect/" + skillId + "/" + skillId + "s",typeof(GameObject)) as GameObject;
        if(obj == null){
			// Falls back to a shared cast prefab when the skill has no 's' prefab of its own.
			obj = Resources.Load("Effect/shifa/shifa",typeof(GameObject)) as GameObject;
		}
		
		GameObject skillO = NGUITools.AddChild(gameObject, obj); 
       InitTime0 init = new InitTime0(skillO,skillId,new MyVector3(startPosition),null,transform);
		
    }

    IEnumerator DamageFunc(float duration, System.Action Damage,int skillId,System.Action CallBack) {
        yield return new WaitForSeconds(duration * FightingManager.Instance.fightingSpeed);
        if (Damage != null) {
            Damage();
        }
        // After Damage, CallBack waits a fixed 0.6 s plus tTime2, both scaled; e.g. tDamageTime 1,
        // tTime2 0.4 and speed 1 give Damage at 1 s and CallBack at 2 s.
        yield return new WaitForSeconds(0.6f * FightingManager.Instance.fightingSpeed);
        yield return new WaitForSeconds(skillTimeProDic[skillId].tTime2 * FightingManager.Instance.fightingSpeed);
        if (CallBack != null) {
            CallBack();
        }
    }

    void  EnemyEffect(int skillId,List<Vector3> positionList) {        
        GameObject obj=  Resources.Load("Effect/" + skillId + "/" + skillId + "b",typeof(GameObject)) as GameObject;
        if(obj == null){
			return;
		}
		foreach(Vector3 v3 in positionList){
	        GameObject skillO = NGUITools.AddChild(gameObject, obj);         
	        InitTime2 init2 = new InitTime2(skillO, skillId, null, new MyVector3(v3),transform);
	   
		}
    }

    void CreateEffectMove(int skillId,Vector3 startPosition, List<Vector3> endposition)
    {
       GameObject obj= Resources.Load("Effect/" + skillId + "/" + skillId + "a",typeof(GameObject)) as GameObject;
		if(obj == null){
			return;
		}
		// Both branches spawn one travelling effect per target, each running from the start
		// position.
		if(endposition.Count==1){
			
			GameObject skillO = NGUITools.AddChild(gameObject, obj);        
        	InitTime1 init1 = new InitTime1(skillO, skillId, new MyVector3(startPosition), new MyVector3(endposition[0]),transform);
		   
		}else{
			for(int i=0;i<endposition.Count;i++){
				GameObject skillO = NGUITools.AddChild(gameObject, obj);        
        	    InitTime1 init1 = new InitTime1(skillO, skillId, new MyVector3(startPosition), new MyVector3(endposition[i]),transform);
			}
		}
    }
	
	
	void OnEnable(){
		if(instance == null){
			instance = this;
		}
	}

	void OnDisable(){
		// Stopping the coroutines drops any pending Damage and CallBack calls; clearing instance
		// lets the next EffectManager's Start claim it.
		StopAllCoroutines();
		instance = null;
	}
}

/// <summary>
/// Reference-type copy of a Vector3, so InitAnimation can tell an absent position (null) from a
/// real one.
/// </summary>
public class MyVector3
{
    public float x;

    public float y;

    public float z;
    public MyVector3(Vector3 v3) {
        x = v3.x;
        y = v3.y;
        z = v3.z;
    }

    public Vector3 ToVector3() {
        return new Vector3(x, y, z);
    }
}
