/*
 * Sets a hero portrait and its quality frame from one HeroPro table row.
 */
using UnityEngine;

/// <summary>
/// 武将头像 头像图和品质框
/// </summary>
public class HeroHead : MonoBehaviour
{
    public UISprite heroPic;
    public UISprite heroBack;

    public void Init(HeroPro data)
    {
        heroPic.spriteName = data.GetImg();
        heroBack.spriteName = data.tColorTypeImg;
    }
}
