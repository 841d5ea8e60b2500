/*
 * Fills one selectable hero card in an evolve list and toggles its check mark on click. Awake
 * hooks the button and clears the mark. Init then overwrites the visuals and the starting checked
 * state from a HeroData. Select asks heroEvolveList.Choose before it checks an unchecked card.
 */
using UnityEngine;

public class EvolveListPosition : MonoBehaviour
{
    public UISprite heroBack;//武将背景
    public UISprite heroHead;//武将头像
    public UILabel heroText;//武将名称及等级
    public UISprite[] heroSkill;//武将技能
    public UISprite Check;//选择标记
    public UIButton SelectBtn;//选择按钮
    public HeroData heroData;//武将信息
    public HeroEvolveList heroEvolveList;//卡牌列表管理

    public bool isChecked;//是否被选中的标志位
    public UISprite heroStar;//武将星级

    public void Init ( HeroData data,bool bl )//以武将信息填充格子信息并赋值
    {
        foreach ( UISprite skill in heroSkill )//清空技能图标
        {
            skill.spriteName = string.Empty;
        }
        heroStar.spriteName = data.StarImg;
        heroData = data;
        heroBack.spriteName = data.heroPro.tColorTypeImg;
        heroHead.spriteName = data.heroPro.tImgName;
        heroText.text = "LV " + data.tLv + " " + heroData.heroPro.tName;
        Check.enabled = bl;
        isChecked = bl;

        // Slot 0 always takes the skill from GetSkillPro. The loop starts at 1 and fills slot i
        // from list entry i, and entries with a null mSkillPro leave their slot empty after the
        // reset above.
        heroSkill[ 0 ].spriteName = data.GetSkillPro().tImg;//依次填充已有技能
        for ( int i = 1 ; i < data.mHeroSkillDataManager.mHeroSkillDataList.Count ; i++ )
        {
            if ( data.mHeroSkillDataManager.mHeroSkillDataList[i].mSkillPro != null )
            { 
                heroSkill[i].spriteName = data.mHeroSkillDataManager.mHeroSkillDataList[i].mSkillPro.tImg;
            }
        }
        
    }
    void Awake()
    {
        UIEventListener.Get( SelectBtn.gameObject ).onClick = this.Select;//增加选择监听器
        Check.enabled = false;//初始化让对号不可见
        isChecked = false;
    }
    private void Select(GameObject go )
    {
        // Because of short-circuiting, Choose is called only when the card is unchecked, so
        // unchecking always goes through without asking.
        if ( isChecked == false && heroEvolveList.Choose() == false )//已经被选中的再点不重复触发选择
    	{ 
            return;
        }
        isChecked = !isChecked;
        Check.enabled = !Check.enabled;
    }
}
