/*
 * Drag-and-drop for troop seats. Dropping an item on another TroopDropItem swaps the HeroData of
 * their TroopPosition components, redraws both and sends TROOP_SEAT_CHANGE with the two seat ids.
 * The dragged item always returns to its original parent at the local origin. Empty seats cannot
 * be dragged.
 */
using UnityEngine;

public class TroopDropItem : UIDragDropItem
{
    protected override void OnDragDropRelease( GameObject surface )
    {
        if (surface != null)
        {
            TroopDropItem targetTroop = surface.GetComponent<TroopDropItem>();

            if (targetTroop != null)
            {
                ChangePosition(targetTroop);
            }
        }

        // The item is zeroed before and after base handling and put back under troopParent, so it
        // snaps back into its own seat whatever the base class did with its parent.
        transform.localPosition = Vector3.zero;
        AudioManager.Instance.PlayAudio(1003);
        base.OnDragDropRelease(surface);
        transform.parent = troopParent;
        transform.localPosition = Vector3.zero;
    }

    private void ChangePosition( TroopDropItem gb )
    {
        if (gb == null)
            return;

        // Only items carrying a TroopPosition take part in a swap.
        if (GetComponent<TroopPosition>())
        {
            ChangeTroop(gb);
        }
    }

    private void ChangeTroop( TroopDropItem gb )
    {
        HeroData temp = GetComponent<TroopPosition>().data;

        // Both branches give this seat the target's data, null included.
        if (gb.GetComponent<TroopPosition>().data != null)
        {
            GetComponent<TroopPosition>().data = gb.GetComponent<TroopPosition>().data;
        }
        else
        {
            GetComponent<TroopPosition>().data = null;
        }

        // The target gets this seat's old hero, and both seats redraw before the server is told.
        gb.GetComponent<TroopPosition>().data = temp;
        GetComponent<TroopPosition>().UpdateHero();
        gb.GetComponent<TroopPosition>().UpdateHero();

        // Sends this seat and then the target seat.
        Singleton<SendPacket>.Instance.TROOP_SEAT_CHANGE(GetComponent<TroopPosition>().seatId, gb.gameObject.GetComponent<TroopPosition>().seatId);
    }

    protected override void Start()
    {
        // The parent is captured before any drag so releases can return the item to it.
        troopParent = gameObject.transform.parent;
        dragPosition = transform.localPosition;
        base.Start();
    }
    private Vector3 dragPosition;

    private Transform troopParent;

    protected override void OnDragDropStart()
    {
        TroopPosition tp = GetComponent<TroopPosition>();

        // Empty seats return before the base start, so no drag begins and no sound plays.
        if (tp.data == null)
        {
            return;
        }

        AudioManager.Instance.PlayAudio(1003);
        base.OnDragDropStart();
    }
}
