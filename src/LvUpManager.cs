/*
 * Player level-up popup. Start hides the seal, plaque and notice, then calls init to fill the
 * before and after labels and play the seal scale-in. After init, Start raises the panel depth.
 * Update scrolls the UVs of the glow and line textures each frame. LvUpMove starts the
 * LvUpAnimation state and slides the plaque in 0.5 s later; NoticeMove slides the notice in, and
 * CloseCont hides the content.
 */
using UnityEngine;
using System.Collections;

public class LvUpManager : MonoBehaviour
{
    public GameObject seal;
    public GameObject lvUp;

    public GameObject grayBagd;

    public TweenScale sealTweenS;

    public TweenPosition formTweenP;
    public TweenPosition noticeTweenP;

    public UITexture bagdLight;
    public UITexture line;

    public UILabel formLab0;
    public UILabel formLab1;

    public UILabel StrLab0;
    public UILabel StrLab1;

    public UILabel StrMaxLab0;
    public UILabel StrMaxLab1;

    public UILabel HeroLvMaxLab0;
    public UILabel HeroLvMaxLab1;

    public GameObject cont;


    void Start()
    {
        UIEventListener.Get(grayBagd).onClick = GetClose;
        cont.SetActive(true);
        seal.SetActive(false);
        formTweenP.gameObject.SetActive(false);
        noticeTweenP.gameObject.SetActive(false);
        init();
        GetComponent<UIPanel>().depth = UIPanel.nextUnusedDepth;
    }
    void Update()
    {

        if (bagdLight != null)
        {
            Rect temp = bagdLight.uvRect;
            Rect temp1 = line.uvRect;
            // The glow scrolls up 0.2 UV units per second and the line left 1.5, frame-rate
            // independent through Time.deltaTime.
            bagdLight.uvRect = new Rect(temp.x, 0.2f * Time.deltaTime + temp.y, temp.width, temp.height);
            line.uvRect = new Rect(-1.5f * Time.deltaTime + temp1.x, temp1.y, temp1.width, temp1.height);
        }
    }

    public void init()
    {
        int oldLv = Singleton<UserDataManager>.Instance.mUserAttr.mSrcLv;
        int currentLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        int currentMuscle = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE);
        // Muscle gained from the level-ups, summed over each new level from oldLv+1 to currentLv;
        // mLevelInfoProList must hold an entry for each. With no level change, the loop is skipped
        // and the sum is 0.
        int tSum = 0;
        //体力计算方式
        //当前体力-（新的等级-老的等级）*每升一级恢复的体力

        for (int i = oldLv + 1; i <= currentLv; i++)
        {
            LevelInfoPro levelInfoPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[i];
            tSum = tSum + levelInfoPro.LvUpGetMuscle;
        }
        // The muscle cap grows by one per level, as INIT - 1 plus the level, e.g. INIT 60 at level
        // 7 gives 66.
        int currentMuscleMax = currentLv + Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT) - 1;
        int oldMuscleMax = oldLv + Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT) - 1;
        formLab0.text = "玩家等级：" + oldLv.ToString();
        formLab1.text = currentLv.ToString();
        // The pre-level-up muscle is shown as current minus the gain, e.g. 80 now with 20 gained
        // shows 60.
        StrLab0.text = "当前体力：" + (currentMuscle - tSum).ToString();
        StrLab1.text = currentMuscle.ToString();
        StrMaxLab0.text = "体力上限：" + oldMuscleMax.ToString();
        StrMaxLab1.text = currentMuscleMax.ToString();
        // The hero level cap shown, both before and after, is the player level itself.
        HeroLvMaxLab0.text = "英雄等级上限：" + oldLv.ToString();
        HeroLvMaxLab1.text = currentLv.ToString();

        AudioManager.Instance.PlayAudio(1024);
        SealMove();
    }
    private void SealMove()
    {
        seal.SetActive(true);
        // Scales from 10% to full size; ResetToBeginning makes each replay start from the from
        // value.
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
