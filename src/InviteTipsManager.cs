/*
 * Hides its own object when the grey background behind it is clicked, closing the tips pop-up.
 */
using UnityEngine;
/// <summary>
/// 邀请提示管理类
/// </summary>
public class InviteTipsManager : MonoBehaviour 
{
    /// <summary>
    /// 遮挡背景
    /// </summary>
    public GameObject GrayBagd;
	void Start () 
    {
        UIEventListener.Get(GrayBagd).onClick = GetClose;
	}

    void GetClose(GameObject sender)
    {
        gameObject.SetActive(false);
    }
}
