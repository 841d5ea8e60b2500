/*
 * One chain-skill slot card on the skill-swap panel. Init puts it in one of three states: a
 * learned skill with its chain rate, open but empty, or locked with the requirement to unlock it.
 * OnClick opens the manager's right panel for open slots and loads the skills that slot can learn.
 */
using UnityEngine;

public class HeroSkill_select : MonoBehaviour
{
    public UISprite skillPic;
    public UILabel skillSort;
    public UILabel skillDesc;
    public UILabel nameText;
    public HeroSkillManager heroSkillManager;
    public UILabel gailv;

    private HeroSkillData heroSkillData;

    public void Init(HeroSkillData data, HeroData hero,int id)
    {
        heroSkillData = data;
        skillSort.text = "连锁技能"+data.mSlotSeatId;
        if (data.mSkillPro != null)
        {
            heroSkillData = data;
            skillPic.spriteName = data.mSkillPro.tImg;
            nameText.text = data.mSkillPro.tSkillName;
            skillDesc.text = data.mSkillPro.tDesc;
            if (data.mSlotSeatId == 1)
            {
                // The rate is divided by 10 and shown as a percent, so a rate of 350 shows as 35%.
                // Slot 1 chains from the hero's main skill.
                gailv.text = "连锁概率" + HeroSkillDataManager.GetSkillRate(hero.GetSkillPro(), data.mSkillPro) / 10 + "%";
            } else
            {
               // Later slots chain from the slot before them: for id 3 the skill under key 2 is
               // used.
               gailv.text = "连锁概率" + HeroSkillDataManager.GetSkillRate(hero.mHeroSkillDataManager.mHeroSkillDataList[id - 1].mSkillPro, data.mSkillPro) / 10 + "%";
            }
        }
        else if (data.IsOpen())
        {
            skillPic.spriteName = "0000";
            skillDesc.text = "请更换技能";
            nameText.text = "已开启";
            gailv.text = string.Empty;
        }
        else
        {
            skillPic.spriteName = "suo";
            skillDesc.text = "暂未开启";
            gailv.text = string.Empty;
            // Slot 1 unlocks with a blue card and slot 2 with a gold card, while slot 3 is shown
            // as not yet available.
            switch (data.mSlotSeatId)
            {
                case 1:
                    nameText.text = "蓝卡开启";
                    break;
                case 2:
                    nameText.text = "金卡开启";
                    break;
                case 3:
                    nameText.text = "暂未开放";
                    break;
            }
        }
    }

    private void OnClick()
    {
        // "suo" is the sprite Init sets only for locked slots, so locked cards ignore clicks.
        if (skillPic.spriteName == "suo")
        {
            return;
        }

        // Right is shown before the IsOpen check, so the panel opens even when the method returns
        // early.
        heroSkillManager.Right.SetActive(true);
        if (!heroSkillData.IsOpen())
        {
            return;
        }
        heroSkillManager.ShowStep1(heroSkillData.mSkillPro);
        if (heroSkillData == null)
        {
            Debuger.Log("empty");
            return;
        }
        heroSkillManager.InitSkillList(heroSkillData.mSlotSeatId);
    }
}
