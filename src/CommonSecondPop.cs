/*
 * Base class for pop-ups with a center menu and sub-views. Awake plays the intro and makes the
 * center panel current. Close dismisses the whole pop-up when the center panel is showing;
 * otherwise it hides the current sub-view and brings the menu back. Subclasses implement
 * OnReceive, which is subscribed only while enabled, and switch views through IsNeedShow, which
 * records currentShow.
 */
using UnityEngine;

public abstract class CommonSecondPop : MonoBehaviour
{
    public GameObject backBtn;
    public TweenPosition downTween;
    public GameObject centerPanel;
    
    protected GameObject currentShow;
    protected abstract void OnReceive(Opcodes protocolID);

    protected virtual void Awake()
    {
        InAnim();
        currentShow = centerPanel;
        UIEventListener.Get(backBtn).onClick += Close;
    }

    protected virtual void InAnim()
    {
          downTween.PlayForward();
          PopViewAnimManager.PlayIn(centerPanel, PopViewInOutAnim.UpToDown, 0.5f);
    }

    //关闭面板,关闭返回到除面板功能入口，其他为返回到面板功能入口
    protected virtual void Close(GameObject sender)
    {
        // On the menu itself, closing animates the pop-up out, reverses the down tween and
        // restores the lobby menu scroll view.
        if (currentShow == centerPanel)
        {
            PopViewAnimManager.PlayOut(centerPanel, PopViewInOutAnim.DownToUp, 0.5f, gameObject, "Destroy");
            downTween.PlayReverse();
            LobbyManager.Instance.ShowMenuScrollView(0.3f);
            AudioManager.Instance.PlayAudio(1005);
        }
        else
        {
            OtherPlayOutAnim(currentShow);
            // ShowMenu passes centerPanel through IsNeedShow, which makes it current again, so the
            // next Close dismisses the whole pop-up.
            ShowMenu();
            AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonCloseAudio);
        }
    }

    public virtual void OtherPlayOutAnim( GameObject target)
    {
        PopViewAnimManager.PlayOut(target, PopViewInOutAnim.DownToUp, 0.5f);
    }

    protected virtual void ShowMenu()
    {
        if (IsNeedShow(centerPanel.gameObject))
        {
            backBtn.gameObject.SetActive(true);
            PopViewAnimManager.PlayIn(centerPanel, PopViewInOutAnim.UpToDown, 0.5f);
        }
    }

    protected virtual void HideMenu()
    {
        PopViewAnimManager.PlayOut(centerPanel, PopViewInOutAnim.DownToUp, 0.1f);
    }

    protected void Destroy()
    {
        PopViewManager.ClosePopPanel(gameObject);
    }


    /// <summary>
    /// Changes only the alpha of the default, hover and pressed colors and keeps their RGB.
    /// </summary>
    protected void SetBtnAlpha(UIButton mButton, float value)
    {
        Color c = mButton.defaultColor;
        c.a = value;
        mButton.defaultColor = c;
        c = mButton.hover;
        c.a = value;
        mButton.hover = c;
        c = mButton.pressed;
        c.a = value;
        mButton.pressed = c;
    }

    //如果点击的跟当前一样，或者没有打开任何界面，则不需要显示
    protected bool IsNeedShow(GameObject target)
    {
        // Returns false for the view already showing. Otherwise it records target as current and
        // returns true.
        if (currentShow == target)
        {
            return false;
        }
        currentShow = target;
        return true;
    }


    virtual protected void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    virtual protected void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }
}
