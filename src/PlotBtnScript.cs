/*
 * One button in the activity list built by PlotManager. Init marks finished devil or treasure
 * activities as passed, halves the alpha when the activity is not open, and loads the hero texture
 * cropped around the head. EnterActivity either reports why entry is refused or swaps the list for
 * the advance, devil or treasure panel through PlotManager.Instance. While enabled, it re-runs
 * Init on TREASURE_GET_REWARD so the passed mark follows the claim.
 */
using UnityEngine;

public class PlotBtnScript : MonoBehaviour
{
    public GameObject plotBtn2;
    public GameObject enterBtn;
    public UITexture heroImg;
    public UILabel nameLab;
    public UILabel bewriteLab;
    public UILabel titleLab;
    public UILabel timeLab;
    public UISprite passSprite;
    private ActivityPro mActivityPro;
    private UIButton mButton;
    public ActivityShowData mActivityShowData;


    void Start()
    {     
        UIEventListener.Get(enterBtn).onClick = GetOnclick;
    }

    public void Init(ActivityShowData activityShowData)
    {
        passSprite.gameObject.SetActive(false);
        // Finished states show the passed mark, and only ERR_ACTIVITY_NOT_OPEN dims the button, so
        // a passed activity stays at full alpha.
        Errcode errcode = activityShowData.IsCanEnter();
        if (errcode == Errcode.ERR_DEVIL_FINISH_ALREADY || errcode == Errcode.ERR_TREASURE_HAS_GET_REWARD)
        {
            passSprite.gameObject.SetActive(true);
        }

        if (mButton == null)
        {
            mButton = GetComponent<UIButton>();
        }

        this.mActivityShowData = activityShowData;
        mActivityPro = activityShowData.mActivityPro;
        heroImg.mainTexture = null;
        nameLab.text = mActivityPro.tName;
        timeLab.text = mActivityPro.tOpenStr;
        bewriteLab.text = mActivityPro.tRewardStr;
        if (activityShowData.IsCanEnter() != Errcode.ERR_ACTIVITY_NOT_OPEN)
        {
            SetButtonAlpha(1);
        }
        else
        {
            SetButtonAlpha(0.5f);
        }
        SetTex();
    }

    void SetButtonAlpha(float value)
    {
        // Adds a UIWidget if the object has none, so alpha can be set on the button root.
        UIWidget mWidget = NGUITools.AddMissingComponent<UIWidget>(this.gameObject);
        mWidget.alpha = value;
    }

    /// <summary>
    /// Crops the texture vertically around tHeadPixelY. With heroImg height 200, tHeadPixelY 300
    /// and texture height 500, the pixel offset is Clamp(300 - 100, 0, 300) = 200. The uv y is
    /// Clamp01(200 * 500 / 250000) = 0.4, and the uv height is 200 / 500 = 0.4.
    /// </summary>
    public void SetTex()
    {
        Texture texture = null;
		HeroPro heroPro = mActivityPro.mHeroPro;
        texture = Resources.Load("HeroTex/" + mActivityPro.mHeroPro.GetImg()) as Texture;


        float objWidth = 500f;
        float texHeight = texture.height;
        float texCutPixelY = heroPro.tHeadPixelY;
        float showTexHeight = heroImg.height;
        float texYPixelOnAtlas = Mathf.Clamp(texCutPixelY - showTexHeight / 2f, 0, objWidth - showTexHeight);
        float texYOnAtlas = Mathf.Clamp01(texYPixelOnAtlas * texHeight / (objWidth * objWidth));
        heroImg.mainTexture = texture;
        heroImg.uvRect = new Rect(0, texYOnAtlas, 1, showTexHeight / objWidth); 
    }

   

