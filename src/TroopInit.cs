/*
 * Maps each child RankerLeader to a seat, then starts the leaders whose seat has a living hero and
 * hides the rest. In Awake, the seat is the single digit at the ninth character of the leader's
 * name, so a leader whose ninth character is 4 becomes seat 4. A name shorter than nine
 * characters, a non-digit there, or two leaders with the same digit make Awake throw.
 */
using UnityEngine;
using System.Collections.Generic;

public class TroopInit : MonoBehaviour {

  public Dictionary<int, RankerLeader> rankers;

  public Camps camp;

  public GameObject row;

  void Awake() {
    RankerLeader[] all = GetComponentsInChildren<RankerLeader>();

    rankers = new Dictionary<int, RankerLeader>();

    foreach (RankerLeader var in all) {

      int index = int.Parse((var.name.Substring(8, 1)));
      rankers.Add(index, var);
    }
  }

  public void Init(HeroFighting[] heroFightingList, Camps camp) {
    this.camp = camp;

    // A duplicate seatId among living heroes makes Add throw.
    Dictionary<int, HeroFighting> liveHeros = new Dictionary<int, HeroFighting>();

    foreach (HeroFighting var in heroFightingList) {
      if (var.alive) {
        liveHeros.Add(var.seatId, var);
      }
    }

    foreach (int i in rankers.Keys) {
      if (liveHeros.ContainsKey(i)) {
        rankers[i].Init(liveHeros[i]);
        // row is assigned after Init; only the bow attack coroutine reads it later.
        rankers[i].row = FightingManager.Instance.row;
      } else {
        rankers[i].gameObject.SetActive(false);
      }
    }
  }
}
