/*
 * Holds the hero shown in one seat. UpdateHero(hd) stores the hero and then redraws, while the
 * parameterless UpdateHero redraws from the stored data. Wenhao clears the data like an empty seat
 * does but shows a different sprite.
 */
using UnityEngine;

/// <summary>
/// 九宫格布阵的一个阵位 显示阵位上武将的头像和等级 拖动换位见 TroopDropItem
/// </summary>
public class TroopPosition : MonoBehaviour
{
    public UISprite heroHead;
    public UILabel heroLevel;
    public HeroData data;
    public int seatId;

    /// <summary>
    /// 清空阵位
    /// </summary>
    public void InitHero()
    {
        UpdateHero(null);
    }

    public void UpdateHero(HeroData hd)
    {
        data = hd;
        UpdateHero();
    }

    public void UpdateHero()
    {
        if (data != null)
        {
            heroHead.spriteName = data.heroPro.tImgName;
            heroLevel.text = data.tLv.ToString();
        }
        else
        {
            // A null hero shows the "kong" sprite and a blank level.
            heroHead.spriteName = "kong";
            heroLevel.text = string.Empty;
        }
    }

    /// <summary>
    /// 竞技场对手阵容不可见 显示问号
    /// </summary>
    public void Wenhao()
    {
        data = null;
        heroHead.spriteName = "wenhao";
        heroLevel.text = string.Empty;
    }
}
