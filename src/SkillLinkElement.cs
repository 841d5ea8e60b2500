/*
 * Shows one skill in the link display: a name label plus a fill bar that Update grows from its
 * current fill to full over SKILL_LINK_LOCK_COMEOUT_TIME.
 */
using UnityEngine;

public class SkillLinkElement : MonoBehaviour {

  public UILabel skillNameLabel;
  public UISprite skillLinkSprite;

  private bool isShow;

  private float speed;

  public void Init(string skillName, bool isSelf){
    skillNameLabel.text = skillName;

    float lineShowTime = FightingManager.GetWaitTime (FightingTimeTypeEnum.SKILL_LINK_LOCK_COMEOUT_TIME);
    // For example, a time of 0.5 s gives a speed of 2, so the fill goes from 0 to 1 in half a
    // second.
    speed = 1.0f / lineShowTime;

    if (!isSelf) {
      if (skillLinkSprite != null) {
        skillLinkSprite.fillAmount = 0f;
      }
      // The label is turned back by 180° on the opponent's side so its text is not mirrored.
      skillNameLabel.transform.localRotation = Quaternion.Euler (new Vector3 (0, 180, 0));

    } else {
      skillNameLabel.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));
    }
    isShow = false;
  }

  public void ShowLinkSprite(float value, bool isShow){
    if(skillLinkSprite != null){
      skillLinkSprite.fillAmount = value;
      // The sprite's Update is called directly so the new fill shows at once.
      skillLinkSprite.Update ();
    }
    this.isShow = isShow;
  }

  void Update(){
    // Filling stops once the fill reaches 1 or when there is no sprite.
    if (isShow) {
      if (skillLinkSprite != null && skillLinkSprite.fillAmount < 1) {
        skillLinkSprite.fillAmount += speed * Time.deltaTime;
      } else {
        isShow = false;
      }
    }
  }
}
