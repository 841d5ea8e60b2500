/*
 * Fills one opponent hero slot from an ArenaHero, and on click asks the server for that opponent's
 * lineup. It first remembers the hero and opponent on ArenaInManager, so the arena screen can show
 * this hero once the reply arrives.
 */
using UnityEngine;

/// <summary>
/// 竞技场对手条目里的一个武将 头像 品质框 等级 星级
/// </summary>
public class HeroBase : MonoBehaviour
{
    public UISprite heroPic;
    public UISprite heroBack;
    public UILabel heroLevel;
    public UISprite heroStar;
    private ArenaHero arenaHero;
    private ArenaShowData arenaShowData;

    /// <summary>
    /// Both arguments are kept for OnClick. The object is activated here, so calling Init is what
    /// makes a slot visible.
    /// </summary>
    public void Init(ArenaHero arenaHero, ArenaShowData arenaShowData)
    {
        this.arenaHero = arenaHero;
        this.arenaShowData = arenaShowData;
        gameObject.SetActive(true);
        heroPic.spriteName = arenaHero.mHeroPro.GetImg();
        heroBack.spriteName = arenaHero.mHeroPro.tColorTypeImg;
        heroLevel.text = arenaHero.mHeroLv.ToString();
        heroStar.spriteName = HeroData.GetStarImgName(arenaHero.mStarLv);
    }

    /// <summary>
    /// 点头像 向服务器要这个对手的阵容 回来后由 ArenaInManager.ShowHeroDetail 显示这个武将
    /// </summary>
    void OnClick()
    {
        // These are stored before the request is sent, so the pending hero and opponent are
        // already in place whenever the reply is handled.
        ArenaInManager.Instance.waitShowArenaHero = arenaHero;
        ArenaInManager.Instance.waitShowArenaShowData = arenaShowData;
        Singleton<SendPacket>.Instance.ARENA_BATTLE_ENEMY(arenaShowData.tUserId);
    }
}
