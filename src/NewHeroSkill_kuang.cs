/*
 * One hero row in the hero picker. Init shows the hero's image, colour, name, level, stars and
 * total attack, defence and HP. A click passes the hero to manager.heroShow and moves the
 * highlight to this row.
 */
using UnityEngine;

public class NewHeroSkill_kuang : MonoBehaviour
{
    public UISprite heroPic;
    public UISprite heroColor;
    public UILabel heroName;
    public UILabel heroLv;
    public UILabel atk;
    public UILabel defend;
    public UILabel health;
    public NewHeroSkill_selectSkill manager;
    public UISprite heroStar;

    private HeroData heroData;

    public void Init(HeroData data)
    {
        heroData = data;
        heroPic.spriteName = data.GetImg();
        heroColor.spriteName = data.heroPro.tColorTypeImg;
        heroName.text = data.heroPro.GetName();
        heroLv.text = data.tLv.ToString();
        AdditionData totalData = data.totalAdditionData;
        atk.text = totalData.atk.ToString();
        defend.text = totalData.defend.ToString();
        health.text = totalData.hp.ToString();
        heroStar.spriteName = data.StarImg;
    }

    private void OnClick()
    {
        manager.heroShow.Init(heroData);
        // Every sibling gets "xuanzhe02" and then this row gets "xuanzhe01", so exactly one row is
        // highlighted; each child of the parent must have a UISprite.
        foreach (Transform item in transform.parent)
        {
            item.gameObject.GetComponent<UISprite>().spriteName = "xuanzhe02";
        }
        GetComponent<UISprite>().spriteName = "xuanzhe01";
    }
}
