/*
 * One reusable floating tip: Init marks it busy and replays its tween from the start, and
 * OnFinished marks it free and hides it.
 */
using System;
using UnityEngine;

public class TextTipsInfo : MonoBehaviour
{
    public UILabel textLabel;
    public UITweener tweener;
    public bool isInUsed;

    void Start()
    {
    }

    public void Init(string info, Color color)
    {
        // Only this overload trims the text.
        Init(info.Trim());
        textLabel.color = color;
    }

    public void Init(string info)
    {
        isInUsed = true;
        textLabel.text = info;
        tweener.ResetToBeginning();
        tweener.PlayForward();
    }

    public void OnFinished()
    {
        isInUsed = false;
        gameObject.SetActive(false);
    }
}
