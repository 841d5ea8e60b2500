/*
 * Plays the skill-link banner for one hero in timed steps. Init sets the name and texture, mirrors
 * the banner for the opponent, prepares the skill rows and starts StartShow. StartShow reveals the
 * portrait, then the earlier links in full, fills link index, shows the next one empty, calls
 * showOver and hides the banner.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillLinkShowManager : MonoBehaviour {

  public UITexture heroTex;
  public UILabel heroNameLabel;

  public SkillLinkElement[] skillLinkElementList;

  private int index;

  public void Init(string heroName, string heroImgName, int index, List<SkillPro> skillProList, bool isSelf, System.Action showOver){
    heroNameLabel.text = heroName;

    Texture tex = null;
    // Textures are cached in FightingManager.textureList. A texture that fails to load is not
    // cached, so it is looked up again on the next show.
    if (FightingManager.Instance.textureList.ContainsKey(heroImgName)) {
      tex = FightingManager.Instance.textureList[heroImgName];
    } else {
      tex = Resources.Load ("HeroTex/" + heroImgName) as Texture;
      if(tex != null){
        FightingManager.Instance.textureList.Add(heroImgName, tex);
      }else{
        Debuger.LogError("HeroTex not found ! heroTex name :" + heroImgName);
      }
    }
    heroTex.mainTexture = tex;

    this.index = index;
    if (!isSelf) {
      Quaternion qu = Quaternion.Euler (new Vector3 (0,180,0));
      transform.localRotation = qu;
      heroNameLabel.transform.localRotation = qu;
    }else{
      Quaternion qu = Quaternion.Euler (new Vector3 (0, 0, 0));
      transform.localRotation = qu;
      heroNameLabel.transform.localRotation = qu;
    }

    heroNameLabel.gameObject.SetActive (false);
    heroTex.gameObject.SetActive (false);

    // skillLinkElementList must hold at least as many elements as skillProList; the rest are
    // simply hidden.
    for(int i = 0; i < skillProList.Count; i ++){

      skillLinkElementList[i].Init(skillProList[i].tSkillName, isSelf);
      skillLinkElementList[i].gameObject.SetActive(false);
    }

    for (int i = skillProList.Count; i < skillLinkElementList.Length; i ++) {
      skillLinkElementList[i].gameObject.SetActive (false);
    }

    StartCoroutine(StartShow(showOver));
  }

  IEnumerator StartShow(System.Action showOver) {
    yield return new WaitForSeconds(FightingManager.GetWaitTime (FightingTimeTypeEnum.SKILL_LINK_BACKGROUD_COMEOUT_TIME));

    heroTex.gameObject.SetActive (true);
    heroNameLabel.gameObject.SetActive (true);

    yield return new WaitForSeconds(FightingManager.GetWaitTime (FightingTimeTypeEnum.SKILL_LINK_HERO_COMEOUT_TIME));

    // index is 1-based. For index 3, elements 0 and 1 appear full and element 2 fills over the
    // lock time, so index must be at least 1.
    for(int i = 0; i < index - 1; i ++){
      skillLinkElementList[i].gameObject.SetActive (true);
      skillLinkElementList[i].ShowLinkSprite (1, false);
    }

    skillLinkElementList[index - 1].gameObject.SetActive (true);
    skillLinkElementList[index - 1].ShowLinkSprite(0, true);

    if (index == 2) {
      AudioManager.Instance.PlayAudio(4012);
    } else {
      AudioManager.Instance.PlayAudio(4013);
    }

    yield return new WaitForSeconds (FightingManager.GetWaitTime (FightingTimeTypeEnum.SKILL_LINK_LOCK_COMEOUT_TIME));

    // The following link, if one exists, is shown empty and not animated.
    if (index < skillLinkElementList.Length) {
      skillLinkElementList [index].gameObject.SetActive (true);
      skillLinkElementList [index].ShowLinkSprite (0, false);
    }

    yield return new WaitForSeconds (FightingManager.GetWaitTime (FightingTimeTypeEnum.SKILL_LINK_SECOUND_COMEOUT_TIME));

    // The callback runs before the banner hides itself.
    if(showOver != null){
      showOver ();
    }

    gameObject.SetActive (false);
  }
}