    void GetOnclick(GameObject sender)
    {
        EnterActivity();

    }

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnRecesive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnRecesive;
    }

    /// <summary>
    /// Reuses mActivityShowData, so Init must have run before the claim reply arrives.
    /// </summary>
    private void OnRecesive(Opcodes opcode)
    {
        switch (opcode)
        {
            case Opcodes.TREASURE_GET_REWARD:
                Init(mActivityShowData); //每次刷新 更新是否已经完成
                break;
            default:
                break;
        }
    }


        /// <summary>
        /// Called both by a click and by PlotManager.ControlJump, so it relies on
        /// PlotManager.Instance being set.
        /// </summary>
        public void EnterActivity()
        {
            PlotManager.Instance.titleLabel.transform.parent.gameObject.SetActive(true);
            Errcode score = mActivityShowData.IsCanEnter();
            if (score != Errcode.ERR_OK)
            {
                // For the country requirement error, tCannotEnterDesc gets {0} from
                // GetNotThisCountryNum for tCountryNeed and {1} from that country's name. Any
                // other error goes to the generic error display.
                if( score == Errcode.ERR_ACTIVIYT_CAN_NOT_ENTER )
                {
                    string str =  string.Format(mActivityShowData.mActivityPro.tCannotEnterDesc, Singleton<UserDataManager>.Instance.troopDataManager.GetNotThisCountryNum(mActivityShowData.mActivityPro.tCountryNeed),
                        Singleton<UserDataManager>.Instance.downLoadDataManager.mCountryProList[mActivityShowData.mActivityPro.tCountryNeed].tName);
                    GlobalModule.Instance.ShowTextTips(str);
                }
                else
                {
                    Singleton<PacketManager>.Instance.ShowErrCode((int)score);
                }
            }
            else
            {
                // Each case swaps panels with 0.4-second animations and sets currentObj, which
                // GetClose uses to choose between returning to the list and closing the window.
                // The muscle display stays visible only for advance.
                switch (mActivityPro.tType)
                {
                    case ActivityTypeEnum.ACTIVITY_TYPE_ADVANCE:
                        ActivityAdvanceShowData mActivityAdvanceShowData = mActivityShowData as ActivityAdvanceShowData;
                        PopViewAnimManager.PlayOut(PlotManager.Instance.activity.gameObject, PopViewInOutAnim.RightToLeft, 0.4f, null);
                        PopViewAnimManager.PlayIn(PlotManager.Instance.advance.gameObject, PopViewInOutAnim.RightToLeft, 0.4f, null);
                        PlotManager.Instance.currentObj = PlotManager.Instance.advance.gameObject;
                        PlotManager.Instance.advance.GetComponent<AdvanceManager>().Init(mActivityAdvanceShowData);
                        PlotManager.Instance.muscleLabel.transform.parent.gameObject.SetActive(true);
                        break;
                    case ActivityTypeEnum.ACTIVITY_TYPE_DEVIL:
                        ActivityDevilShowData mActivityDevilShowData = mActivityShowData as ActivityDevilShowData;
                        PopViewAnimManager.PlayOut(PlotManager.Instance.activity.gameObject, PopViewInOutAnim.RightToLeft, 0.4f, null);
                        PopViewAnimManager.PlayIn(PlotManager.Instance.demon.gameObject, PopViewInOutAnim.FadeIn, 0.4f, null);
                        PlotManager.Instance.demon.GetComponent<DemonManager>().Init(mActivityDevilShowData, mActivityPro.tName);
                        PlotManager.Instance.currentObj =PlotManager.Instance.demon.gameObject;
                        PlotManager.Instance.muscleLabel.transform.parent.gameObject.SetActive(false);
                        break;

                    case ActivityTypeEnum.ACTIVITY_TYPE_TREASURE:
                        // Only the treasure case hides the title label; the panel is activated
                        // before Init, which receives the list object.
                        PlotManager.Instance.titleLabel.gameObject.SetActive(false);
                        ActivityTreasureShowData mActivityTreasureShowData = mActivityShowData as ActivityTreasureShowData;
                        PlotManager.Instance.treasure.gameObject.SetActive(true);
                        PlotManager.Instance.treasure.Init(mActivityTreasureShowData, mActivityPro.tName,PlotManager.Instance.activity);
                        PopViewAnimManager.PlayIn(PlotManager.Instance.treasure.gameObject, PopViewInOutAnim.ZoomIn, 0.4f, null);
                        PopViewAnimManager.PlayOut(PlotManager.Instance.activity.gameObject, PopViewInOutAnim.RightToLeft, 0.4f, null);
                        PlotManager.Instance.currentObj = PlotManager.Instance.treasure.gameObject;
                        PlotManager.Instance.muscleLabel.transform.parent.gameObject.SetActive(false);
                        break;
                    default:
                        Debuger.LogError(" not support this enum");
                        break;
                }
            }
        }
}
