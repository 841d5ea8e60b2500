/*
 * Holds references to one hero card's textures, name and skill icons, with no behaviour of its
 * own.
 */
using UnityEngine;

public class NewHeroSkill_ChangeHero : MonoBehaviour
{
    public UITexture heroBack;
    public UITexture heroPic;
    public UITexture heroGai;
    public UILabel heroName;
    public UISprite[] heroSkill;
}
