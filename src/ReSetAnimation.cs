/*
 * SetAnim switches the object's UISprite to the first sprite listed in its atlas.
 */
using UnityEngine;

public class ReSetAnimation : MonoBehaviour 
{
    public void SetAnim()
    {
        UISpriteAnimation sp = GetComponent<UISpriteAnimation>();
        UISprite sr = GetComponent<UISprite>();
        sr.spriteName = sr.atlas.spriteList[0].name;
    }
}
