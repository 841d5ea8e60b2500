/*
 * Reveal card for a hero won as a reward. Init shows its textures, class sprite and name, one star
 * per star level, fades and scales the card in, and plays the hero's voice. Closing depends on the
 * index given to Init: 1 returns to the goods list on ChostScript and hides the card, and 2 closes
 * the whole popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class TipsShowScript : MonoBehaviour 
{
    public GameObject backGround = null;

    public UITexture tipsHeroTex = null;

    public UITexture tipsHeroBgd = null;

    public GameObject light = null;

    public UITexture tipsHeroFrame = null;

    public UISprite tipsHeroArms = null;

    public UILabel tipsHeroName = null;
	
	public TweenAlpha showTipsAlpha = null;

	public TweenScale showTipsScale = null;

    public GameObject star = null;

    public UIGrid grid = null;

    public ChostScript chostScript = null;

    private int mIndex = 0;

    /// <summary>
    /// Star objects are cloned on demand and kept for later Init calls instead of being destroyed.
    /// </summary>
    private List<GameObject> starList = new List<GameObject>();
	// Use this for initialization
	void Start () 
    {
        UIEventListener.Get(backGround).onClick = GetCloseShowTips;
	}

    public void Init(RewardGoodPro heroPro, int index)
    {
        HeroPro mHeroPro = heroPro.mCard as HeroPro;

        mIndex = index;

        light.GetComponent<LightScript>().speed = -20f;

        tipsHeroTex.mainTexture = Resources.Load("HeroTex/" + mHeroPro.tImgName) as Texture;

        tipsHeroBgd.mainTexture = Resources.Load("HeroTex/" + ((int)mHeroPro.tColorType).ToString("00")) as Texture;

        tipsHeroFrame.mainTexture = Resources.Load("HeroTex/gai" + ((int)mHeroPro.tColorType).ToString("00")) as Texture;

        tipsHeroArms.spriteName = mHeroPro.RankerTypeName;

        tipsHeroName.text = mHeroPro.tName;

        AdditionData mAdditionData = mHeroPro.GetAdditionData();

        // Existing stars are reused and any missing ones are cloned from the template under the
        // grid. If starList holds 5 and the hero has 3 stars, stars 0-2 are shown here and stars
        // 3-4 are hidden by the next loop.
        for (int i = 0; i < heroPro.tStarLv; i++)
        {
            if (i < starList.Count)
            {
                starList[i].SetActive(true);
            }else
            {
                GameObject g = Instantiate(star) as GameObject;
                g.transform.parent = grid.transform;
                g.transform.localPosition = Vector3.zero;
                g.transform.localScale = star.transform.localScale;
                starList.Add(g);
            }
        }

        for (int i = heroPro.tStarLv; i < starList.Count; i++)
        {
            starList[i].SetActive(false);
        }

        // The grid repositions on its next update, so the visible stars are laid out together.
        grid.GetComponent<UIGrid>().repositionNow = true;

        showTipsAlpha.from = 0;

        showTipsAlpha.to = 1;

        showTipsScale.from = new Vector3(0.5f, 0.5f, 1f);

        showTipsScale.to = new Vector3(1f, 1f, 1f);

        showTipsAlpha.ResetToBeginning();

        showTipsScale.ResetToBeginning();

        showTipsAlpha.PlayForward();

        showTipsScale.PlayForward();
		AudioManager.Instance.HeroSpeak (mHeroPro);


    }

    private void GetCloseShowTips(GameObject sender)
    {

        // Any other index leaves the card open.
        if (mIndex == 1)
        {
            chostScript.ShowGoods();
            gameObject.SetActive(false);
        }
        else if (mIndex == 2)
        {
            PopViewManager.ClosePopPanel(gameObject);
        }
    }
}
