/*
 * Shows floating text tips. It reuses a free TextTipsInfo when one exists and otherwise clones the
 * textLabel prefab under textTipsSort. Each tip is named from a rising counter so TextTipsSort can
 * order the tips by age before restacking them.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextTipsManager : MonoBehaviour
{
    public TextTipsSort textTipsSort;

    public GameObject textLabel;

    List<TextTipsInfo> textTipsHideList;
    UIPanel mPanel;
    int i;

    void Start()
    {
    }

    public void ShowTextTips(string info, Color color)
    {
        if (mPanel == null)
        {
            mPanel = GetComponent<UIPanel>();
        }
        // Raises this panel to the next free depth once other panels have been created above it,
        // keeping the tips on top.
        if (mPanel.depth < UIPanel.nextUnusedDepth - 1)
        {
            mPanel.depth = UIPanel.nextUnusedDepth;
        }

        if (textTipsHideList == null)
        {
            textTipsHideList = new List<TextTipsInfo>();
        }
        TextTipsInfo obj = textTipsHideList.Find(obj2 => obj2.isInUsed == false);
        if (obj == null)
        {
            obj = NGUITools.AddChild(textTipsSort.gameObject, textLabel).GetComponent<TextTipsInfo>();
        }
        obj.transform.localPosition = Vector3.zero;
        // Zero-padded names sort as text in numeric order, e.g. 7 becomes 00007 and comes before
        // 00012.
        obj.name = i.ToString("00000");
        obj.gameObject.SetActive(true);
        textTipsHideList.Add(obj);
        obj.Init(info, color);
        i++;
        textTipsSort.Reposition();
    }

    public void ShowTextTips(string info)
    {
        ShowTextTips(info, Color.white);
    }
}
