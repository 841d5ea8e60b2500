/*
 * Slides three panels (skills, hero details, bag) in and out, together with the right-hand
 * container that holds them. Each button toggles its own panel's TweenPosition; when that panel
 * ends up going forward, the other two are played in reverse, so at most one stays open. The
 * container plays forward at the start of every click and goes back only when all three panel
 * tweens point in reverse. The tween components are fetched lazily by GetCompondent, which each
 * entry point calls first.
 */
using UnityEngine;

public class BagTweenManager : MonoBehaviour
{
    /// <summary>
    /// 脚本右侧容器
    /// </summary>
    public GameObject Right;
    /// <summary>
    /// 英雄详情面板
    /// </summary>
    public GameObject HeroDetailList;
    public GameObject Package;
    public GameObject SKillList;
    private TweenPosition skillListTween;//技能面板drag
    private TweenPosition heroDetailListTween;
    private TweenPosition packageTween;
    private TweenPosition rightTween;
    public GameObject DetailBtn;
    public GameObject BagBtn;
    public GameObject SkillBtn;
    /// <summary>
    /// 背包面板的开关，true为开，false为关
    /// </summary>
    public bool bagJudge = false;

    #region 获取组件
    void Start()
    {

        // The detail button's handler is assigned; the bag and skill handlers are added to any
        // listeners already set.
        UIEventListener.Get(DetailBtn).onClick = DetailClick;
        UIEventListener.Get(BagBtn).onClick += BagClick;
        UIEventListener.Get(SkillBtn).onClick += SkillClick;
    }
    #endregion
    void SkillClick(GameObject go)
    {
        GetCompondent();
        // Moving the container forward first keeps it open while the panel toggles;
        // MoveRightReverse then closes it only if every panel is now reversed.
        MoveRightForward();
        if (!SKillList.activeSelf)
        {
            // Activated before toggling so the tween can be seen playing in.
            SKillList.SetActive(true);
        }
        // For example, if only the skill panel was open, toggling sets it to Reverse, all three
        // are then Reverse, and the container slides back.
        this.skillListTween.Toggle();
        if (skillListTween.direction == AnimationOrTween.Direction.Forward)
        {
            this.heroDetailListTween.PlayReverse();
            packageTween.PlayReverse();
        }
        MoveRightReverse();
    }
    /// <summary>
    /// Caches each TweenPosition on first use, so any method can run before the others have been
    /// called.
    /// </summary>
    void GetCompondent()
    {
        if (this.skillListTween == null)
        {
            skillListTween = SKillList.GetComponent<TweenPosition>();
        }
        if (this.heroDetailListTween == null)
        {
            heroDetailListTween = HeroDetailList.GetComponent<TweenPosition>();
        }
        if (packageTween == null)
        {
            this.packageTween = Package.GetComponent<TweenPosition>();
        }
        if (this.rightTween == null)
        {
            this.rightTween = Right.GetComponent<TweenPosition>();
        }
    }
    /// <summary>
    /// 技能列表动画回调事件
    /// </summary>
    public void SkillCallBack()
    {
        GetCompondent();
        // Hides the skill list only when its tween is set to Reverse, so a panel sliding in stays
        // active.
        if (SKillList.activeSelf && skillListTween.direction == AnimationOrTween.Direction.Reverse)
        {
            SKillList.SetActive(false);
        }
    }
    /// <summary>
    /// 背包列表动画回调事件
    /// </summary>
    public void PackageCallBack()
    {
        GetCompondent();
        if (Package.activeSelf && packageTween.direction == AnimationOrTween.Direction.Reverse)
        {
            Package.SetActive(false);
        }
    }
    /// <summary>
    /// 详情面板动画回调 事件
    /// </summary>
    public void HeroDetailListCallBack()
    {
        GetCompondent();
        if (HeroDetailList.activeSelf && heroDetailListTween.direction == AnimationOrTween.Direction.Reverse)
        {
            HeroDetailList.SetActive(false);
        }
    }
    /// <summary>
    /// 赋值为初始状态
    /// </summary>
    public void ResetToBegin()
    {
        GetCompondent();

        // Each tween has its position snapped to its start point and is reset; the three panels
        // are then hidden, while the container stays active.
        this.rightTween.transform.localPosition = this.rightTween.from;
        rightTween.ResetToBeginning();
        Package.transform.localPosition = packageTween.from;
        packageTween.ResetToBeginning();
        this.packageTween.gameObject.SetActive(false);


        this.heroDetailListTween.transform.localPosition = heroDetailListTween.from;
        heroDetailListTween.ResetToBeginning();
        this.heroDetailListTween.gameObject.SetActive(false);

        this.skillListTween.transform.localPosition = skillListTween.from;
        skillListTween.ResetToBeginning();
        this.skillListTween.gameObject.SetActive(false);
    }

    void MoveRightForward()
    {
        GetCompondent();
        rightTween.PlayForward();
    }
    void MoveRightReverse()
    {
        GetCompondent();
        // The container slides back only when no panel is set to play forward.
        if (packageTween.direction == AnimationOrTween.Direction.Reverse && heroDetailListTween.direction == AnimationOrTween.Direction.Reverse && skillListTween.direction == AnimationOrTween.Direction.Reverse)
        {
            rightTween.PlayReverse();
        }
    }


    /// <summary>
    /// 背包点击事件
    /// </summary>
    /// <param name="go"></param>
    public void BagClick(GameObject go)
    {
        this.GetCompondent();
        if (bagJudge)
        {
            // One pending click is consumed here and nothing else happens.
            bagJudge = false;
        }
        else
        {
            MoveRightForward();
            if (!Package.activeSelf)
            {
                Package.SetActive(true);
            }
            this.packageTween.Toggle();
            if (packageTween.direction == AnimationOrTween.Direction.Forward)
            {
                heroDetailListTween.PlayReverse();
                skillListTween.PlayReverse();
            }
            MoveRightReverse();
        }
    }

    /// <summary>
    /// 详情点击事件
    /// </summary>
    /// <param name="go"></param>
    public void DetailClick(GameObject go)
    {
        this.GetCompondent();
        MoveRightForward();
        if (!HeroDetailList.activeSelf)
        {
            this.HeroDetailList.SetActive(true);
        }
        // Same toggle pattern as the skill and bag buttons, applied to the hero detail panel.
        this.heroDetailListTween.Toggle();
        if (heroDetailListTween.direction == AnimationOrTween.Direction.Forward)
        {
            this.packageTween.PlayReverse();
            skillListTween.PlayReverse();
        }
        MoveRightReverse();
    }

}
