/*
 * Keeps a pool of sprite icons under this object, and the pool only grows. Init reuses entries by
 * index and instantiates the prefab only when the list has more entries than the pool. It then
 * hides the surplus icons and asks the UIGrid to lay out again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 战斗中武将的状态图标 每个加成一个图标 排在 UIGrid 里
/// </summary>
public class StateIconGrid : MonoBehaviour
{
    public GameObject iconPrefab;   //图标模板(UISprite)
    private List<UISprite> iconList = new List<UISprite>();

    public void Init(List<Addition> additionList)
    {
        for (int i = 0; i < additionList.Count; i++)
        {
            if (i >= iconList.Count)
            {
                iconList.Add(NGUITools.AddChild(gameObject, iconPrefab).GetComponent<UISprite>());
            }
            iconList[i].gameObject.SetActive(true);
            // The sprite name is the addition type plus "_up" or "_down", so the atlas needs both
            // variants for every type that can appear.
            iconList[i].spriteName = additionList[i].additionType + (additionList[i].isGood ? "_up" : "_down");
        }
        for (int i = additionList.Count; i < iconList.Count; i++)
        {
            iconList[i].gameObject.SetActive(false);
        }
        GetComponent<UIGrid>().repositionNow = true;
    }
}
