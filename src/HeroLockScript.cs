/*
 * A clickable slot that Init activates and links to a tips object. Clicking the slot then shows
 * that tips object, so Init must run before the first click.
 */
using UnityEngine;

public class HeroLockScript : MonoBehaviour 
{
    private GameObject tipsObj;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = GetOnClick;
    }

    public void Init(GameObject tips)
    {
        gameObject.SetActive(true);
        tipsObj = tips;
    }

    void GetOnClick(GameObject sender)
    {
        tipsObj.SetActive(true);
    }
}
