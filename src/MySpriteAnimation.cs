/*
 * Forwards frame rate and looping to a UISpriteAnimation on this object or a child. Each setter
 * looks the component up again and does nothing if none is found. Values can therefore be set
 * right after instantiation, before Start has run.
 */
using UnityEngine;

public class MySpriteAnimation : MonoBehaviour 
{

    public UISpriteAnimation spriteAnimation;
    
    public int framesPerSecond
    {
        set
        {
            spriteAnimation = GetComponentInChildren<UISpriteAnimation>();
            if (spriteAnimation != null)
            {
                spriteAnimation.framesPerSecond = value;
            }
        }
    }

    public bool loop
    {
        set 
        {
            spriteAnimation = GetComponentInChildren<UISpriteAnimation>();
            if (spriteAnimation != null)
            {
                spriteAnimation.loop = value;
            } 
        }
    }

	
	void Start () {
        spriteAnimation = GetComponentInChildren<UISpriteAnimation>();
	}
}
