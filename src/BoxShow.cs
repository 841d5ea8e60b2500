/*
 * Plays the OpenBox animation on this object's Animator, in one overload after setting the sprite
 * through the kit-bag atlas manager. DestoryThis runs the playEnd callback only when one is set.
 */
using UnityEngine;

public class BoxShow : MonoBehaviour {

    UIPlayAnimation playAnimation ;

    Animator animator;

    public System.Action playEnd;

    public UISprite sprite;

    void Awake ()
    {
        playAnimation = GetComponent<UIPlayAnimation>();

        animator = GetComponent<Animator>();
    }

    void Start()
    {
    }

    public void Play()
    {
       // The animator is enabled right before each Play, so a disabled animator still plays the
       // clip.
       animator.enabled = true;
       animator.Play("OpenBox");
    }

    public void Play(string spriteName)
    {
        sprite.spriteName = spriteName;
        KitBagAtlasManager.Instance.SetSprite(sprite,spriteName);
        animator.enabled = true;
        animator.Play("OpenBox");
    }

    public void DestoryThis()
    {
        if (playEnd != null)
        {
            playEnd();
            Debuger.LogError("PlayerEnd");
        }
    }
}
