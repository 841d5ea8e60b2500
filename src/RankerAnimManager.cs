/*
 * Drives a unit's sprite animation through RankerAnimation: Play picks a frame rate from the clip
 * name and the battle speed, then rebuilds and restarts the sprite list. When a clip ends,
 * OnPlayEnd calls onPlayEnd and, for death clips, fades the sprite out and moves it under the
 * battle's die parent.
 */
using System;
using UnityEngine;

public class RankerAnimManager : MonoBehaviour
{
    private RankerAnimation mUISpriteAnimation;
    public Action onPlayEnd = null;
    private bool isEnable = false;

    public TweenAlpha tweenAlpha;
    public UISprite sprite;

    private int defaultFramesPerSecond;

    public int FramesPerSecond
    {
        set
        {
            mUISpriteAnimation.framesPerSecond = value;
        }
    }

	void Awake()
    {
        mUISpriteAnimation = GetComponent<RankerAnimation>();
        defaultFramesPerSecond = mUISpriteAnimation.framesPerSecond;
        if (mUISpriteAnimation != null)
        {
            isEnable = true;
            // OnPlayEnd runs through this delegate whenever the sprite animation reports its end.
            mUISpriteAnimation.playEndDelegate += OnPlayEnd;
        }
        else
        {
            NGUITools.AddMissingComponent<UISpriteAnimation>(gameObject);
            mUISpriteAnimation.playEndDelegate += OnPlayEnd;
            isEnable = true;
        }

        // Both are read from this GameObject in Awake, replacing any inspector assignment.
        tweenAlpha = GetComponent<TweenAlpha>();
        sprite = GetComponent<UISprite>();

    }

    /// <summary>
    /// 默认循环
    /// </summary>
    /// <param name="clip"></param>
    public void Play(string clip)
    {
        Play(clip, true);
    }

    public void Play(string clip, bool loop)
    {
        Play(clip, loop, false);
    }

    public void Play(string clip, bool loop, bool reverse)
    {
        // Asking for the clip already set returns at once, even with a different loop or reverse
        // flag, so the clip does not restart.
        if (mUISpriteAnimation.namePrefix == clip)
        {
            return;
        }

        if (clip.Contains("Fighting"))
        {
            // Rates scale inversely with fightingSpeed and are truncated; at speed 2, fighting
            // clips get 5, death clips 2 and others 10 frames per second. A clip without
            // "Fighting" must contain '_' because its second segment is read.
            mUISpriteAnimation.framesPerSecond = (int)(10 / FightingManager.Instance.fightingSpeed);
        }
        else if (clip.Split('_')[1] == "Die")
        {
            mUISpriteAnimation.framesPerSecond = (int)(5 / FightingManager.Instance.fightingSpeed);
        }
        else
        {
            mUISpriteAnimation.framesPerSecond = (int)(20 / FightingManager.Instance.fightingSpeed);
        }

        mUISpriteAnimation.enabled = true;
        mUISpriteAnimation.loop = loop;
        mUISpriteAnimation.namePrefix = clip;
        mUISpriteAnimation.reverse = reverse;
        mUISpriteAnimation.RebuildSpriteList();
        mUISpriteAnimation.Reset();
    }

    public bool IsPlay(string clip)
    {
        if (clip != CurrentClip())
        {
            return false;
        }
        return mUISpriteAnimation.isPlaying;
    }

    public bool IsPlay()
    {
        return mUISpriteAnimation.isPlaying;
    }



    public string CurrentClip()
    {
        if (isEnable)
        {
            return mUISpriteAnimation.namePrefix;
        }
        return string.Empty;
    }

    public void OnPlayEnd()
    {
        if (onPlayEnd != null)
        {
            onPlayEnd();
        }

        if (CurrentClip().Contains("Die"))
        {
            // The fade length is 4 times fightingSpeed, e.g. 4 seconds at speed 1.
            tweenAlpha.duration = 4 * FightingManager.Instance.fightingSpeed;
            tweenAlpha.PlayForward();
            transform.parent = FightingManager.Instance.dieParent;
        }
    }
}
