/*
 * Fills one row of the battle-effect ranking, with the same background and tint rules as the score
 * ranking, and shows rank, level, name and battle-effect value.
 */
using UnityEngine;
using Debug = Debuger;

public class ZOBJScript : MonoBehaviour {
    public UILabel numLab;                                              
    public UILabel lvLab;                                               
    public UILabel nameLab;                                             
    public UILabel attLab;  
    public UISprite bkgd;

    private SortBattleEffect mSortBattleEffect;

    void Start() { 
    }

    public void Init(SortBattleEffect sortBattleEffect) {
        mSortBattleEffect = sortBattleEffect;

        if (mSortBattleEffect.mSortId % 2 == 0)
            bkgd.spriteName = "danrenguankatiao";
        else {
            bkgd.spriteName = "quedingzhandou";
            bkgd.alpha = 0.729f;
        }

        // Rank 3 is odd, for example, so it gets the second sprite at alpha 0.729, unless it is
        // the user's row, which becomes an opaque tint.
        if (mSortBattleEffect.mUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
            bkgd.color = new Color(10f / 255f, 187f / 255f, 195f / 255f);
        else
            bkgd.color = new Color(1f, 1f, 1f, bkgd.alpha);

        numLab.text = mSortBattleEffect.mSortId.ToString();                               
        lvLab.text = mSortBattleEffect.mLv.ToString();                                    
        nameLab.text = mSortBattleEffect.mNickName;                                            
        attLab.text = mSortBattleEffect.mBattleEffect.ToString();                           
    }
}
