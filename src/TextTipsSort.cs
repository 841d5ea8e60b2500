/*
 * Stacks the active children upward from the local origin, with the newest tip at the bottom.
 * Children are sorted by name in descending order, and each one is placed above the previous one
 * using its widget height.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TextTipsSort : MonoBehaviour
{
    public enum Direction
    {
        Down,
        Up,
    }

    public Direction direction = Direction.Up;
    public bool reverse = false;

    protected List<Transform> mChildren = new List<Transform>();
    /// <summary>
    /// Clears and refills the same mChildren list on every read, so an earlier result changes on
    /// the next read.
    /// </summary>
    public List<Transform> children
    {
        get
        {
            Transform myTrans = transform;
            mChildren.Clear();
            for (int i = 0; i < myTrans.childCount; ++i)
            {
                Transform child = myTrans.GetChild(i);
                if (child && child.gameObject && NGUITools.GetActive(child.gameObject))
                    mChildren.Add(child);
            }

            Sort(mChildren);
            return mChildren;
        }
    }

    void Start()
    {
    }

    [ContextMenu("Execute")]
    public void Reposition()
    {
        Vector3 pos = new Vector3();
        foreach (Transform t in children)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
            // Each child's centre sits half its height above the running edge: heights 20 then 30
            // put the centres at 10 and 35.
            pos += new Vector3(0, b.size.y / 2, 0);
            t.localPosition = pos;
            pos += new Vector3(0, b.size.y / 2, 0);
        }
    }

    protected virtual void Sort(List<Transform> list)
    {
        list.Sort(delegate(Transform a, Transform b)
        {
            return b.name.CompareTo(a.name);
        });
    }
}
