using UnityEngine;
/// <summary>
/// 特殊商品
/// </summary>
public class Slot  
{
    /// <summary>
    /// 商品图片
    /// </summary>
    public string iconName;
    /// <summary>
    /// 特殊商品名称
    /// </summary>
    public string name;
    /// <summary>
    /// 特殊商品数量
    /// </summary>
    public string number;
    /// <summary>
    /// 特殊商品介绍
    /// </summary>
    public string Description;

}
