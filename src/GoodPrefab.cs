/*
 * Sets its sprite from the card's image, then hands the card to base setup.
 */
using UnityEngine;

public class GoodPrefab : ItemBase
{
    private ICard icard;
    public void Init(ICard data)
    {
        icard = data;
        KitBagAtlasManager.Instance.SetSprite(GetComponent<UISprite>(), icard.GetImg());
        InitBase(data);
    }
}
