using UnityEngine;
/// <summary>
/// 图鉴系统里的英雄预设
/// </summary>
public class IllustrationHero : MonoBehaviour 
{
    /// <summary>
    /// 英雄图
    /// </summary>
    public UISprite heroPic;
    /// <summary>
    /// 英雄框
    /// </summary>
    public UISprite heroBack;
    /// <summary>
    /// 英雄名字
    /// </summary>
    public UILabel heroName;
    /// <summary>
    /// 管理者
    /// </summary>
    public IllustrationManage manager;
    /// <summary>
    /// 英雄属性
    /// </summary>
    private HeroPro data;
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="data"></param>
    public void Init(HeroPro data)
    {
        this.data = data;
        heroPic.spriteName = data.GetImg();
        heroBack.spriteName = data.tColorTypeImg;
        heroName.text = data.GetName();
    }
    /// <summary>
    /// 点击之后的弹出窗
    /// </summary>
    void OnClick()
    {
        AudioManager.Instance.HeroSpeak(data);
        if (heroPic.spriteName == "wenhao")
        {
            manager.createPop(data,false);
        }
        else
        {
            manager.createPop(data,true);
        }
    }
}
