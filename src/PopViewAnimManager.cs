/*
 * Plays the entrance and exit animations of popup panels: sliding them from or to a screen edge
 * with iTween, scaling them, or fading them with NGUI's TweenAlpha. The static PlayIn and PlayOut
 * animate any object and name a method to be messaged on completion; the instance versions animate
 * this object with its own inAnim, outAnim and duration. Init stores the settings and starts the
 * entrance at once, or Start does so when playStart is set. PlayOut(true) makes AnimOver destroy
 * the object when the exit ends.
 */
using UnityEngine;
using System.Collections;

public class PopViewAnimManager : MonoBehaviour
{
    /// <summary>
    /// Offsets just off screen: 720 vertically and 1140 horizontally in local units.
    /// </summary>
    private static Vector3 upPos = new Vector3(0f, 720f, 0f);
    private static Vector3 downPos = new Vector3(0f, -720f, 0f);
    private static Vector3 leftPos = new Vector3(-1140f, 0f, 0f);
    private static Vector3 rightPos = new Vector3(1140f, 0f, 0f);

    public PopViewInOutAnim inAnim;
    public PopViewInOutAnim outAnim;
    public float duration = 0.5f;
    public bool playStart;

    /// <summary>
    /// Set by PlayOut and read by AnimOver once the exit animation completes.
    /// </summary>
    private bool destroy;

    void Start()
    {
        if (playStart)
        {
            PlayIn();
        }
    }

    public void Init(PopViewInOutAnim inAnim, PopViewInOutAnim outAnim, float durition)
    {
        this.inAnim = inAnim;
        this.outAnim = outAnim;
        this.duration = durition;
        PlayIn();
    }


    public void PlayIn()
    {
        PlayIn(gameObject, inAnim, duration, gameObject, "InAnimEnd");
    }

    public static void PlayIn(GameObject target, PopViewInOutAnim inAnim, float duration = 0.5f, GameObject messageRecever = null, string methodName = "")
    {
        // Resets position and scale first because MoveFrom and ScaleFrom animate from the given
        // value back to the current one. An UpToDown entrance therefore slides from (0, 720, 0) to
        // the origin.
        target.transform.localPosition = Vector3.zero;
        target.transform.localScale = Vector3.one;
        Hashtable t = iTween.Hash("time", duration, "islocal", true);
        if (messageRecever != null)
        {
            t.Add("oncomplete", methodName);
            t.Add("oncompletetarget", messageRecever);
        }
        switch (inAnim)
        {
            case PopViewInOutAnim.UpToDown:
                t.Add("position", upPos);
                iTween.MoveFrom(target, t);
                break;
            case PopViewInOutAnim.DownToUp:
                t.Add("position", downPos);
                iTween.MoveFrom(target, t);
                break;
            case PopViewInOutAnim.LeftToRight:
                t.Add("position", leftPos);
                iTween.MoveFrom(target, t);
                break;
            case PopViewInOutAnim.RightToLeft:
                t.Add("position", rightPos);
                iTween.MoveFrom(target, t);
                break;
            case PopViewInOutAnim.ZoomIn:
                // Uses the shared hashtable, so the completion message is also registered for
                // ZoomIn.
                t.Add("scale", new Vector3(0f, 0f, 0f));
                iTween.ScaleFrom(target, t);
                break;
            case PopViewInOutAnim.FadeIn:
                TweenAlpha tweenAlpha = target.GetComponent<TweenAlpha>();
                if (tweenAlpha == null)
                {
                    tweenAlpha = target.AddComponent<TweenAlpha>();

                }
                tweenAlpha.from = 0f;
                tweenAlpha.to = 1f;
                // Restarts the fade from alpha 0 each time, including when an earlier TweenAlpha
                // on the target is reused.
                tweenAlpha.ResetToBeginning();
                tweenAlpha.PlayForward();
                tweenAlpha.duration = duration;
                tweenAlpha.callWhenFinished = methodName;
                tweenAlpha.eventReceiver = messageRecever;
                break;
            default:
                break;
        }
    }

    public void PlayOut(bool destroy)
    {
        this.destroy = destroy;
        PlayOut(gameObject, outAnim, duration, gameObject, "AnimOver");
    }

    /// <summary>
    /// Unlike PlayIn, it does not reset the transform and tweens to the off-screen point with an
    /// ease-out-expo curve. Exit directions mirror the entrance: DownToUp leaves upwards to (0,
    /// 720, 0).
    /// </summary>
    public static void PlayOut(GameObject target, PopViewInOutAnim outAnim, float duration = 0.5f, GameObject messageRecever = null, string methodName = "")
    {
        Hashtable t = new Hashtable();
        t.Add("time", duration);
        t.Add("easetype", iTween.EaseType.easeOutExpo);
        t.Add("islocal", true);
        if (messageRecever != null)
        {
            t.Add("oncomplete", methodName);
            t.Add("oncompletetarget", messageRecever);
        }
        switch (outAnim)
        {
            case PopViewInOutAnim.DownToUp:
                t.Add("position", upPos);
                iTween.MoveTo(target, t);
                break;
            case PopViewInOutAnim.UpToDown:
                t.Add("position", downPos);
                iTween.MoveTo(target, t);
                break;
            case PopViewInOutAnim.LeftToRight:
                t.Add("position", rightPos);
                iTween.MoveTo(target, t);
                break;
            case PopViewInOutAnim.RightToLeft:
                t.Add("position", leftPos);
                iTween.MoveTo(target, t);
                break;
            case PopViewInOutAnim.FadeOut:
                TweenAlpha tweenAlpha = target.GetComponent<TweenAlpha>();
                if (tweenAlpha == null)
                {
                    tweenAlpha = target.AddComponent<TweenAlpha>();
                }
                tweenAlpha.from = 1f;
                tweenAlpha.to = 0f;
                tweenAlpha.ResetToBeginning();
                tweenAlpha.duration = duration;
                tweenAlpha.PlayForward();
                tweenAlpha.callWhenFinished = methodName;
                tweenAlpha.eventReceiver = messageRecever;
                break;
            case PopViewInOutAnim.ZoomOut:
                t.Add("scale", Vector3.zero);
                iTween.ScaleTo(target, t);
                break;
            default:
                // Any other value, including the entrance-only ZoomIn and FadeIn, plays nothing
                // and sends the completion message at once.
                if (messageRecever != null)
                {
                    messageRecever.SendMessage(methodName);
                }
                break;
        }

    }

    void InAnimEnd()
    {
        // Invokes NGUI's UICamera.onScreenResize delegate once the panel has settled in place.
        UICamera.onScreenResize();
    }


    void AnimOver()
    {
        if (destroy)
        {
            // Destroys only when the exit was started with PlayOut(true).
            Destroy(gameObject);
        }
    }
}
