/*
 * Stores a reward id and its claim flag, read as two consecutive 32-bit ints from a server
 * message.
 */
using UnityEngine;
using System.IO;

public class NewRewardDataManager
{
    public int tNewRewardId;
    public int tIsGetNewReward;

    public NewRewardDataManager()
    {
    }

    public void InitNewRewardMsg(BinaryReader br)
    {
        tNewRewardId = br.ReadInt32();
        tIsGetNewReward = br.ReadInt32();
    }
}
