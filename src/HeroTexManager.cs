/*
 * Coordinates the battle portraits for both sides. Each side has two HeroTexShow slots used in
 * turn, so a new hero is set up in the hidden slot while the shown one tweens out. ShowHero picks
 * the side by the attacker's camp and records which slot holds the defender, and BeHited later
 * flashes that slot. ShowSkill shows a camp's skill banner; every ShowHero clears banners through
 * HideSkill, so a banner only stays if it is shown after the heroes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroTexManager : MonoBehaviour
{
    /// <summary>
    /// Two entries per side are expected; index 0 and 1 swap roles between shows.
    /// </summary>
    public HeroTexShow[] selfHeroTexShow;
    public HeroTexShow[] enemyHeroTexShow;

    public UITexture selfSkillTexture;
    public TweenPosition selfSkillNameTween;
    public TweenPosition enemySkillNameTween;
    public UITexture enemySkillTexture;
    public UILabel selfSkillName;
    public UILabel enemySkillName;

    public TweenPosition[] labelTweens;
    /// <summary>
    /// Slot that showed the defender on the last ShowHero call; null until then.
    /// </summary>
    HeroTexShow beHitedHeroTex;

    void Awake()
    {
        // Set here in Awake, overriding any inspector duration for the skill name slide.
        selfSkillNameTween.duration = 0.2f;
        enemySkillNameTween.duration = 0.2f;
    }

    void Start()
    {
        selfSkillTexture.gameObject.SetActive(false);
        enemySkillTexture.gameObject.SetActive(false);
    }
    /// <summary>
    /// 显示战斗人物)
    /// </summary>
    public void ShowFighting()
    {
        for (int i = 0; i < labelTweens.Length; i++)
        {
            labelTweens[i].PlayForward();
        }
    }

    /// <summary>
    /// 显示英雄-单体
    /// </summary>
    /// <param name="attacker"></param>
    /// <param name="defender"></param>
    public void ShowHero(HeroFighting attacker, HeroFighting defender)
    {
        // The attacker keeps its slot without becoming a hit target; the defender's slot on the
        // opposite side becomes the hit target.
        if (attacker.heroCamps == Camps.Self)
        {
            ShowAndHideFunc(selfHeroTexShow, attacker, false);
            ShowAndHideFunc(enemyHeroTexShow, defender, true);
        }
        else
        {
            ShowAndHideFunc(selfHeroTexShow, defender, true);
            ShowAndHideFunc(enemyHeroTexShow, attacker, false);
        }
    }
    /// <summary>
    /// 显示英雄－群体
    /// </summary>
    /// <param name="attacker"></param>
    /// <param name="defender"></param>
    public void ShowHero(HeroFighting attacker, List<HeroFighting> defender)
    {
        if (attacker.heroCamps == Camps.Self)
        {
            ShowAndHideFunc(selfHeroTexShow, attacker, false);
            // Defenders shown as a group always take the swapped slot, which becomes the hit
            // target.
            ShowAndHideFunc(enemyHeroTexShow, defender);
        }
        else
        {
            ShowAndHideFunc(selfHeroTexShow, defender);
            ShowAndHideFunc(enemyHeroTexShow, attacker, false);
        }
    }
    /// <summary>
    /// 切换显示 - 单体
    /// </summary>
    /// <param name="heroTexShows"></param>
    /// <param name="heroFighting"></param>
    private void ShowAndHideFunc(HeroTexShow[] heroTexShows, HeroFighting heroFighting, bool isBeHited)
    {
        HideSkill();

        // Whichever slot is showing decides the swap: if it already holds this hero, only its tint
        // is reset and nothing tweens; otherwise the hidden slot is initialized and the shown one
        // hidden.
        if (heroTexShows[0].isShow)
        {
            if (heroTexShows[0].heroFighting == heroFighting)
            {
                heroTexShows[0].texture.color = Color.white;
                if (isBeHited)
                {
                    beHitedHeroTex = heroTexShows[0];
                }
                return;
            }
            //hide this
            heroTexShows[0].Hide();
            //show next
            heroTexShows[1].Init(heroFighting);
            if (isBeHited)
            {
                beHitedHeroTex = heroTexShows[1];
            }
        }
        else
        {
            if (heroTexShows[1].heroFighting == heroFighting)
            {
                heroTexShows[1].texture.color = Color.white;
                if (isBeHited)
                {
                    beHitedHeroTex = heroTexShows[1];
                }
                return;
            }
            heroTexShows[1].Hide();
            heroTexShows[0].Init(heroFighting);
            if (isBeHited)
            {
                beHitedHeroTex = heroTexShows[0];
            }
        }
    }

    /// <summary>
    /// 切换显示 - 群体
    /// </summary>
    /// <param name="heroTexShows"></param>
    /// <param name="heroFightingList"></param>
    private void ShowAndHideFunc(HeroTexShow[] heroTexShows, List<HeroFighting> heroFightingList)
    {
        HideSkill();
        // A group never matches the shown hero, because group Init clears heroFighting, so the
        // slots always swap.
        if (heroTexShows[0].isShow)
        {
            //hide this
            heroTexShows[0].Hide();
            //show next
            heroTexShows[1].Init(heroFightingList);
            beHitedHeroTex = heroTexShows[1];
        }
        else
        {
            heroTexShows[1].Hide();
            heroTexShows[0].Init(heroFightingList);
            beHitedHeroTex = heroTexShows[0];
        }
    }

    /// <summary>
    /// 显示技能
    /// </summary>
    /// <param name="heroFighting"></param>
    /// <returns></returns>
    public IEnumerator ShowSkill(HeroFighting heroFighting)
    {
        Debuger.Log("ShowSKill" + heroFighting.heroCamps + heroFighting.heroData.GetName() + Time.time);
        UILabel targetLabel = null;
        TweenPosition tp = null;
        UITexture targetTexture;

        if (heroFighting.heroCamps == Camps.Self)
        {
            targetTexture = selfSkillTexture;
            targetLabel = selfSkillName;
            tp = selfSkillNameTween;
        }
        else
        {
            targetTexture = enemySkillTexture;
            targetLabel = enemySkillName;
            tp = enemySkillNameTween;
        }

        // Clears both camps' banners so only one skill name is visible at a time.
        HideSkill();

        targetTexture.gameObject.SetActive(true);
        // The label stays hidden while the banner background slides in, and it only gets its text
        // after the configured skill-background wait.
        targetLabel.gameObject.SetActive(false);
        tp.ResetToBeginning();
        tp.PlayForward();

        yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.SKILL_BACKGROUND_WAIT_TIME));

        targetLabel.gameObject.SetActive(true);

        if (!heroFighting.isSkillLink)
        {
            targetLabel.text = heroFighting.skillPro.tSkillName;
        }
        else
        {
            // skillLinkIndex is read as one-based here, so it must be at least 1 when isSkillLink
            // is set.
            targetLabel.text = heroFighting.heroSkillLinkList[heroFighting.skillLinkIndex - 1].tSkillName;
        }
    }

    public void HideSkill()
    {
        if (selfSkillName.GetActive())
        {
            selfSkillName.gameObject.SetActive(false);
        }
        if (selfSkillTexture.GetActive())
        {
            selfSkillTexture.gameObject.SetActive(false);
        }
        if (enemySkillName.GetActive())
        {
            enemySkillName.gameObject.SetActive(false);
        }
        if (enemySkillTexture.GetActive())
        {
            enemySkillTexture.gameObject.SetActive(false);
        }
    }

    public void BeHited(HeroFighting hitedHero)
    {
        // Plays the single-hero animator flash on the recorded slot; does nothing before the first
        // ShowHero.
        if (beHitedHeroTex != null)
        {
            beHitedHeroTex.BeHited();
        }
    }

    public void BeHited()
    {
        // Runs the group hit sweep as a coroutine on the slot itself, so it needs a prior ShowHero
        // and stops if that slot's GameObject is deactivated.
        beHitedHeroTex.StartCoroutine(beHitedHeroTex.SkillBeHited());
    }
}
