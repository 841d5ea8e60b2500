/*
 * Shows one single-payment reward entry. Init reads the reward's text and its first reward good,
 * picks the atlas and sprite for that good by its table type, and switches the background and done
 * marker by the payment count. Clicking the image opens a hero skill popup when Init found a hero,
 * either as a hero reward or through a chip item; otherwise it logs an error.
 */
using UnityEngine;
using Debug = Debuger;

public class RechBtnScript : MonoBehaviour {

    public GoodsScript goods;
    public UIAtlas lobbyAtlas;
    public UIAtlas heroAtals;
    public UISprite img;
    public UISprite backGround;
    public UISprite DoneSprite;
    public UILabel nameLab;
    public UILabel explanLab;
    public UIGrid grid;

    private PayOneRewardPro mPayOnePro;
    private ItemPro itemPro;
    /// <summary>
    /// Set only when the first reward is a hero or a chip item linked to a hero; ShowHero checks it
    /// for null.
    /// </summary>
    private HeroPro mHeroPro = null;
    /// <summary>
    /// Assigned only in the hero branch of Init.
    /// </summary>
    private RewardGoodPro mRewardGoodPro;
    private System.Collections.Generic.List<RewardGoodPro> rewardGoodProList;

    void Start()
    {
        UIEventListener.Get(this.gameObject).onClick = BtnOnClick;
        UIEventListener.Get(img.gameObject).onClick = ShowHero;
    }


    public void Init(PayOneReward payOneReward)
    {
        mPayOnePro = payOneReward.mPayOneRewardPro;
        nameLab.text = mPayOnePro.tUserSeeDesc;
        explanLab.text = mPayOnePro.tRewardDesc;
        rewardGoodProList = mPayOnePro.mRuleRewardPro.mRewardGoodProList;
        // Only the first entry of the reward list decides the icon, so the list must have at least
        // one entry or indexing throws.
        RewardGoodPro tRewardGoodPro = rewardGoodProList[0];
        if(tRewardGoodPro.mCard.GetTableType() == TableType.TABLE_TYPE_ATTR)
        {
            img.atlas = lobbyAtlas;
            img.spriteName = tRewardGoodPro.mCard.GetImg();
        }
        else if (tRewardGoodPro.mCard.GetTableType() == TableType.TABLE_TYPE_HERO)
        {
            mRewardGoodPro = tRewardGoodPro;
            mHeroPro = tRewardGoodPro.mCard as HeroPro;
            img.atlas = heroAtals;
            img.spriteName = tRewardGoodPro.mCard.GetImg();
        }
        else
            KitBagAtlasManager.Instance.SetSprite(img, tRewardGoodPro.mCard.GetImg());
        // Separate from the icon choice: a chip item still uses the kit-bag sprite but links its
        // hero so the image click can show it.
        if (tRewardGoodPro.mCard.GetTableType() == TableType.TABLE_TYPE_NORMA_ITEM)
        {
            ItemPro itemPro = tRewardGoodPro.mCard as ItemPro;
            if(itemPro.tType == ItemTypeEnum.ITEM_TYPE_CHIP)
                mHeroPro = itemPro.mHeroPro;

        }
    
        // A tPayNum of 2 or more shows the done marker and the first background; 0 or 1 hides the
        // marker and uses the other background.
        if(payOneReward.tPayNum > 1)
        {
            DoneSprite.gameObject.SetActive(true);
            backGround.spriteName = "kelingjiang";
        }
        else
        {        
            DoneSprite.gameObject.SetActive(false);
            backGround.spriteName = "renwudi";
        }
    }
    void BtnOnClick(GameObject sender)
    {
    }
    void ShowHero(GameObject sender)
    {
        if (mHeroPro != null)
        {
            GameObject obj = PopViewManager.CreatePopPanel("Lobby/ShowHeroSkill");
            obj.GetComponent<ShowHeroSkillManager>().Init(mHeroPro, mRewardGoodPro);
        }
        else
        {
            Debug.LogError("rech heroPro not found");
        }
    }
}
