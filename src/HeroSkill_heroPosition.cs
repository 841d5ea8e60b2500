/*
 * One candidate-hero entry in grid2. Init draws the hero's frame, head, level and name, stars and
 * skill icons. A click opens the manager's confirm dialog for this hero.
 */
using UnityEngine;

public class HeroSkill_heroPosition : MonoBehaviour
{
    public HeroData heroData;
    public HeroSkillManager heroSkillManager;
    public UISprite heroBack;
    public UISprite heroHead;
    public UISprite[] heroSkill;
    public UILabel heroText;
    public UISprite heroStar;
    public void Init(HeroData data)
    {
        heroData = data;
        heroBack.spriteName = data.heroPro.tColorTypeImg;
        heroHead.spriteName = data.heroPro.tImgName;
        heroText.text = "LV " + data.tLv + " " + data.heroPro.tName;
        heroStar.spriteName = data.StarImg;

        // Every icon is reset to "0000" first, so slots without a skill stay blank.
        foreach (UISprite item in heroSkill)
        {
            item.spriteName = "0000";
        }
        // Element 0 holds the main skill.
        heroSkill[0].spriteName = data.GetSkillPro().tImg;

        foreach (var item in data.mHeroSkillDataManager.mHeroSkillDataList)
        {
            if (item.Value.mSkillPro != null)
            {
                Debuger.Log("item.Value.mSkillPro.tImg " + item.Value.mSkillPro.tImg);
                // The dictionary key is used directly as the index, so key 1 lands in element 1
                // and the array must be longer than the largest key.
                heroSkill[item.Key].spriteName = item.Value.mSkillPro.tImg;
            }
        }
    }

    private void OnClick()
    {
        // The dialog is activated before Init so it is visible when its labels are filled.
        heroSkillManager.heroSkill_Confirm.gameObject.SetActive(true);
        heroSkillManager.heroSkill_Confirm.Init(heroData);
    }
}
