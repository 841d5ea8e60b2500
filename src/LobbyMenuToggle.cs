/*
 * Colors a lobby menu sprite by the state of its UIToggle; turning the toggle on also centers the
 * scroll view on controledObj.
 */
using UnityEngine;

public class LobbyMenuToggle : MonoBehaviour
{
    public UISprite targetSprite;
    public UICenterOnChild mCenterOnChild;
    public Color normal = Color.white;
    public Color toggle = new Color(1f, 0.53333336f, 0.20f);
    public GameObject controledObj;

    private UIToggle mToggle;

    public UIToggle controlToggle
    {
        get
        {
            // Lazily cached; OnToggle shares the same cached field.
            if (mToggle == null) mToggle = gameObject.GetComponent<UIToggle>();
            return mToggle;
        }
    }
    public void OnToggle()
    {
        if (mToggle == null) mToggle = gameObject.GetComponent<UIToggle>();
        if (mToggle.value)
        {
            targetSprite.color = toggle;
            // Centering happens only when the toggle turns on.
            mCenterOnChild.CenterOn(controledObj.transform);
        }
        else
        {
            // Turning off just restores the normal color.
            targetSprite.color = normal;
        }
    }
}
