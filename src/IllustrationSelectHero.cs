using UnityEngine;
/// <summary>
/// 下部更换英雄
/// </summary>
public class IllustrationSelectHero : MonoBehaviour 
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
    /// 英雄属性
    /// </summary>
    private HeroPro data;
    /// <summary>
    /// 管理者
    /// </summary>
    public heroInformation manager;
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="data"></param>
    public void Init(HeroPro data)
    {
        this.data = data;
        heroPic.spriteName = data.GetImg();
        heroBack.spriteName = data.tColorTypeImg;
    }
    /// <summary>
    /// 点击事件
    /// </summary>
    void OnClick()
    {
        manager.Init(data);
    }
}
