/*
 * Reward popup for an arena exchange: Init fills the gem's icon, name and description, and tapping
 * the background destroys the popup only after DestoryThis has been called.
 */
using UnityEngine;

public class HonorAnimation : MonoBehaviour
{

    public UISprite GemPic;
    private bool isCanDestory = false;

    public UISprite back;
    public UILabel desc;
    public UILabel name;

    public void Init(GemPro data)
    {
        // Assigns the atlas holding the icon before the sprite name is set.
        KitBagAtlasManager.Instance.SetSprite(GemPic, data.GetImg());
        GemPic.spriteName = data.GetImg();
        desc.text = data.GetDesc();
        name.text = data.GetName();
    }

    public void DestoryThis()
    {
        isCanDestory = true;
    }

    void Start()
    {
        UIEventListener.Get(back.gameObject).onClick = Close;
    }

    void Close(GameObject go)
    {
        if (!isCanDestory)
        {
            return;
        }
        Destroy(gameObject);
    }
}
