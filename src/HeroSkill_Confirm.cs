/*
 * Confirmation dialog for consuming a hero. HeroSkill_heroPosition.OnClick activates it and calls
 * Init. Yes forwards the hero to HeroSkillManager.ChangeSkill and hides the dialog, while close
 * only hides it.
 */
using UnityEngine;

public class HeroSkill_Confirm : MonoBehaviour
{
    public UILabel title;
    public HeroSkill_heroPosition heroSkill_heroPosition;
    public UISprite skillPic;
    public UIButton yesBtn;
    public UIButton closeBtn;
    public HeroSkillManager heroSkillManager;

    private HeroData heroData;
    private void Start()
    {
        UIEventListener.Get(yesBtn.gameObject).onClick = Confirm;
        UIEventListener.Get(closeBtn.gameObject).onClick = Close;
    }
    private void Close(GameObject go)
    {
        gameObject.SetActive(false);
    }
    private void Confirm(GameObject go)
    {
        heroSkillManager.ChangeSkill(heroData);
        gameObject.SetActive(false);
    }
    public void Init(HeroData data)
    {
        heroData = data;
        title.text = "确定要吞噬" + data.tLv + "级" + data.heroPro.tName;
        heroSkill_heroPosition.Init(data);
        // Reads the manager's current offer, so SelectHero must have run before this dialog opens.
        skillPic.spriteName = heroSkillManager.skillOfferShowData.mSkillPro.tImg;
    }
}
