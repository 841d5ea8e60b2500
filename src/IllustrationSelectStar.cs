using UnityEngine;
/// <summary>
/// 选择星级
/// </summary>
public class IllustrationSelectStar : MonoBehaviour 
{
    /// <summary>
    /// 管理者
    /// </summary>
    public heroInformation manager;
    /// <summary>
    /// 星级
    /// </summary>
    public int star;
    /// <summary>
    /// 点击事件
    /// </summary>
    void OnClick()
    {
        manager.SelectStar(star);
    }

}
