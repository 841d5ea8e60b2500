/*
 * One learnable-skill entry in grid1. Init shows the offered skill and, through InitSkill, a small
 * icon and rate text for each slot entry of the offer. A click passes the offer to
 * HeroSkillManager.SelectHero.
 */
using UnityEngine;

public class HeroSkill_skillPosition : MonoBehaviour
{
    public SkillOfferShowData skillOfferShowData;
    public UILabel Skillname;
    public UISprite skillPic;
    public UISprite[] smallPic;
    public UILabel[] skillText;
    public HeroSkillManager heroSkillManager;
    public UISprite arrow;

    public void Init(SkillOfferShowData data)
    {
        skillOfferShowData = data;
        skillPic.spriteName = data.mSkillPro.tImg;
        Skillname.text = data.mSkillPro.tSkillName;
        // Icons and labels are cleared first so entries beyond the offer's slot count stay blank;
        // skillText may contain null entries.
        foreach (UISprite item in smallPic)
        {
            item.spriteName = string.Empty;
        }
        foreach (UILabel item in skillText)
        {
            if (item != null)
            {
                item.text = string.Empty;
            }
        }
        InitSkill(data);
    }
    private void OnClick()
    {
        heroSkillManager.SelectHero(skillOfferShowData);
    }
    private void InitSkill(SkillOfferShowData data)
    {
        // With exactly two slot entries the arrow is hidden, and nothing in this class turns it
        // back on.
        if (data.mSkillOfferSlotShowData.Count == 2)
        {
            arrow.enabled = false;
        }
        // The loop index is used in both arrays, so smallPic must be at least Count long. Null
        // entries are skipped and keep the cleared state.
        for (int i = 0; i < data.mSkillOfferSlotShowData.Count; i++)
        {
            if (data.mSkillOfferSlotShowData[i] != null)
            {
                smallPic[i].spriteName = data.mSkillOfferSlotShowData[i].mSkillPro.tImg;
                if (skillText[i] != null)
                {
                    skillText[i].text = data.mSkillOfferSlotShowData[i].mRateStr;
                }
            }
        }
    }
}
