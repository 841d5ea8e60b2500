/*
 * Mirrors a child SpriteRenderer's animated frame into an NGUI UI2DSprite, so Animator-driven
 * sprite animation shows inside NGUI. GetAnimator caches the child components and subscribes to
 * the fight-animation end event, which is passed on to animationPlayEnd while the object is
 * active.
 */
using System;
using UnityEngine;

public class UnitySpriteAnimToNGUI : MonoBehaviour
{
    private SpriteRenderer spriteRender;
    private Animator animator;
    public UI2DSprite ui2DSprite;
    public Action animationPlayEnd;
    private AnimEvent animEvent;

    void Awake()
    {
        GetAnimator();
    }

    void FixedUpdate()
    {
        // Copies the current frame on each fixed step and resizes the sprite to its pixel size;
        // this is skipped while the object is inactive or has no renderer.
        if (NGUITools.GetActive(gameObject) && spriteRender != null)
        {
            ui2DSprite.sprite2D = spriteRender.sprite;
            ui2DSprite.MakePixelPerfect();
        }
    }

    public void GetAnimator()
    {
        spriteRender = GetComponentInChildren<SpriteRenderer>();
        animator = GetComponentInChildren<Animator>();
        ui2DSprite = GetComponent<UI2DSprite>();
        animEvent = GetComponentInChildren<AnimEvent>();
        if (animEvent != null)
        {
            animEvent.fightingAnimEnd += FightingPlayEnd;
        }
        if (animator != null)
        {
            ui2DSprite.sprite2D = spriteRender.sprite;
            ui2DSprite.MakePixelPerfect();
        }
    }

    public void PlayAnimation(string clip)
    {
        if (NGUITools.GetActive(gameObject))
        {
            // A clip already playing as layer 0's current state is not replayed, so repeated calls
            // do not restart it.
            if (animator.GetCurrentAnimatorStateInfo(0).IsName(clip))
            {
                return;
            }
            animator.Play(clip);
        }
    }

    private void FightingPlayEnd()
    {
        if (NGUITools.GetActive(gameObject))
        {
            if (animationPlayEnd != null)
            {
                animationPlayEnd();
            }
        }
    }
}
