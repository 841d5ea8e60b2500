/*
 * Drives one lobby button: it decides whether the feature the button opens is locked, dims the
 * button if so, shows a new-feature marker and a count badge, and opens the feature's popup on
 * click. SetTextureColor computes isOpen and the marker by comparing the player's level or gate
 * progress with downloaded thresholds; it runs in Start and again whenever the server reports a
 * level-up. SetTipsCount fills the badge from several data managers and runs again on
 * LobbyManager's tipsCountChange event. OnClick routes by popViewName, shows a text tip for locked
 * features, reports a feature's first entry to the server, and creates the popup inside the
 * callback handed to HideMenuScrollView.
 */
using UnityEngine;

public class PopJumpControl : MonoBehaviour
{
    /// <summary>
    /// New-feature marker, looked up in Awake as the "NewSprite" child of the count label's
    /// grandparent; it stays null when no tipsCountLabel is assigned, so the button then never
    /// shows a marker.
    /// </summary>
    private GameObject newTipsSprite;
    /// <summary>
    /// Selects every branch in this class: which lock rule, which badge sum and which popup the
    /// click opens.
    /// </summary>
    public PopViewEnum popViewName;
    public UIButton mButton;
    public UILabel tipsCountLabel;
    /// <summary>
    /// Written only in the Lobby_Mission branch of SetTipsCount, so it must be assigned on the
    /// mission button.
    /// </summary>
    public UILabel DailyTip;//日常任务余数显示lable

    public PopViewInOutAnim inAnim;
    public PopViewInOutAnim outAnim;
    public float duration = 0.5f;

    /// <summary>
    /// Result of the last SetTextureColor run. EnterArenaPop and EnterChipUpPanel read it instead
    /// of rechecking the level, so they depend on SetTextureColor having run. It starts true and
    /// SetTextureColor only runs from Start when a UIButton is present, so without one the button
    /// counts as unlocked.
    /// </summary>
    private bool isOpen = true;

