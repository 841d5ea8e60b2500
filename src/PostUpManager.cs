/*
 * Banneret rank-up popup built like LvUpManager. Start hides the seal, plaque and notice, shows
 * the banneret name, plays audio 1024 and the seal scale-in, then raises the panel depth. Update
 * scrolls the glow and line texture UVs each frame. LvUpMove plays LvUpAnimation and slides the
 * plaque in 0.5 s later; NoticeMove slides the notice in, and CloseCont hides the content.
 */
using UnityEngine;
using System.Collections;

public class PostUpManager : MonoBehaviour
{
    public GameObject seal;
    public GameObject lvUp;

    public GameObject grayBagd;

    public TweenScale sealTweenS;

    public TweenPosition formTweenP;
    public TweenPosition noticeTweenP;

    public UITexture bagdLight;
    public UITexture line;

    public UILabel formLab;
    public UILabel StrLab;


    public GameObject cont;


    void Start()
    {

        UIEventListener.Get(grayBagd).onClick = GetClose;
        cont.SetActive(true);
        seal.SetActive(false);
        formTweenP.gameObject.SetActive(false);
        noticeTweenP.gameObject.SetActive(false);
        init();
        // Taking the next unused depth places this popup above those already open.
        GetComponent<UIPanel>().depth = UIPanel.nextUnusedDepth;
    }
    void Update()
    {

        if (bagdLight != null)
        {
            Rect temp = bagdLight.uvRect;
            Rect temp1 = line.uvRect;
            // Both offsets scale with Time.deltaTime, so the rates are per second: 0.2 upward for
            // the glow and 1.5 leftward for the line.
            bagdLight.uvRect = new Rect(temp.x, 0.2f * Time.deltaTime + temp.y, temp.width, temp.height);
            line.uvRect = new Rect(-1.5f * Time.deltaTime + temp1.x, temp1.y, temp1.width, temp1.height);
        }
    }

    public void init()
    {
        formLab.text = Singleton<UserDataManager>.Instance.mUserAttr.mBanneretPro.tName;

        AudioManager.Instance.PlayAudio(1024);
        SealMove();
    }
    private void SealMove()
    {
        seal.SetActive(true);
        // The seal grows from 10% to full size each time SealMove runs, since ResetToBeginning
        // rewinds the tween first.
        sealTweenS.from = new Vector3(0.1f, 0.1f, 1f);
        sealTweenS.to = new Vector3(1f, 1f, 1f);
        sealTweenS.ResetToBeginning();
        sealTweenS.PlayForward();
    }

    public void LvUpMove()
    {
        Animator animator = lvUp.GetComponent<Animator>();
        animator.enabled = true;
        animator.Play("LvUpAnimation");
        StartCoroutine(Generate());
    }

    //牌匾动画
    private void FormMove()
    {
        formTweenP.gameObject.SetActive(true);
        formTweenP.from = new Vector3(-960f, -26f, 0);
        formTweenP.to = new Vector3(0, -26f, 0);
        formTweenP.ResetToBeginning();
        formTweenP.PlayForward();
    }

    public void NoticeMove()
    {
        noticeTweenP.gameObject.SetActive(true);
        noticeTweenP.from = new Vector3(916f, -115f, 0);
        noticeTweenP.to = new Vector3(-44f, -115f, 0);
        noticeTweenP.ResetToBeginning();
        noticeTweenP.PlayForward();
    }

    public void CloseCont()
    {
        cont.SetActive(false);
    }

    private IEnumerator Generate()
    {
        yield return new WaitForSeconds(0.5f);
        FormMove();
    }

    private void GetClose(GameObject sender)
    {
        PopViewManager.CloseSecondPopPanel(gameObject);
    }


}
