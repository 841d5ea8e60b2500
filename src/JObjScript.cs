/*
 * Fills one row of the stage-progress ranking from a SortGateData, picking an alternating
 * background by rank parity and tinting the local player's row.
 */
using UnityEngine;

public class JObjScript : MonoBehaviour
{
    public UILabel numLab;
    public UILabel lvLab;
    public UILabel nameLab;
    public UILabel chapterLab;
    public UILabel chLab;
    public UISprite bkgd;

    private SortGateData mSortGateData;

	void Start () {
	
	}
	
	public void Init(SortGateData sortGateData) {
		mSortGateData = sortGateData;
		
        // Even ranks use one sprite and odd ranks another at alpha 0.729; rank 3, for example,
        // gets the odd style. In both cases the local player's row is recoloured cyan at full
        // opacity, while other rows turn white and keep the sprite's current alpha.
        if (mSortGateData.mSortId % 2 == 0)
        {
            bkgd.spriteName = "danrenguankatiao";
            if (mSortGateData.mUserId == UserDataManager.Instance.mUserAttr.tUserId) {
                bkgd.color = new Color(10f / 255, 187f / 255, 195f / 255, 1f);
            } else {
                bkgd.color = new Color(1f, 1f, 1f, bkgd.alpha);
            }
        }
        else
        {
            bkgd.spriteName = "quedingzhandou";
            bkgd.alpha = 0.729f;
            if (mSortGateData.mUserId == UserDataManager.Instance.mUserAttr.tUserId) {
                bkgd.color = new Color(10f / 255, 187f / 255, 195f / 255, 1f);
            } else {
                bkgd.color = new Color(1f, 1f, 1f, bkgd.alpha);
            }
        }

        numLab.text = mSortGateData.mSortId.ToString();
        lvLab.text = mSortGateData.mLv.ToString();
        nameLab.text = mSortGateData.mNickName;
        chapterLab.text = mSortGateData.GetGateChapterStr_Cwc();
        chLab.text = mSortGateData.mGatePro.tName;
    }
}
