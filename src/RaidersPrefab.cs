using UnityEngine;
/// <summary>
/// 攻略实例预设
/// </summary>
public class RaidersPrefab : MonoBehaviour 
{
    /// <summary>
    /// 标题
    /// </summary>
    public UILabel title;
    /// <summary>
    /// 内容
    /// </summary>
    public UILabel content;
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="data"></param>
    public void Init(RaidersPro data)
    {
        title.text = data.tTitle;
        content.text = data.tContent;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="data"></param>
    public void Init(ExplanationPro data)
    {
        title.text = data.tTitle;
        content.text = data.tContent;
    }
}
