/*
 * Builds a list of heroes that are eligible for skill selection: heroes not seated in any troop
 * slot whose colour type is at least 7. Each eligible hero gets a NewHeroSkill_kuang entry
 * pointing back here, and the first one is also shown in heroShow. If no hero qualifies, a tip is
 * shown instead and heroShow is hidden. Clicking back removes this pop-up and reactivates the
 * manager's object.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewHeroSkill_selectSkill : MonoBehaviour 
{
    public GameObject prefab;
    public NewHeroSkillShow heroShow;
    public UIGrid gird;

    public NewHeroSkill_heroShow manager;
    public GameObject back;
    public UILabel tip;
    public GameObject left;

	void Start () 
    {
        UIEventListener.Get(back).onClick = Close;
        Init();
	}
    /// <summary>
    /// 关闭弹出界面事件
    /// </summary>
    /// <param name="go"></param>
    public void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
        manager.gameObject.SetActive(true);
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
       List<HeroData> list = new List<HeroData>();
        foreach (var item in Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList)
        {
            list.Add(item.Value.mHeroData);
        }
       
        int num = 0;
        foreach (var item in Singleton<UserDataManager>.Instance.heroDataManager.heroDataList)
        {
            // Contains compares the HeroData objects taken from troop seats. For example, a colour
            // type of 6 is skipped and 7 is kept.
            if (list.Contains(item.Value)||(int)item.Value.heroPro.tColorType<7)
            {
                continue;
            }
            
            // The post-increment makes this true only for the first eligible hero, which becomes
            // the initial preview.
            if (num++ == 0)
            {
                heroShow.Init(item.Value);
            }
            GameObject obj = NGUITools.AddChild(gird.gameObject, prefab);
            NewHeroSkill_kuang kuang = obj.GetComponent<NewHeroSkill_kuang>();
            kuang.Init(item.Value);
            kuang.manager = this;
                
        }
        if (num == 0) 
        {
            tip.gameObject.SetActive(true);
            heroShow.gameObject.SetActive(false);
            left.transform.position = Vector3.zero;
        }
    }
}
