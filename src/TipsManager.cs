/*
 * Drives a confirmation popup. The Init overloads set the message and wire the confirm, close and
 * quit buttons, and Ensure or ClosePop handle the clicks. Confirming runs tipsEnsure and
 * tipsEnsureWithParam when they are set and then closes, while the QuitGameTips type exits the
 * application instead. Closing by button runs tipsQuit first, but the public ClosePop closes
 * without it.
 */
using System;
using System.Collections;
using UnityEngine;


public class TipsManager : MonoBehaviour
{
    public GameObject ensureQuitBtn;
    public GameObject closeBtn;
    public GameObject quitBtn;
    public UILabel tipsLabel;
    public UILabel buttonNameLabel;
    /// <summary>
    /// Ensure acts only on Other and QuitGameTips; the Init overloads that take a callback set
    /// Other.
    /// </summary>
    TipsType tipsType;
    public Action tipsEnsure;
    public Action tipsQuit;
    public Action<ArrayList> tipsEnsureWithParam;
    private ArrayList ensureParam;

    void Awake()
    {
        if (ensureQuitBtn != null)
        {
            buttonNameLabel = ensureQuitBtn.GetComponentInChildren<UILabel>();
        }
        // Takes the next unused panel depth so the popup draws above earlier panels.
        GetComponent<UIPanel>().depth = UIPanel.nextUnusedDepth;
    }

    public void Init(string info)
    {
        Init(info, Color.white);
        // Raises the depth again on each message-only Init, not just at Awake.
        GetComponent<UIPanel>().depth = UIPanel.nextUnusedDepth;
    }

    public void Init(string info, Color color)
    {
        tipsLabel.text = info;
        tipsLabel.color = color;
        // The message-only form hides the confirm and quit buttons, leaving only close.
        ensureQuitBtn.gameObject.SetActive(false);
        quitBtn.gameObject.SetActive(false);
        UIEventListener.Get(closeBtn).onClick = ClosePop;
    }

    public void Init(string info, Color color, Action tipsEnsure)
    {
        tipsLabel.color = color;
        // The colour is set before delegating because the two-argument Init does not touch colour.
        Init(info, tipsEnsure);
    }

    public void Init(string info, Action tipsEnsure, Action tipsQuit)
    {
        // Stored so that the close and quit buttons, through ClosePop(sender), run it on click.
        this.tipsQuit = tipsQuit;
        Init(info, tipsEnsure);
    }

    public void Init(string info, Action<ArrayList> tipsEnsure, ArrayList param)
    {
        tipsEnsureWithParam = tipsEnsure;
        ensureParam = param;
        tipsLabel.text = info;
        tipsType = TipsType.Other;
        UIEventListener.Get(ensureQuitBtn).onClick = Ensure;
        UIEventListener.Get(closeBtn).onClick = ClosePop;
        UIEventListener.Get(quitBtn).onClick = ClosePop;
    }

    public void Init(string info, Action tipsEnsure)
    {
        tipsLabel.text = info;
        this.tipsEnsure = tipsEnsure;
        tipsType = TipsType.Other;
        UIEventListener.Get(ensureQuitBtn).onClick = Ensure;
        UIEventListener.Get(closeBtn).onClick = ClosePop;
        UIEventListener.Get(quitBtn).onClick = ClosePop;
    }

    public void Init(string info, string buttonName, Action tipsEnsure)
    {
        if (buttonNameLabel != null)
        {
            // Renames the confirm button only when Awake found a label under it.
            buttonNameLabel.text = buttonName;
        }
        Init(info, tipsEnsure);
    }

    private void Ensure(GameObject sender)
    {
        if (tipsType == TipsType.Other)
        {
            if (tipsEnsure != null)
            {
                tipsEnsure();
            }
            if (tipsEnsureWithParam != null)
            {
                tipsEnsureWithParam(ensureParam);
            }
            // Closes through the overload that skips tipsQuit, so confirming does not run the quit
            // callback.
            ClosePop();
        }
        else if (tipsType == TipsType.QuitGameTips)
        {
            Application.Quit();
        }
    }

    private void ClosePop(GameObject sender)
    {
        if (tipsQuit != null)
        {
            tipsQuit();
        }
        PopViewManager.CloseSecondPopPanel(gameObject);
    }

    public void ClosePop()
    {
        PopViewManager.CloseSecondPopPanel(gameObject);
    }
}
