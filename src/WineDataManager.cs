/*
 * Keeps wine-seat refresh state read from binary messages. A full list load replaces every seat
 * entry and the refresh cooldown. Later messages mark one seat as bought or change its selection,
 * looked up by seat id.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class WineRefresh
{
	public int tSeatId;
	public int tHeroProId;
	public int tIsSelect;
	public int tIsBuy;
	public int tIsOpen;
 
}

public class WineBuyMsg
{
	public int mSeatId;
}

public class WineDataManager
{

	public int tWineRefreshCd;
	public Dictionary<int, WineRefresh> mWineRefreshList = new Dictionary<int, WineRefresh>();
	public WineBuyMsg mWineBuyMsg = new WineBuyMsg();

	public WineDataManager()
	{

	}

	public int GetWineCdDownDown()
	{
		return TimeManager.GetFitureSyn(tWineRefreshCd);
	}

	public void InitWineBuyMsg(BinaryReader br)
	{
		mWineBuyMsg.mSeatId = br.ReadInt32();
		// The seat must already exist from InitWineRefreshList; an unknown seat id throws
		// KeyNotFoundException.
		mWineRefreshList[mWineBuyMsg.mSeatId].tIsBuy = 1;
	}

	public void InitWineRefreshList(BinaryReader br)
	{
		// Clearing first drops seats that are missing from the new message; if a seat id repeats,
		// the last record wins.
		mWineRefreshList.Clear();
		int cnt = br.ReadInt32();
		for (int i = 0;i < cnt ; i++)
		{
			WineRefresh wineRefresh = new WineRefresh();
			wineRefresh.tSeatId = br.ReadInt32();
			wineRefresh.tHeroProId = br.ReadInt32();
			wineRefresh.tIsSelect = br.ReadInt32();
			wineRefresh.tIsBuy = br.ReadInt32();
			wineRefresh.tIsOpen = br.ReadInt32();
			mWineRefreshList[wineRefresh.tSeatId] = wineRefresh ;
		}
		// The cooldown follows the seat records in the stream, so it can only be read after all
		// cnt entries.
		tWineRefreshCd = br.ReadInt32();
	}

	public void ChangeSelectHero(BinaryReader br)
	{
		int tSeatId = br.ReadInt32();
		int tIsSelect = br.ReadInt32();
		if(mWineRefreshList.ContainsKey(tSeatId))
		{
			mWineRefreshList[tSeatId].tIsSelect = tIsSelect;
		}
		else
		{
			Debuger.LogError("ChangeSelectHero seatid err ,seatId = " + tSeatId);
		}
	}

}
