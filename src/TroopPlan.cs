/*
 * Describes a player's formation as seats keyed by position on a seven-cell hexagon, each holding
 * the hero placed there.
 */
using System.Collections.Generic;

//阵形
public class TroopSeat
{
    public int seatId;
    //上阵英雄信息
    public HeroData heroData;
}

//玩家方阵形
public class TroopUser
{
    /// <summary>
    /// key=六边形顺时针7个格子的编号：分别是Home/East/SouthEast/SouthWest/West/NorthWest/NorthEast
    /// </summary>
    public Dictionary<int, TroopSeat> troopSeat;

    /// <summary>
    /// Starts with an empty seat dictionary, and seats are added by key.
    /// </summary>
    public TroopUser()
    {
        //Home/East/SouthEast/SouthWest/West/NorthWest/NorthEast
        troopSeat = new Dictionary<int, TroopSeat>();
    }
}
