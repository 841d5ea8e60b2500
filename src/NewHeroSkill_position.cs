/*
 * Fills one skill slot from a SkillPro, or shows an empty slot with a tip and a different
 * background when the skill is null. The HeroSkillData overload also writes the chain rate label.
 */
using UnityEngine;

public class NewHeroSkill_position : MonoBehaviour 
{
    public UILabel SkillName;
    public UISprite SkillPic;
    public UILabel SkillDes;
    public UILabel Tip;
    public UILabel Probability;
    public GameObject haveSkill;
    public UISprite back;

    public void Init(SkillPro pro)
    {
        if (pro != null)
        {
            haveSkill.SetActive(true);
            SkillName.text = pro.tSkillName;
            SkillPic.spriteName = pro.tImg;
            SkillDes.text = pro.tDesc;
            
            Tip.gameObject.SetActive(false);
            back.spriteName = "xiangqian01";
        }
        else
        {
            Tip.gameObject.SetActive(true);
            haveSkill.SetActive(false);
            back.spriteName = "xiangqian02";
        }
    }

    /// <summary>
    /// Probability is written only by this overload, and it is written even when the contained
    /// skill is null.
    /// </summary>
    internal void Init(HeroSkillData heroSkillData)
    {
        Init(heroSkillData.mSkillPro);
        Probability.text = heroSkillData.mSkillRate + "连锁";
    }
}
