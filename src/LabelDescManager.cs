/*
 * On start, replaces the UILabel's text with the scene-language string keyed by strName; the text
 * is kept when there is no label or no string.
 */
using UnityEngine;

public class LabelDescManager : MonoBehaviour
{
    public string strName;
    private UILabel label;
    
    void Start()
    {
        label = GetComponent<UILabel>();
        if (label == null)
        {
            return;
        }
        string str=Singleton<UserDataManager>.Instance.downLoadDataManager.GetSceneLanguageProStr(strName);
        if (!string.IsNullOrEmpty(str))
        {
            label.text = str;
        }
    }
   
}
