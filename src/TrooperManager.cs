/*
 * Start hooks the close button and calls Init. Init gives each seat component its seat id and the
 * hero from the troop data. Seats are numbered from 1 while the array starts at 0.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 九宫格布阵界面(Lobby/NineTroopPop) 把自己的阵位武将放到九个 TroopPosition 上
/// </summary>
public class TrooperManager : MonoBehaviour
{
    public TroopPosition[] position = new TroopPosition[9];
    public GameObject closeBtn;

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick = Close;
        Init();
    }

    public void Init()
    {
        Dictionary<int, TroopSeatData> seatList = Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList;
        for (int i = 0; i < position.Length; i++)
        {
            position[i].seatId = i + 1;
            // If seat i+1 is missing from the dictionary (for example seat 5 for position[4]),
            // that position is cleared with a null hero.
            position[i].UpdateHero(seatList.ContainsKey(i + 1) ? seatList[i + 1].mHeroData : null);
        }
    }

    void Close(GameObject go)
    {
        AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonCloseAudio);
        PopViewManager.ClosePopPanel(gameObject);
    }
}