    private void Awake()
    {
        if (tipsCountLabel != null)
        {
            // Walks up two levels from the label to reach the container that also holds the marker
            // sprite.
            newTipsSprite = tipsCountLabel.transform.parent.parent.FindChild("NewSprite").gameObject;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Lets other code refresh this badge whenever reward counts change, without this button
        // polling.
        LobbyManager.Instance.tipsCountChange += SetTipsCount;
        // Replaces any inspector value with the UIButton on this same object.
        mButton = this.GetComponent<UIButton>();
        if (mButton != null)
        {
            SetTextureColor();
        }
        SetTipsCount();
    }

    void SetNewTipsSprite(bool state)
    {
        if (newTipsSprite != null)
        {
            newTipsSprite.gameObject.SetActive(state);
        }
    }

    /// <summary>
    /// Recomputes the lock state and marker. For level-gated features, a player below the
    /// downloaded unlock level is locked; otherwise the marker shows while the feature's tIsEnter
    /// flag is still 0. For example, an arena unlock level of 20 and a player at level 15 give
    /// isOpen false and a half-transparent button. Views not listed in the switch stay unlocked
    /// with no marker.
    /// </summary>
    void SetTextureColor()
    {
        // Clears the marker first so a feature that was entered or became locked since the last
        // run loses it.
        SetNewTipsSprite(false);
        isOpen = true;
        switch (popViewName)
        {
            case PopViewEnum.None:
                // Views with no target are shown as locked; OnClick answers them with a
                // coming-soon tip.
                isOpen = false;
                break;
            case PopViewEnum.Lobby_ArenaInPanel: //竞技场
                int openLvArena = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_UN_LOCK_LV);
                if (UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV) < openLvArena)
                {
                    isOpen = false;
                }
                else if (UserDataManager.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumArena].tIsEnter == 0)
                {
                    SetNewTipsSprite(true);
                }
                break;
            case PopViewEnum.Lobby_PlunderInPanel: //掠夺
                int openLv = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.PLUNDER_OPEN_LV);
                if (UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV) < openLv)
                {
                    isOpen = false;
                }
                else if (UserDataManager.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumPlunder].tIsEnter == 0)
                {
                    SetNewTipsSprite(true);
                }
                break;
            case PopViewEnum.Lobby_StarSoulPanel: //通灵
                // Star Soul is gated by main-story progress instead of level: the player's current
                // gate id is compared with the gate id stored in the downloaded config.
                IntPro openGateIdStarSoulPro = UserDataManager.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_STAR_SOUL_OPEN_GATE];
                int openGateIdStarSoul = openGateIdStarSoulPro.tValue;
                GateData gateData = UserDataManager.Instance.mGateDataManager.mGateData;
                if (gateData.tGateId < openGateIdStarSoul)
                {
                    isOpen = false;
                }
                else if (UserDataManager.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumStarSoul].tIsEnter == 0)
                {
                    SetNewTipsSprite(true);
                }
                break;
            case PopViewEnum.Lobby_Plot : //活动
                int currLv = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
                int needOpenLv = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ACTIVITY_OPEN_LV);
                if (currLv < needOpenLv)
                {
                    isOpen = false;
                }
                else if (UserDataManager.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumActivity].tIsEnter == 0)
                {
                    SetNewTipsSprite(true);
                }
                break;
            case PopViewEnum.ChipUpPanel: //强化
                int currLvUpStar = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
                int needOpenLvForUpStar = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_UP_STAR_OPEN_LV);
                if (currLvUpStar < needOpenLvForUpStar)
                {
                    isOpen = false;
                }
                else if (UserDataManager.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumUpStar].tIsEnter == 0)
                {
                    SetNewTipsSprite(true);
                }
                break;
            case PopViewEnum.Lobby_GateInPanel:
                // The gate button is never dimmed; only its marker is evaluated.
                SetGateNewSpriteState();
                break;
        }
        // Locked buttons are half transparent but stay clickable, so OnClick can still explain
        // what unlocks them.
        if (isOpen)
        {
            SetButtonAlpha(1f);
        }
        else
        {
            SetButtonAlpha(0.5f);
        }
    }

    /// <summary>
    /// Shows the marker for the first stage feature not yet entered, checked in order: chapter,
    /// gate, then, once the current gate id reaches the first elite gate's id, elite exit, elite
    /// chapter and elite gate. The first match shows the marker and returns; if all have been
    /// entered the marker stays hidden.
    /// </summary>
    public void SetGateNewSpriteState()
    {
        SetNewTipsSprite(false);
        if (UserDataManager.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumGateChapter].tIsEnter == 0)
        {
            SetNewTipsSprite(true);
            return;
        }
        if (UserDataManager.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumGate].tIsEnter == 0)
        {
            SetNewTipsSprite(true);
            return;
        }
        GatePro gatePro = UserDataManager.Instance.mGateDataManager.mGateData.mGatePro;
        GatePro firstEliteOpenGate = UserDataManager.Instance.downLoadDataManager.mFirstEliteOpenGate;
        // Elite markers only count once the player's progress has reached the first gate where
        // elite mode opens.
        if(gatePro.tId >= firstEliteOpenGate.tId)
        {
            if (UserDataManager.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteOut].tIsEnter == 0)
            {
                SetNewTipsSprite(true);
                return;
            }
            if (UserDataManager.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteChapter].tIsEnter == 0)
            {
                SetNewTipsSprite(true);
                return;
            }
            if (UserDataManager.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteGate].tIsEnter == 0)
            {
                SetNewTipsSprite(true);
                return;
            }
        }
    }

    /// <summary>
    /// Keeps each state colour's RGB and replaces only its alpha, so the dimming holds in every
    /// NGUI button state (normal, disabled, pressed, hover).
    /// </summary>
    void SetButtonAlpha(float value)
    {
        if (mButton == null)
        {
            return;
        }
        mButton.defaultColor = new Color(mButton.defaultColor.r, mButton.defaultColor.g, mButton.defaultColor.b, value);
        mButton.disabledColor = new Color(mButton.disabledColor.r, mButton.disabledColor.g, mButton.disabledColor.b, value);
        mButton.pressed = new Color(mButton.pressed.r, mButton.pressed.g, mButton.pressed.b, value);
        mButton.hover = new Color(mButton.hover.r, mButton.hover.g, mButton.hover.b, value);
    }

    /// <summary>
    /// Sums this button's pending rewards and shows the total on the badge, which is the label's
    /// parent; a total of 0 hides the badge. The mail branch instead shows a string supplied by the
    /// mail manager and returns early.
    /// </summary>
    void SetTipsCount()
    {
        if (tipsCountLabel == null)
        {
            return;
        }
      
        int count = 0;
        switch (popViewName)
        {
            case PopViewEnum.Lobby_RegisterPanel: //hasNoSignin
                count += UserDataManager.Instance.mOnlineRewardDataManager.GetRewardNum();
                // Adds one while the new-player reward flag is not 1, i.e. not yet claimed.
                count += UserDataManager.Instance.mNewRewardDataManager.tIsGetNewReward == 1 ? 0 : 1;
                count += UserDataManager.Instance.mSignInDataManager.GetWaitOpenNum();
                break;
            case PopViewEnum.Lobby_Mission://任务
                count += UserDataManager.Instance.mTaskDataManager.GetDailyTaskWaitRewardNum();
                count += UserDataManager.Instance.mTaskDataManager.GetMainTaskWaitRewardNum();
                //日常任务提示
                string dailyNumStr = UserDataManager.Instance.mTaskDataManager.DailyStringTip;
                // Shows the daily-task text only when the task manager's string is not "0";
                // otherwise the text is cleared.
                if (dailyNumStr != "0")
                {
                    DailyTip.text = "日常任务:"+dailyNumStr;
                }
                else
                {
                    DailyTip.text =string.Empty;
                }
                break;
            case PopViewEnum.Lobby_MailBoxPanel: //邮件
                string countStr = UserDataManager.Instance.mSystemMailManager.GetAllMailUnOpenNumStr();
                // An empty or null string from the mail manager hides the badge.
                if (!string.IsNullOrEmpty(countStr))
                {
                    tipsCountLabel.transform.parent.gameObject.SetActive(true);
                    tipsCountLabel.text = countStr;
                }
                else
                {
                    tipsCountLabel.transform.parent.gameObject.SetActive(false);
                }
                // Returns so the numeric count below cannot overwrite the mail badge.
                return;
            case PopViewEnum.Lobby_FirstPayPanel: //限时礼包
                count += UserDataManager.Instance.mPayOneRewardDataManager.GetOnePay;
                count += UserDataManager.Instance.mPayOneRewardDataManager.GetSumPay;
                count += UserDataManager.Instance.mMonthCardDataManager.GetCanGetRewardNum();
                int isShowFirstPay = 0;
                PayFirstStatusEnum payFirstStatus = UserDataManager.Instance.mPaymentDataManager.GetPayFirstStatus();
                // A first-pay reward adds one unless its status is "reward already taken" or
                // "none". For example, 2 one-time pay rewards, no sum-pay reward, 1 month-card
                // reward and an active first-pay status give a badge of 4.
                if (payFirstStatus != PayFirstStatusEnum.PAY_FIRST_STATUS_HAS_GET_REWARD
                    && payFirstStatus != PayFirstStatusEnum.PAY_FIRST_STATUS_NOT_PAY)
                {
                    isShowFirstPay = 1;
                }
                count += isShowFirstPay;
                break;
            case PopViewEnum.Lobby_WinePanel: //精英宝箱（铜精英宝箱目前不会再发）
                foreach (LuckyBoxData luckyBoxData in UserDataManager.Instance.mLuckyBoxDataManager.mLuckyBoxDataDic.Values)
                {
                    // Counts each lucky box whose single draw currently costs nothing.
                    if (luckyBoxData.GetPriceOne() == 0)
                    {
                        count++;
                    }
                }
                break;
            case PopViewEnum.Lobby_GateInPanel:
                // The gate button only refreshes its marker here; count stays 0, so its badge is
                // hidden.
                SetGateNewSpriteState();
                break;
        }
        if (count > 0)
        {
            tipsCountLabel.transform.parent.gameObject.SetActive(true);
            tipsCountLabel.text = count.ToString();
        }
        else
        {
            tipsCountLabel.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// NGUI calls this on click. Most branches create the popup inside the delegate given to
    /// HideMenuScrollView, so the popup is built by that callback rather than directly here.
    /// </summary>
    void OnClick()
    {
        switch (popViewName)
        {
            case PopViewEnum.None:
                GlobalModule.Instance.ShowTextTips("敬请期待！");
                break;
            case PopViewEnum.Lobby_ArenaInPanel: //竞技场
                EnterArenaPop();
                break;
            case PopViewEnum.Lobby_SelectLevelPop: //选拔赛
                System.Action actSelect = delegate
                {
                    // Keeps the created selection manager in LobbyManager so other lobby code can
                    // reach it, then initializes it.
                    LobbyManager.Instance.selectLevelManager = PopViewManager.CreatePopPanel(popViewName, inAnim, outAnim, duration).GetComponent<SelectLevelManager>();
                    LobbyManager.Instance.selectLevelManager.Init();
                };
                LobbyManager.Instance.HideMenuScrollView(actSelect);
                break;
            case PopViewEnum.Lobby_PlunderInPanel: //掠夺
                PillageFunc();
                break;
            case PopViewEnum.Lobby_StarSoulPanel: //通灵
                EnterStarSoul();
                break;
            case PopViewEnum.Lobby_Plot: //活动
                EnterPlotPot();
                break;
            case PopViewEnum.GoldPointPanel: //兑换
                System.Action actGoldPoint = delegate
                {
                    GoldPointManager goldPointManager = PopViewManager.CreatePopPanel(popViewName, inAnim, outAnim, duration).GetComponent<GoldPointManager>();
                    // The same panel serves two currencies: a button object named "ExploitBtn"
                    // opens it for merit points, any other for contribution points.
                    goldPointManager.Init((this.name == "ExploitBtn") ? AttrType.ATTR_MERIT_POINT : AttrType.ATTR_CONTRIBUTE_POINT);
                };
                LobbyManager.Instance.HideMenuScrollView(actGoldPoint);
                break;
            case PopViewEnum.Lobby_Vippanel:
                EnterVipPanel();
                break;
            case PopViewEnum.ChipUpPanel:
                EnterChipUpPanel();
                break;
            default:
                System.Action actNormal = delegate
                {
                    PopViewManager.CreatePopPanel(popViewName, inAnim, outAnim, duration);
                };
                LobbyManager.Instance.HideMenuScrollView(actNormal);
                break;
        }
    }

    /// <summary>
    /// Uses the cached isOpen for the lock check, then on a first visit reports the entry to the
    /// server and hides the marker before opening the panel.
    /// </summary>
    private void EnterChipUpPanel()
    {
        if (!isOpen)
        {
            string needOpenLvStr = "等级达到{0}后解锁该功能";
            string needOpenLv = string.Format(needOpenLvStr, UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_UP_STAR_OPEN_LV));
            GlobalModule.Instance.ShowTextTips(needOpenLv);
            return;
        }
        if (UserDataManager.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumUpStar].tIsEnter == 0)
        {
            //发送一次
            Singleton<SendPacket>.Instance.FEATURE_ENTER_FINISH(FeatureEnterProIdEnum.FeatureEnterProIdEnumUpStar);
            SetNewTipsSprite(false);
        }
        LobbyManager.Instance.HideMenuScrollView(delegate
        {
            PopViewManager.CreatePopPanel(popViewName, inAnim, outAnim, duration);
        });
    }

    private void EnterVipPanel()
    {
        System.Action actNormal;
        // The button named "VipBtn" opens the panel and jumps to its VIP page; others open it at
        // its default view.
        if (name == "VipBtn")
        {
            actNormal = delegate
            {
                GameObject vipPanel = PopViewManager.CreatePopPanel(popViewName, inAnim, outAnim, duration);
                VipManager vipManager = vipPanel.GetComponent<VipManager>();
                vipManager.JumpToVip();
            };
        }
        else
        {
            actNormal = delegate
            {
                PopViewManager.CreatePopPanel(popViewName, inAnim, outAnim, duration);
            };
        }
        LobbyManager.Instance.HideMenuScrollView(actNormal);
    }

    private void EnterStarSoul()
    {
        IntPro openGateIdStarSoulPro = UserDataManager.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_STAR_SOUL_OPEN_GATE];
        int openGateIdStarSoul = openGateIdStarSoulPro.tValue;
        // Looks up the unlock gate and its chapter before the check, because their names form the
        // locked message.
        GatePro openGatePro = UserDataManager.Instance.downLoadDataManager.gateProList[openGateIdStarSoul];
        GateChapterPro openGateChapterPro = UserDataManager.Instance.downLoadDataManager.gateChapterProList[openGatePro.tChapterId];
        GateData gateData = UserDataManager.Instance.mGateDataManager.mGateData;
        // Rechecks progress here rather than trusting isOpen, so the gate reached since the last
        // refresh counts.
        if (gateData.tGateId < openGateIdStarSoul)
        {
            string needOpenLvStr = "通关主线关卡{0}{1}后解锁该功能";
            string needOpenLv = string.Format(needOpenLvStr, openGateChapterPro.tName, openGatePro.tName);
            GlobalModule.Instance.ShowTextTips(needOpenLv);
            return;
        }
        if (UserDataManager.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumStarSoul].tIsEnter == 0)
        {
            //发送一次
            Singleton<SendPacket>.Instance.FEATURE_ENTER_FINISH(FeatureEnterProIdEnum.FeatureEnterProIdEnumStarSoul);
            SetNewTipsSprite(false);
        }
        LobbyManager.Instance.HideMenuScrollView(delegate
        {
            PopViewManager.CreatePopPanel(popViewName, inAnim, outAnim, duration);
        });
    }

    /// <summary>
    /// Public, and also rerun by OnReceive after the plunder cooldown is cleared, so the level
    /// check and first-entry report happen again on that path.
    /// </summary>
    public void PillageFunc()
    {
        int openLv = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.PLUNDER_OPEN_LV);
        if (UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV) < openLv)
        {
            // {0:D} prints the unlock level as a plain decimal integer.
            string needOpenLvStr = "等级达到{0:D}后解锁该功能";
            string needOpenLv = string.Format(needOpenLvStr, openLv);
            GlobalModule.Instance.ShowTextTips(needOpenLv);
            return;
        }
        if (UserDataManager.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumPlunder].tIsEnter == 0)
        {
            //发送一次
            Singleton<SendPacket>.Instance.FEATURE_ENTER_FINISH(FeatureEnterProIdEnum.FeatureEnterProIdEnumPlunder);
            SetNewTipsSprite(false);
        }
        LobbyManager.Instance.HideMenuScrollView(delegate
        {
            PopViewManager.CreatePopPanel(popViewName, inAnim, outAnim, duration);
        });
    }

    private void EnterPlotPot()
    {
        int currLv = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        int needOpenLv = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ACTIVITY_OPEN_LV);
        // Compares the live level, not the cached isOpen.
        if (currLv < needOpenLv)
        {
            GlobalModule.Instance.ShowTextTips(string.Format("等级达到{0}级开启活动", needOpenLv));
            return;
        }
        if (UserDataManager.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumActivity].tIsEnter == 0)
        {
            //发送一次
            Singleton<SendPacket>.Instance.FEATURE_ENTER_FINISH(FeatureEnterProIdEnum.FeatureEnterProIdEnumActivity);
            SetNewTipsSprite(false);
        }
        LobbyManager.Instance.HideMenuScrollView(delegate
        {
            PopViewManager.CreatePopPanel(popViewName, inAnim, outAnim, duration);
        });
    }

    private void EnterArenaPop()
    {
        // Read only to format the locked message; the lock decision itself comes from isOpen.
        int needOpenLv = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_UN_LOCK_LV);
        if (!isOpen)
        {
            string openLvStr = "等级达到{0:D}级后才能够解锁功能";
            string openLv = string.Format(openLvStr, needOpenLv);
            GlobalModule.Instance.ShowTextTips(openLv);
            return;
        }
        if (UserDataManager.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumArena].tIsEnter == 0)
        {
            //发送一次
            Singleton<SendPacket>.Instance.FEATURE_ENTER_FINISH(FeatureEnterProIdEnum.FeatureEnterProIdEnumArena);
            SetNewTipsSprite(false);
        }
        System.Action actArena = delegate
        {
            PopViewManager.CreatePopPanel(popViewName, inAnim, outAnim, duration);
        };
        LobbyManager.Instance.HideMenuScrollView(actArena);
    }

    /// <summary>
    /// Subscription follows the enabled state, so a disabled button ignores server packets.
    /// </summary>
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }


    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnDestroy()
    {
        if (LobbyManager.Instance != null)
        {
            LobbyManager.Instance.tipsCountChange -= SetTipsCount;
        }
    }

    /// <summary>
    /// Only a level-up and the plunder cooldown reset act here; the other listed opcodes fall
    /// through with no effect.
    /// </summary>
    void OnReceive(Opcodes opcode)
    {
        switch (opcode)
        {
            case Opcodes.ARENA_ENTER:
                break;
            case Opcodes.PLUNDER_CLEAR_ATK_CD:
                if (popViewName == PopViewEnum.Lobby_Plunder)
                {
                    PillageFunc();
                }
                break;
            case Opcodes.USER_UP_LV:
                // A level-up can unlock features, so the lock state, alpha and markers are
                // recomputed.
                SetTextureColor();
                break;
            case Opcodes.SIGN_IN_GET_REWARD:
            case Opcodes.TASK_MAIN_CHANGE:
            case Opcodes.TASK_DAILY_CHANGE:
            case Opcodes.MAIL_CHANGE:
            case Opcodes.ONLINE_REWARD_CHANGE:
            case Opcodes.NEW_REWARD_GET:
                break;
            default:
                break;
        }
    }

}
