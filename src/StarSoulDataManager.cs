/*
 * Keeps star soul layer progress and the attribute bonus it grants, in separate copies for the
 * player and for an enemy. InitStarSoulLayerData reads a layer id and twelve slot flags from the
 * stream, then recomputes that side's total bonus and stores it in the matching field. The total
 * adds the full bonus of every earlier layer, then the partial bonus of the current layer. The
 * partial bonus comes from CurrentLayerAdditionData, which counts the composed souls in the
 * current layer and each line whose souls are all composed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class StarSoulLayerData
{
    public int tStarSoulLayerProId;                         //星魂就在属性库的Id
    public int[] mSoulIsCompose =new int[12];               //1-12号星魂是否被合成  值 1是已经开启 0是没有开启
}

public class StarSoulDataManager
{
    public StarSoulLayerData mStarSoulData  = new StarSoulLayerData();
    public AdditionData   mAdditionData = new AdditionData();                  //相加之后的属性加成

	/// <summary>
	/// Enemy-side copies. They are filled when InitStarSoulLayerData is called with isSelf false.
	/// </summary>
	public StarSoulLayerData mEnemyStarSoulLayerData = new StarSoulLayerData ();
	public AdditionData mEnemyAdditionData = new AdditionData ();

    public void InitStarSoulLayerData(BinaryReader br,bool isSelf = true)
    {
		AdditionData additionData = null;
		StarSoulLayerData starSoulData = null;
		if(isSelf)
		{
			additionData = mAdditionData;
			starSoulData = mStarSoulData;
		}
		else
		{
			additionData = mEnemyAdditionData;
			starSoulData = mEnemyStarSoulLayerData;
		}

		// The stream layout is the layer id followed by exactly 12 int flags. The reads must stay
		// in this order.
		starSoulData.tStarSoulLayerProId = br.ReadInt32();
        for (int i = 0; i < 12; i++)
        {
			starSoulData.mSoulIsCompose[i] = br.ReadInt32();
        }

		InitAdditionData(additionData, starSoulData, isSelf);
    }

	/// <summary>
	/// Builds a fresh sum and stores it in mAdditionData or mEnemyAdditionData by isSelf. The
	/// additionData argument only serves as a local variable here.
	/// </summary>
	void InitAdditionData(AdditionData additionData,StarSoulLayerData starSoulLayerData ,bool isSelf = true)
    {
        additionData = new AdditionData();
        Dictionary<int ,StarSoulLayerPro> dic =  Singleton<UserDataManager>.Instance.downLoadDataManager.mStarSoulLayerProDic;
        // Each layer whose key is below the current id contributes its full bonus. At the first
        // key that is not below it, the current layer's partial bonus is added and the loop stops.
        // Example: current id 3 with keys enumerated 1,2,3,4 adds the full bonus of layers 1 and 2
        // plus the partial bonus of layer 3, and layer 4 is never reached.
        foreach (int key in dic.Keys)
        {
			if(key < starSoulLayerData.tStarSoulLayerProId)
            {
                //全体加成  以前所有曾的东西
                additionData += dic[key].additionData;
                continue;
            }
            else
            {
                //进入当前层的加成
				additionData+= CurrentLayerAdditionData(isSelf);
                break;
            }        
        }
		if(isSelf )
		{
			mAdditionData = additionData;
		}
		else 
		{
			mEnemyAdditionData = additionData;
		}
    }
    /// <summary>
    /// 取得在某层的星魂属性加成
    /// </summary>
    public AdditionData GetStarSoulAdditionDataInLayer(int layer)
    {
		return Singleton<UserDataManager> .Instance .downLoadDataManager.mStarSoulLayerProDic[layer].additionData;
    }
    /// <summary>
    /// 当前层的属性加成
    /// </summary>
	public AdditionData CurrentLayerAdditionData(bool isSelf = true)
    {
		StarSoulLayerData starSoulData = null;
		if (isSelf) {
			starSoulData = mStarSoulData;
		} else {
			starSoulData = mEnemyStarSoulLayerData;
		}

        //找出已经被合成完毕的星魂ID
        List<int> lsStarsoulId = new List<int>();

		AdditionData additionData = new AdditionData();
		// Throws KeyNotFoundException if the stored layer id has no entry in the downloaded table.
		StarSoulLayerPro layerPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mStarSoulLayerProDic[starSoulData.tStarSoulLayerProId];

        for (int i = 0; i < 12; i++)
        {
			// Only a flag of exactly 1 counts as composed. Slot index i maps to soul id i+1, so
			// slot 0 is soul 1. This matches the ids used in tCostSoulId.
			if(starSoulData.mSoulIsCompose[i] == 1)
            {
                lsStarsoulId.Add(i + 1);

				additionData += layerPro.starSoulProList[i].additionData;
            }
        }
		//遍历该层所有的线
		foreach (StarSoulLinePro linePro in layerPro.starSoulLineProList)
        {
            if(LineOpen(linePro, lsStarsoulId))
            {
				additionData += linePro.additionData;
            }
        } 
		return additionData;
    }

    /// <summary>
    /// Returns true only when every soul id the line needs is in the composed list. A line with an
    /// empty tCostSoulId array counts as open. Example: needs {2,5} with composed {1,2,5} gives
    /// true, and with {1,2} gives false.
    /// </summary>
    bool LineOpen(StarSoulLinePro starSoulLinePro, List<int> starSoulIdList)
    {
        for (int i = 0; i < starSoulLinePro.tCostSoulId.Length; i++)
        {               
            //只要有任意一个线的星魂位置的值不为1 那么这条线就不计入下面的加成
            if(!starSoulIdList.Exists(o => o == starSoulLinePro.tCostSoulId[i]))
            {
                return false;
            }
        }
        return true;
    }

}
