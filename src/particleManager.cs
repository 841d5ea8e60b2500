/*
 * Spawns a particle prefab for a skill, then destroys it two seconds later and runs an optional
 * callback. Ids above 10 load a side-specific prefab with a 't' or 'f' suffix chosen by isEnemy.
 * Such prefabs are skipped silently if absent and are placed at a fixed world point instead of the
 * target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class particleManager : MonoBehaviour {

	public static particleManager instance;
	
	public Camera fightCamera;
	public Camera particleCamera;
	
	void Start () {
		
		if(instance == null){
			instance = this; 
		}
		
	}
	
	public void CreateEffect(int particle,Vector3 position,System.Action CallBack,bool isEnemy){
		bool isChange = false;
		GameObject obj;
		if(particle >10){ 
			if(isEnemy){
				obj = Resources.Load("Particle/" +particle + "t",typeof(GameObject)) as GameObject;
			}else{
				obj = Resources.Load("Particle/" +particle + "f",typeof(GameObject)) as GameObject;
			}
			if(obj == null){
				return;
			}
			isChange = true;
			
		}else{
			 obj = Resources.Load("Particle/" +particle,typeof(GameObject)) as GameObject;
		}
		
		GameObject obja = Instantiate(obj) as GameObject;
		
		if(obja.particleSystem != null ){
			obja.particleSystem.Play();
		}
		
		// Maps the fight camera's world position through screen space into the particle camera's
		// world, so the particle appears over the same spot.
		Vector3 v3 = particleCamera.ScreenToWorldPoint(fightCamera.WorldToScreenPoint(position));
		if(!isChange){
			obja.transform.position = v3;
		}else{
			obja.transform.position = new Vector3(0,-0.32f,0); 
		}
		if(isEnemy)
			obja.transform.rotation = Quaternion.Euler(new Vector3(obj.transform.rotation.eulerAngles.x,obj.transform.rotation.eulerAngles.y - 180,obj.transform.rotation.eulerAngles.z));
		
		
		StartCoroutine(DestoryParticle(obja,CallBack));
	}

	IEnumerator DestoryParticle(GameObject gb, System.Action CallBack){
		yield return new WaitForSeconds(2);
		Destroy(gb);
		if(CallBack != null) CallBack();
	}
}
