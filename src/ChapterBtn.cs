/*
 * Drives one chapter button in a chapter list. The button works in one of two modes: InitChapter
 * sets it up for a normal gate chapter and InitElite for an elite chapter, and each records
 * popType and its own data object. SetTex later loads the hero portrait from whichever data object
 * the mode stored, so one of the init methods must run before it. A click goes through OnClick,
 * which dispatches on popType to EnterChapter or EnterElite; both clear the new marker the first
 * time before handing the chapter to its level manager.
 */
using UnityEngine;


public class ChapterBtn : MonoBehaviour
{
    GateInManager.PopType popType;
    private int chapterId;
    public UITexture heroTex;
    public UILabel chapterTitleLabel;
    public UISprite passSprite;


    public UILabel starCountLabel;
    private GateChapterPro gateChapterPro;
    private GateChapterReward gateChapterReward;
    private UIButton mbutton;
    private EliteChapterPro eliteChapterPro;
    private EliteData eliteData;
    public GameObject newSprite;

    /// <summary>
    /// Set by either init method and cleared on the first entry, so the feature-enter packet is
    /// sent at most once until the button is initialised again.
    /// </summary>
    public bool mIsNew;//是否是新档位

    void Start()
    {

    }

    public void InitChapter(GateChapterPro gateChapterPro, bool isPass, bool isNew)
    {
        mIsNew = isNew;
        if (isNew)
        {
            newSprite.gameObject.SetActive(true);
           
        }
        else
        {
            newSprite.gameObject.SetActive(false);
        }
        popType = GateInManager.PopType.Gate;
        if (Singleton<UserDataManager>.Instance.mGateDataManager.mGateChapterRewardDic.ContainsKey(gateChapterPro.tId))
        {
            gateChapterReward = Singleton<UserDataManager>.Instance.mGateDataManager.mGateChapterRewardDic[gateChapterPro.tId];
            // When reward data exists, the label shows earned/total stars and gets the NGUI red
            // colour prefix while any stars are missing; 5 of 9 shows in red, 9 of 9 in the
            // default colour.
            if (gateChapterReward.GetNowStar() < gateChapterReward.GetSumStar())
            {
                starCountLabel.text = "[FF0000]" + gateChapterReward.GetNowStar() +
                    "/" + gateChapterReward.GetSumStar();
            }
            else
            {
                starCountLabel.text = gateChapterReward.GetNowStar() + "/" + gateChapterReward.GetSumStar();
            }
        }
        else
        {
            // Without reward data no stars count as earned and each level is worth three, so a
            // chapter with 4 levels shows 0/12.
            starCountLabel.text = "0/" + gateChapterPro.gateProPool.Count * 3;
        }

        this.gateChapterPro = gateChapterPro;
        // The UIButton is looked up once and cached across repeated InitChapter calls.
        if (mbutton == null)
        {
            mbutton = GetComponent<UIButton>();
        }
        // Passed chapters show the pass mark and are dimmed to 70% opacity; others are set back to
        // full opacity because a reused button may have been dimmed before.
        if (isPass)
        {
            passSprite.gameObject.SetActive(true);
            SetBtnAlpha(mbutton, 0.7f);
        }
        else
        {
            passSprite.gameObject.SetActive(false);
            SetBtnAlpha(mbutton, 1);
        }
        chapterId = gateChapterPro.tId;
        // The portrait is cleared here and filled only by a later SetTex call.
        heroTex.mainTexture = null;
        chapterTitleLabel.text = gateChapterPro.tName;
    }

    /// <summary>
    /// Color is a struct, so each of the three tints is copied, changed and written back; without
    /// the write-back the alpha change would be lost.
    /// </summary>
    void SetBtnAlpha(UIButton mButton, float value)
    {
        Color c = mButton.defaultColor;
        c.a = value;
        mButton.defaultColor = c;

        c = mButton.hover;
        c.a = value;
        mButton.hover = c;

        c = mButton.pressed;
        c.a = value;
        mButton.pressed = c;
    }

    public void InitElite(EliteChapterPro eliteChapterPro)
    {
        mIsNew = false;
        newSprite.gameObject.SetActive(false);
        popType = GateInManager.PopType.Elite;
        this.eliteChapterPro = eliteChapterPro;
        passSprite.gameObject.SetActive(false);
        heroTex.mainTexture = null;
        chapterTitleLabel.text = eliteChapterPro.tName;
        // Elite chapters show no star count and never the pass mark.
        starCountLabel.text = string.Empty;
    }

    public void SetTex()
    {
        Texture texture = null;
        HeroPro heroPro = null;
        if (popType == GateInManager.PopType.Elite)
        {
            heroPro = eliteChapterPro.mHeroPro;
        }
        else
        {
            heroPro = gateChapterPro.mHeroPro;
        }
        texture = Resources.Load("HeroTex/" + heroPro.GetImg()) as Texture;
        // The crop treats the portrait as 500 units tall and centres a window of heroTex.height on
        // the hero's head Y, clamped to 0..500-height. For example, head 300 and widget height 200
        // give bottom 200; with a 1000-pixel texture ratioY = 200*1000/250000 = 0.8.
        float newheight = 500;
        float height = texture.height;
        float heroPixelY = heroPro.tHeadPixelY;
        float heroHeight = heroTex.height;
        float bottom = Mathf.Clamp(heroPixelY - heroHeight / 2, 0, newheight - heroHeight);
        float ratioY = Mathf.Clamp01(bottom * height / (newheight * newheight));
        heroTex.mainTexture = texture;
        // The UV window spans the full width and, vertically, starts at ratioY with height
        // heroHeight/500, which is 0.4 in the example above.
        heroTex.uvRect = new Rect(0, ratioY, 1, heroHeight / newheight);
    }

    public void EnterChapter()
    {
        // Entry is refused with a tip showing the required level while the player's level is below
        // the chapter's open level, unless test-level mode is on.
        if (!GlobalModule.Instance.isTestLevel && gateChapterPro.tOpenLv > Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV))
        {
            string tips = "等级{0:D}后开启该章节";
            string text = string.Format(tips, gateChapterPro.tOpenLv);
            GlobalModule.Instance.ShowTextTips(text);
            return;
        }
        // The first entry of a new chapter reports the gate-chapter feature as entered and hides
        // the marker.
        if (mIsNew)
        {
            Singleton<SendPacket>.Instance.FEATURE_ENTER_FINISH(FeatureEnterProIdEnum.FeatureEnterProIdEnumGateChapter);
            mIsNew = false;
            newSprite.gameObject.SetActive(false);
            
        }
        // The chosen chapter is stored globally before GoLevel loads it.
        GlobalModule.Instance.currentChpater = chapterId;
        GateManager.Instance.GoLevel(chapterId);
    }

    public void EnterElite()
    {
        if (mIsNew)
        {
            Singleton<SendPacket>.Instance.FEATURE_ENTER_FINISH(FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteChapter);
            mIsNew = false;
            newSprite.gameObject.SetActive(false);
            // Elite entry also asks GateInManager to refresh its own new-marker state.
            GateInManager.Instance.SetGateNewSpriteState();
        }
        NewEliteManager.Instance.GoLevel(eliteChapterPro);
    }

    /// <summary>
    /// NGUI click handler; popType is set only by the init methods, so one of them must have run
    /// for either branch to fire.
    /// </summary>
    void OnClick()
    {
        switch (popType)
        {
            case GateInManager.PopType.Gate:
                EnterChapter();
                break;
            case GateInManager.PopType.Elite:
                EnterElite();
                break;
        }
    }
}
