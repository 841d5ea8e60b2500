/*
 * Extends the generic activity display data with the player's treasure state and chest-type table.
 */
using System.Collections.Generic;
using com.game.module.test;
using U3D_Render.Common;

public class ActivityTreasureShowData : ActivityShowData
{
    public ActivityTresaureData mActivityTresaureData;
    public ActivityTreasurePro mActivityTreasurePro;
    public Dictionary<int, ActivityTreasureSliverPro> mActivityTreasureSliverProList
    = new Dictionary<int, ActivityTreasureSliverPro>();
    /// <summary>
    /// Any base failure is returned as is; after a successful base check, entry is refused only
    /// when the reward was already claimed, and missing treasure data does not block entry.
    /// </summary>
    public override Errcode IsCanEnter()
    {
        Errcode errcode = base.IsCanEnter();
        if (errcode != Errcode.SUCCESS)
        {
            return errcode;
        }

        if (mActivityTresaureData != null && mActivityTresaureData.tIsGetReward == 1)
        {
            return Errcode.ERR_TREASURE_HAS_GET_REWARD;
        }

        return errcode;
    }

    public bool IsSelectSliver()
    {
        // True only when a chest type id is set and tIsOpen is nonzero.
        if (mActivityTresaureData.tTreasureSliverProId == 0)
        {
            return false;
        }
        else if (mActivityTresaureData.tIsOpen == 0)
        {
            return false;
        }

        return true;

    }

}
