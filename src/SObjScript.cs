/*
 * Fills one row of the score ranking. Even ranks get one background sprite and odd ranks another
 * at reduced alpha, and the current user's row is tinted. The labels show rank, level, name, score
 * and the name from mBanneretPro.
 */
using UnityEngine;
using Debug = Debuger;

public class SObjScript : MonoBehaviour {
    public UILabel numLab;                                              
    public UILabel lvLab;                                               
    public UILabel nameLab;                                             
    public UILabel integralLab;                                         
    public UILabel postLab;  
    public UISprite bkgd;

    private SortScoreData mSortScoreData;

    void Start() {                   
    }

    public void Init(SortScoreData sortScoreData) {
        mSortScoreData = sortScoreData;

        if (mSortScoreData.mSortId % 2 == 0)
            bkgd.spriteName = "danrenguankatiao";
        else {
            bkgd.spriteName = "quedingzhandou";
            bkgd.alpha = 0.729f;
        }

        // The user's own row gets an opaque tint, because the three-value Color constructor sets
        // alpha to 1. Other rows turn white but keep the alpha just set, so odd rows stay at
        // 0.729.
        if (mSortScoreData.mUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
            bkgd.color = new Color(10f / 255f, 187f / 255f, 195f / 255f);
        else
            bkgd.color = new Color(1f, 1f, 1f, bkgd.alpha);

        numLab.text = mSortScoreData.mSortId.ToString();                               
        lvLab.text = mSortScoreData.mLv.ToString();                                    
        nameLab.text = mSortScoreData.mNickName;                                            
        integralLab.text = mSortScoreData.mScore.ToString();                           
        postLab.text = mSortScoreData.mBanneretPro.tName;
    }
}
