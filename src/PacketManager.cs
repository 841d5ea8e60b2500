/*
 * Turns each incoming packet into client state. Dispatch routes by opcode to the matching reader
 * on UserDataManager, then raises OnReceiveEvent. Result packets go to OnResult instead, which
 * clears the loading wait, shows errors and raises ErrOnReceiveEvent or OnReceiveEvent for the
 * request. The flags mIsEnteringGame and mIsCreatingRole carry the entry flow across packets.
 * OnTableLoaded sends ENTER_GAME, that reply sends USER_ENTER_LOBBY, and the USER_ENTER_LOBBY
 * packet loads the guide fight or Lobby. USER_NEED_CREATE_ROLE diverts to role creation, and a
 * successful USER_CREATE_ROLE_BY_HERO result starts the entry again through OnTableLoaded.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// 消息分发：UnitySocket 每收到一个完整的包就调 Dispatch，按 opcode 调对应管理器的读包函数，
/// 再通知界面（OnReceiveEvent）。opcode 0 是请求的结果：int32 请求opcode | int32 错误码。
/// 登录、进入游戏的流程也在这里接着走。
/// </summary>
public class PacketManager : Singleton<PacketManager>
{
    /// <summary>
    /// 收到消息 通知界面
    /// </summary>
    public static Action<Opcodes> OnReceiveEvent;
    /// <summary>
    /// 请求失败 参数为失败的请求 opcode
    /// </summary>
    public static Action<Opcodes> ErrOnReceiveEvent;

    //表下载完后进入游戏中 收到 USER_ENTER_GAME 时进入大厅
    private bool mIsEnteringGame = false;
    //服务器说账号还没有角色 回到登录场景创建角色
    private bool mIsCreatingRole = false;
    //最后处理的消息 跟在回复后的结果不再通知界面
    private Opcodes mLastOpcode;

    /// <summary>
    /// Empty: the instance holds only the three fields above, and both flags start false.
    /// </summary>
    protected PacketManager()
    {
    }

    /// <summary>
    /// 读字符串：int16 字节数 + UTF-8
    /// </summary>
    public string GetString(BinaryReader br)
    {
        // The length is a signed 16-bit byte count, so one string carries at most 32767 bytes.
        // Zero or a negative length gives an empty string and reads nothing more. For example, a
        // length of 6 consumes the next 6 bytes, such as two 3-byte UTF-8 characters.
        int len = br.ReadInt16();
        if (len <= 0)
        {
            return string.Empty;
        }
        return Encoding.UTF8.GetString(br.ReadBytes(len));
    }

    /// <summary>
    /// 显示错误码对应的文字
    /// </summary>
    public void ShowErrCode(int errCode)
    {
        // The text is looked up in the tables held by downLoadDataManager. It is logged with the
        // code, so a failure is recorded even when no tip can be shown.
        string errStr = Singleton<UserDataManager>.Instance.downLoadDataManager.GetErrCodeStr(errCode);
        Debuger.LogError("ShowErrCode errCode = " + errCode + " " + errStr);
        // The tip appears only while a PopViewManager instance exists; otherwise the error is just
        // logged.
        if (PopViewManager.Instance != null)
        {
            GlobalModule.Instance.ShowTextTips(errStr);
        }
    }

    /// <summary>
    /// 本地通知界面（不经过服务器）
    /// </summary>
    public void SendMssgToView(Opcodes opcode)
    {
        // Goes through the same OnReceiveEvent path a packet would, so a listener cannot tell a
        // local notice from a server one. It does nothing when nobody is subscribed.
        if (OnReceiveEvent != null)
        {
            OnReceiveEvent(opcode);
        }
    }

    /// <summary>
    /// 配置表下载完成（DownLoadDataManger 调用）：连场景服 进入游戏
    /// </summary>
    public void OnTableLoaded()
    {
        Debuger.Log("OnTableLoaded ENTER_GAME");
        // 表读完后清空数据（开宝箱的已得记录按表中宝箱建好）
        Singleton<UserDataManager>.Instance.Reset();
        // Set before connecting, so the USER_ENTER_LOBBY packet that ends this entry loads a
        // scene. Any USER_ENTER_LOBBY that arrives while the flag is false only closes the loading
        // view.
        mIsEnteringGame = true;
        GlobalModule.Instance.isEnterLobby = true;
        // If the scene server connection cannot be started, the flag is dropped again and
        // ENTER_GAME is not sent.
        if (!GlobalModule.Instance.ConnectSecneSvr())
        {
            mIsEnteringGame = false;
            return;
        }
        // The account, password and server id are the ones OnLogin stored in PlayerPrefs. This
        // method is also re-entered from OnResult after a role is created, and from OnLogin while
        // mIsCreatingRole is set.
        Singleton<SendPacket>.Instance.ENTER_GAME(PlayerPrefs.GetString("Account"), PlayerPrefs.GetString("pwd"), PlayerPrefs.GetInt("serverId"));
    }

    /// <summary>
    /// 处理一个包
    /// </summary>
    public void Dispatch(Opcodes opcode, BinaryReader br)
    {
        // The result packet is not data. It never reaches the switch, mLastOpcode or the final
        // OnReceiveEvent, because OnResult does its own notifying.
        if (opcode == Opcodes.PROC_CLIENT_SUCCESS)
        {
            OnResult(br);
            return;
        }

        // Taken before the handler runs and checked again after it. The loading view closes only
        // if this packet was the awaited one and the handler left that wait in place.
        bool isWaitOpCode = opcode == Singleton<SendPacket>.Instance.mWaitOpCode;
        UserDataManager data = Singleton<UserDataManager>.Instance;
        switch (opcode)
        {
            //---------------- 账号 登录服 ----------------
            // LOGIN(1)/REGISTER_ACCOUNT(3)/LOGIN_91(9)/LOGIN_UC(11)/LOGIN_PLAT_BY_TYPE(12):
            // str account, str pwd, [i32 serverId, str ip, i32 port, str serverName, i32 tableVersionId, str serverStatusStr, str tableUrl], i32 serverVersionId, str newTableUrl, str stopDesc, str lengJingCallBackUrl, i32 serverLogTableVersionId
            case Opcodes.LOGIN:
            case Opcodes.REGISTER_ACCOUNT:
            case Opcodes.LOGIN_91:
            case Opcodes.LOGIN_UC:
            case Opcodes.LOGIN_PLAT_BY_TYPE:
                // All five login replies share one layout and end in OnLogin.
                OnLogin(br);
                break;
            // GET_RECOMMEND_SERVER(4): RecommendServerManager.InitServerList
            case Opcodes.GET_RECOMMEND_SERVER:
                // The server list is stored even outside the login scene. The callback runs only
                // when a LoginManager exists.
                data.recommendServerManager.InitServerList(br);
                if (LoginManager.Instance != null)
                {
                    LoginManager.Instance.GetServerListCallBack();
                }
                break;
            // ENTER_GAME(5): 空  然后发 USER_ENTER_GAME
            case Opcodes.ENTER_GAME:
                // Second step of the entry that OnTableLoaded starts. The stored account is sent
                // with USER_ENTER_LOBBY, and that opcode's own packet later finishes the flow
                // below.
                Singleton<SendPacket>.Instance.USER_ENTER_LOBBY(PlayerPrefs.GetString("Account"));
                break;
            // KEEP_ALIVE(6): 空
            case Opcodes.KEEP_ALIVE:
                // Nothing to read, but it still becomes mLastOpcode and raises OnReceiveEvent
                // below.
                break;
            // TIME_SYNC(7): i32 serverNow（秒）
            case Opcodes.TIME_SYNC:
                TimeManager.SetTimeSynServer(br.ReadInt32());
                break;

            //---------------- user ----------------
            // USER_NEED_CREATE_ROLE(100): 空  账号没有角色时代替 ENTER_GAME 的回复 打开创建角色
            case Opcodes.USER_NEED_CREATE_ROLE:
                OnNeedCreateRole();
                break;
            // USER_ENTER_GAME(101): 空  初始化消息发完 进入大厅（新手引导的第一步是战斗时进引导战斗）
            case Opcodes.USER_ENTER_LOBBY:
                // The loading view closes on every such packet. A scene is loaded only for the
                // first one after OnTableLoaded, because the flag is cleared right here.
                GlobalModule.Instance.CloseLoading();
                if (mIsEnteringGame)
                {
                    mIsEnteringGame = false;
                    // 新手引导停在第一步且是战斗：先打引导战斗（同 EnsurePopManager 进关卡）
                    GuidePro guidePro = data.mGuideDataManager.mGuideData.mGuidePro;
                    // The guide fight is chosen only when three things hold: a current guide row
                    // exists, it is the [0] entry of mGuideProList, and that row's send type is
                    // GUIDE_SEND_TYPE_BATTLE. For example, a fresh account still on that first
                    // battle row goes to Fighting, while an account whose guide row is further
                    // along, or missing, goes to Lobby.
                    if (guidePro != null && guidePro == data.downLoadDataManager.mGuideProList[0] && guidePro.mGuideSendTypeEnum == GuideSendTypeEnum.GUIDE_SEND_TYPE_BATTLE)
                    {
                        // Everything the guide fight uses is set before LoadLevel: the enemy
                        // nickname from the gate row, the enemy troop built from that row, its
                        // custom seat layout, the current gate and GuideFighting as the mode.
                        GatePro gatePro = data.downLoadDataManager.gateProList[CustomData.cutSceneGateProId];
                        GlobalModule.Instance.fightingTargetUserNickName = gatePro.tMainHeroName;
                        data.troopDataManager.InitEnemyTroopByGatePro(gatePro);
                        data.troopDataManager.SetCustomTroopSeatData(gatePro.tCustomGateProId);
                        GlobalModule.Instance.currentGate = CustomData.cutSceneGateProId;
                        GlobalModule.Instance.playerFightingWith = FightingWith.GuideFighting;
                        GlobalModule.Instance.LoadLevel("Fighting");
                    }
                    else
                    {
                        GlobalModule.Instance.LoadLevel("Lobby");
                    }
                }
                break;
            // USER_GET_RECOMMEND_NICK_NAME(103): str nickName
            case Opcodes.USER_GET_RECOMMEND_NICK_NAME:
                // Kept in a static field, so it is there even if the creation screen opens later.
                RoleSelectionManager.recommentName = GetString(br);
                break;
            // USER_ATTR_INIT(104): i32 n; n×{i32 attrType, i32 value}; i32 muscleCdTime
            case Opcodes.USER_ATTR_INIT:
                // The reset comes first, so an attribute missing from the packet reads as its
                // reset value rather than a stale one. USER_ATTR_CHANGE skips the reset and
                // overwrites only the listed types.
                data.mUserAttr.ResetAttr();
                ReadAttrList(br);
                // The muscle cd time follows the attribute list in the same packet, so the list
                // must be read first.
                data.mUserAttr.tMuscleCd = br.ReadInt32();
                // Sets the level baseline at login; USER_UP_LV later overwrites mSrcLv with the
                // server's previous level.
                data.mUserAttr.mSrcLv = data.mUserAttr.GetAttr(AttrType.ATTR_LV);
                break;
            // USER_ATTR_CHANGE(105): i32 n; n×{i32 attrType, i32 value}
            case Opcodes.USER_ATTR_CHANGE:
                ReadAttrList(br);
                break;
            // USER_INFO(106): UserAttr.InitUserInfo
            case Opcodes.USER_INFO:
                data.mUserAttr.InitUserInfo(br);
                break;
            // USER_BASE_INFO(108): UserAttr.InitBaseUserInfo
            case Opcodes.USER_BASE_INFO:
                data.mUserAttr.InitBaseUserInfo(br);
                break;
            // USER_UP_LV(110): i32 srcLv, i32 lv
            case Opcodes.USER_UP_LV:
                // The old level is read first and stored before the new one is set, and both go to
                // GuideTriggerLv. For example, the values 9 then 10 pass 9 and 10, so guides keyed
                // on crossing that level can fire.
                data.mUserAttr.mSrcLv = br.ReadInt32();
                data.mUserAttr.SetAttr(AttrType.ATTR_LV, br.ReadInt32());
                data.mGuideDataManager.GuideTriggerLv(data.mUserAttr.mSrcLv, data.mUserAttr.GetAttr(AttrType.ATTR_LV));
                break;
            // USER_MUSCLE_RECOVER(112): i32 muscle, i32 muscleCdTime
            case Opcodes.USER_MUSCLE_RECOVER:
                data.mUserAttr.SetAttr(AttrType.ATTR_MUSCLE, br.ReadInt32());
                data.mUserAttr.tMuscleCd = br.ReadInt32();
                break;

            //---------------- hero ----------------
            case Opcodes.HERO_INIT:
                data.heroDataManager.InitHeroData(br);
                break;
            case Opcodes.HERO_ADD:
                data.heroDataManager.HeroAddMuli(br, true);
                break;
            // HERO_UP_LV(202): i32 heroId
            case Opcodes.HERO_UP_LV:
                // The id is stored before OnReceiveEvent fires below, so a listener for HERO_UP_LV
                // can read it from mHeroUpLvMsg. The other single-value replies in this switch
                // follow the same order.
                data.heroDataManager.mHeroUpLvMsg.tHeroId = br.ReadInt32();
                break;
            // HERO_TURN(203): i32 heroId
            case Opcodes.HERO_TURN:
                data.mHeroTurnDataManager.mHeroTurnMsg.mHeroId = br.ReadInt32();
                break;
            case Opcodes.HERO_DELETE:
                data.heroDataManager.DeleteHero(br);
                break;
            case Opcodes.HERO_UP_STAR:
            // Both up-star opcodes share one body layout and one reader.
            case Opcodes.HERO_UP_STAR_2:
                data.heroDataManager.InitHeroUpStarMsg(br);
                break;

            //---------------- troop ----------------
            case Opcodes.TROOP_CHANGE:
                // TROOP_CHANGE, TROOP_SEAT_INIT and BATTLE_ENEMY_TROOP_SEAT_LIST all use
                // TroopSeatInit and differ only in the two flags. A change to that reader affects
                // the player's and the enemy's troops alike.
                data.troopDataManager.TroopSeatInit(br, true, false);
                break;
            case Opcodes.TROOP_SEAT_INIT:
                data.troopDataManager.TroopSeatInit(br, true, true);
                break;

            //---------------- gate ----------------
            case Opcodes.GATE_SWEEP_REWARD_DATA:
                data.mRewardDataManager.InitSweepData(br);
                break;

            //---------------- wine ----------------
            case Opcodes.WINE_REFRESH_HERO:
            // Manual refresh, init and auto refresh all carry the same tavern list layout.
            case Opcodes.WINE_INIT:
            case Opcodes.WINE_AUTO_REFRESH_HERO:
                data.mWineDataManager.InitWineRefreshList(br);
                break;
            case Opcodes.WINE_SELECT_HERO:
                data.mWineDataManager.ChangeSelectHero(br);
                break;
            case Opcodes.WINE_BUY_HERO:
                data.mWineDataManager.InitWineBuyMsg(br);
                break;

            //---------------- arena ----------------
            case Opcodes.ARENA_ENTER:
                data.mArenaDataManager.InitArenaShowData(br);
                break;
            case Opcodes.ARENA_EXCHANGE:
                data.mArenaDataManager.SetArenaExchangeMsg(br);
                break;
            // ARENA_CD_DATA(702): i32 下次恢复挑战次数的时间（0 为不在恢复）
            case Opcodes.ARENA_CD_DATA:
                data.mArenaDataManager.mArenaAtkNumCd = br.ReadInt32();
                break;
            // ARENA_GET_DAILY_REWARD(705): i32 下次领每日奖励的时间
            case Opcodes.ARENA_GET_DAILY_REWARD:
                // The value is written into selfArenaShowData, so that object must already be set,
                // as by ARENA_ENTER.
                data.mArenaDataManager.selfArenaShowData.mRewardCd = br.ReadInt32();
                break;

            //---------------- kit bag ----------------
            case Opcodes.KIT_BAG_ITEM_INIT:
                data.mKitBagDataManager.ItemInit(br);
                break;
            case Opcodes.KIT_BAG_GEM_INIT:
                data.mKitBagDataManager.GemInit(br);
                break;
            case Opcodes.KIT_BAG_EQUIP_INIT:
                data.mKitBagDataManager.EquipInit(br);
                break;
            case Opcodes.KIT_BAG_ITEM_CHANGE:
                data.mKitBagDataManager.ItemChange(br);
                break;
            case Opcodes.KIT_BAG_EQUIP_CHANGE:
                data.mKitBagDataManager.EquipChange(br, true);
                break;
            case Opcodes.KIT_BAG_GEM_CHANGE:
                data.mKitBagDataManager.GemChange(br, true);
                break;
            case Opcodes.KIT_BAG_ITEM_DELETE:
                data.mKitBagDataManager.ItemDelete(br);
                break;
            case Opcodes.KIT_BAG_GEM_DELETE:
                data.mKitBagDataManager.GemDelete(br);
                break;
            case Opcodes.KIT_BAG_EQUIP_DELETE:
                data.mKitBagDataManager.EquipDelete(br);
                break;
            case Opcodes.KIT_BAG_CHIP_USE:
                data.mKitBagDataManager.InitKitBagChipUseMsg(br);
                break;
            case Opcodes.KIT_BAG_GEM_COMPOSE:
                data.mKitBagDataManager.InitKitBagGemComposeMsg(br);
                break;

            //---------------- battle ----------------
            case Opcodes.BATTLE_ENEMY_TROOP_SEAT_LIST:
                data.troopDataManager.TroopSeatInit(br, false, true);
                break;
            case Opcodes.BATTLE_ENEMY_HERO_LIST:
                data.heroDataManager.InitEnemyHeroData(br);
                break;
            case Opcodes.BATTLE_ENEMY_EQUIP_LIST:
                data.mKitBagDataManager.EquipEnemyInit(br);
                break;
            case Opcodes.BATTLE_ENEYM_RANKER_LIST:
                data.mRankerDataManager.InitEnemyRankerData(br);
                break;
            // BATTLE_ENEMY_INFO(906): str nickName, i32 userId, i32 ranking
            case Opcodes.BATTLE_ENEMY_INFO:
                // The fields come in wire order: nickname, then user id, then ranking. They go to
                // GlobalModule for the coming fight rather than to a data manager.
                GlobalModule.Instance.fightingTargetUserNickName = GetString(br);
                GlobalModule.Instance.fightingTargetUserId = br.ReadInt32();
                GlobalModule.Instance.fightingTargetUserRanking = br.ReadInt32();
                break;
            case Opcodes.BATTLE_ENEMY_GEM_LIST:
                data.mKitBagDataManager.GemEnemyInit(br);
                break;
            case Opcodes.BATTLE_REWARD_DATA:
                data.mRewardDataManager.InitBattleOverRewardList(br);
                break;
            case Opcodes.BATTLE_ENEMY_STAR_SOUL:
                // Shares InitStarSoulLayerData with STAR_SOUL_INIT; only the flag differs, false
                // here and true there.
                data.mStarSoulDataManager.InitStarSoulLayerData(br, false);
                break;

            //---------------- shop ----------------
            case Opcodes.SHOP_INIT:
                data.mShopDataManager.ShopDataInit(br);
                break;
            // SHOP_BUY(1001): i32 shopProId
            case Opcodes.SHOP_BUY:
                data.mShopDataManager.mShoopBuyMsg.goodProId = br.ReadInt32();
                break;
            case Opcodes.SHOP_CHANGE:
                data.mShopDataManager.ShopDataChange(br);
                break;
            case Opcodes.SHOP_QUICK_BUY:
                data.mShopDataManager.InitShopQuickBuyMsg(br);
                break;

            //---------------- ranker ----------------
            case Opcodes.RANKER_INIT:
                data.mRankerDataManager.InitRankerData(br);
                break;
            case Opcodes.RANKER_CHANGE:
                data.mRankerDataManager.ChangeRankerData(br, true);
                break;

            case Opcodes.SKILL_CHANGE:
                data.heroDataManager.InitSkillChangeMsg(br);
                break;

            //---------------- system mail ----------------
            case Opcodes.SYSTEM_MAIL_INIT:
                data.mSystemMailManager.SystemMailInit(br);
                break;
            case Opcodes.SYSTEM_MAIL_GET_REWARD:
                data.mSystemMailManager.SystemMailGetReward(br);
                break;

            case Opcodes.ITEM_BOX_OPEN:
                data.mItemBoxDataManager.SetItemBoxOpenMsg(br);
                break;

            //---------------- pay ----------------
            // PAY_BUY(2000): i32 paymentProId
            case Opcodes.PAY_BUY:
                data.mPaymentDataManager.mPayBuyMsg.mPaymentProId = br.ReadInt32();
                break;
            case Opcodes.PAY_INIT:
                data.mPaymentDataManager.InitUserPay(br);
                break;
            case Opcodes.PAY_CHANGE:
                data.mPaymentDataManager.ChangeUserPay(br);
                break;
            case Opcodes.PAY_GET_ORDER_ID:
                data.mPaymentDataManager.PayGetOrderIdMsgInit(br);
                break;

            case Opcodes.SIGN_IN_GET_REWARD:
                data.mSignInDataManager.SetSignInGetRewardMsg(br);
                break;

            //---------------- plunder ----------------
            case Opcodes.PLUNDER_ENTER:
            case Opcodes.PLUNDER_REFRESH_ENEMY:
                // Entering plunder and refreshing its enemies carry the same body.
                data.mPlunderDataManager.InitPlunderData(br);
                break;
            case Opcodes.PLUNDER_BATTLE_OVER:
                data.mPlunderDataManager.PlunderBattleOverMsgInit(br);
                break;

            case Opcodes.SORT_INTO:
                data.mSortDataManager.InitSortData(br);
                break;

            //---------------- activity ----------------
            case Opcodes.ACTIVITY_OPEN_INFO:
                data.mActivityDataManager.InitActivityData(br);
                break;
            case Opcodes.ADVANCE_INIT:
                data.mActivityDataManager.InitActivityAdvanceData(br);
                break;
            case Opcodes.ADVANCE_CHANGE:
                data.mActivityDataManager.ChangeActivityAdvanceData(br);
                break;
            case Opcodes.DEVIL_INIT:
                data.mActivityDataManager.DevilInit(br);
                break;
            case Opcodes.DEVIL_CHANGE:
                data.mActivityDataManager.DevilChange(br);
                break;
            case Opcodes.TREASURE_INIT:
                data.mActivityDataManager.TreasureInit(br);
                break;
            case Opcodes.TREASURE_CHANGE:
                data.mActivityDataManager.TreasureChange(br);
                break;
            case Opcodes.TREASURE_REWARD_INIT:
                data.mActivityDataManager.TreasureRewardInit(br);
                break;
            case Opcodes.TREASURE_REWARD_CHANGE:
                data.mActivityDataManager.TreasureRewardChange(br);
                break;
            case Opcodes.TREASURE_EVENT_MSG:
                data.mActivityDataManager.InitTreasureEventMsg(br);
                break;

            //---------------- set ----------------
            case Opcodes.SET_STUDENT_INIT:
                data.mSetDataManager.StudentInit(br);
                break;
            case Opcodes.SET_STUDENT_CHANGE:
                data.mSetDataManager.StudentChange(br);
                break;
            case Opcodes.SET_GET_TEACHER_NAME:
                data.mSetDataManager.InitGetTeacherNameMsg(br);
                break;
            case Opcodes.SET_EXCHANGE_CARD_USE_CMD:
                data.mSetDataManager.InitGetExchangeCardUseMsg(br);
                break;

            //---------------- task ----------------
            case Opcodes.TASK_MAIN_INIT:
                data.mTaskDataManager.InitTaskMainData(br);
                break;
            case Opcodes.TASK_MAIN_CHANGE:
                data.mTaskDataManager.ChangeTaskMainData(br);
                break;
            case Opcodes.TASK_MAIN_GET_REWARD:
                data.mTaskDataManager.InitTaskMainGetRewardMsg(br);
                break;
            case Opcodes.TASK_DAILY_INIT:
                data.mTaskDataManager.InitTaskDailyData(br);
                break;
            case Opcodes.TASK_DAILY_CHANGE:
                data.mTaskDataManager.ChangeTaskDailyData(br);
                break;
            case Opcodes.TASK_DAILY_ITEM_USE_INIT:
                data.mTaskDataManager.InitItemUseNumData(br);
                break;
            case Opcodes.TASK_DAILY_ITEM_USE_CHANGE:
                data.mTaskDataManager.ChangeItemUseNumData(br);
                break;

            //---------------- mail ----------------
            case Opcodes.MAIL_INIT:
                data.mMailDataManager.InitMailData(br);
                break;
            case Opcodes.MAIL_CHANGE:
                data.mMailDataManager.ChangeMailData(br);
                break;

            //---------------- secret shop ----------------
            case Opcodes.SECRET_SHOP_ENTER:
                data.mSecretShopManager.InitSecretShopEnterMsg(br);
                break;
            case Opcodes.SECRET_SHOP_INIT:
                data.mSecretShopManager.InitSecretShopDataList(br);
                break;
            case Opcodes.SECRET_SHOP_CHANGE:
                data.mSecretShopManager.ChangeSecretShopDataList(br);
                break;
            case Opcodes.SECRET_SHOP_BUY:
                data.mSecretShopManager.InitSecretShopBuyMsg(br);
                break;

            case Opcodes.GUIDE_INIT:
                data.mGuideDataManager.InitGuideData(br);
                break;

            case Opcodes.STAR_SOUL_INIT:
                data.mStarSoulDataManager.InitStarSoulLayerData(br, true);
                break;

            //---------------- prestige shop ----------------
            case Opcodes.PRESTIGE_SHOP_INIT:
                data.mPrestigeShopManager.InitPrestigeShopData(br);
                break;
            case Opcodes.PRESTIGE_SHOP_CHAGE:
                data.mPrestigeShopManager.ChangePrestigeShopData(br);
                break;
            case Opcodes.PRESTIGE_SHOP_BUY:
                data.mPrestigeShopManager.InitPrestigeShopBuyMsg(br);
                break;

            //---------------- reward ----------------
            case Opcodes.ONLINE_REWARD_INIT:
                data.mOnlineRewardDataManager.InitOnlineRewardData(br);
                break;
            case Opcodes.ONLINE_REWARD_CHANGE:
                data.mOnlineRewardDataManager.ChangeOnlineRewardData(br);
                break;
            case Opcodes.NEW_REWARD_INIT:
                data.mNewRewardDataManager.InitNewRewardMsg(br);
                break;
            case Opcodes.MONTH_CARD_INIT:
                data.mMonthCardDataManager.InitMonthCardData(br);
                break;

            //---------------- lucky box ----------------
            case Opcodes.LUCKY_BOX_INIT:
                data.mLuckyBoxDataManager.InitLuckyBoxData(br);
                break;
            case Opcodes.LUCKY_BOX_CHANGE:
                data.mLuckyBoxDataManager.ChangeLuckyBoxData(br);
                break;
            case Opcodes.LUCKY_BOX_REWARD_DATA:
                data.mLuckyBoxDataManager.InitRewardGoodProList(br);
                break;

            //---------------- illustrations ----------------
            case Opcodes.ILLUSTRACTIONS_INIT:
                data.mIllustrationsDataManager.InitIllustrationsData(br);
                break;
            case Opcodes.ILLUSTRACTIONS_CHANGE:
                data.mIllustrationsDataManager.ChangeIllustrationsData(br);
                break;

            //---------------- pay reward ----------------
            case Opcodes.PAY_ONE_REWARD_INIT:
                data.mPayOneRewardDataManager.InitPayOneReward(br);
                break;
            case Opcodes.PAY_ONE_REWARD_CHANGE:
                data.mPayOneRewardDataManager.ChangePayOneReward(br);
                break;
            case Opcodes.PAY_SUM_REWARD_INIT:
                data.mPayOneRewardDataManager.InitPaySumRewardData(br);
                break;
            case Opcodes.PAY_SUM_REWARD_CHANGE:
                data.mPayOneRewardDataManager.ChangePaySumRewardData(br);
                break;

            //---------------- floor ----------------
            case Opcodes.FLOOR_INIT:
                // INIT clears the floors and then merges. CHANGE only merges, so a floor absent
                // from a CHANGE keeps its old values.
                data.mFloorDataManager.InitFloorData(br);
                break;
            case Opcodes.FLOOR_CHANGE:
            // The main city gain change uses the FLOOR_CHANGE layout and is merged the same way,
            // without a reset.
            case Opcodes.FLOOR_MAIN_CITY_GAIN_CHANGE:
                data.mFloorDataManager.ChangeFloorData(br);
                break;
            case Opcodes.FLOOR_CD_INIT:
                data.mFloorDataManager.InitFloorCdData(br);
                break;
            case Opcodes.FLOOR_CD_CHANGE:
                data.mFloorDataManager.ChangeFloorCdData(br);
                break;
            case Opcodes.FLOOR_BUILD_UP_LV:
                data.mFloorDataManager.InitFloorUpLvMsg(br);
                break;
            case Opcodes.FLOOR_FIHISH_UP_LV:
                data.mFloorDataManager.InitFloorFinishUpLvMsg(br);
                break;
            case Opcodes.FLOOR_BUILD_CREATE:
                data.mFloorDataManager.InitFloorBuildCreatMsg(br);
                break;
            case Opcodes.FLOOR_BUILD_DELETE:
                data.mFloorDataManager.InitFloorBuildDeleteMsg(br);
                break;
            case Opcodes.FLOOR_MAIN_CITY_GAIN:
                data.mFloorDataManager.InitFloorMainCityGainMsg(br);
                break;
            case Opcodes.FLOOR_BUILD_GOLD_SPEED:
                data.mFloorDataManager.InitFloorBuildGoldSpeedMsg(br);
                break;
            case Opcodes.FLOOR_BUILD_GAIN:
                // This reply looks its floor up with GetFloorData. The floor must already be
                // present from FLOOR_INIT or a FLOOR_CHANGE, or the message holds null.
                data.mFloorDataManager.InitFloorBuildGainMsg(br);
                break;
            case Opcodes.FIELD_MINE_GAIN:
                data.mFloorDataManager.InitFieldGainMsg(br);
                break;
            case Opcodes.FLOOR_OPEN:
                data.mFloorDataManager.InitFloorOpenMsg(br);
                break;

            //---------------- gate ----------------
            case Opcodes.GATE_INIT:
                // INIT clears every gate entry before reading.
                data.mGateDataManager.InitGateData(br);
                break;
            case Opcodes.GATE_CHANGE:
                // Unlike INIT, CHANGE compares the old and new current gate and can fire
                // GuideTriggerGate.
                data.mGateDataManager.ChangeGateData(br);
                break;
            case Opcodes.GATE_CHAPTER_INIT:
                data.mGateDataManager.InitGateChapterData(br);
                break;

            //---------------- elite ----------------
            case Opcodes.ELITE_INIT:
                data.mEliteDataManager.InitEliteData(br);
                break;
            case Opcodes.ELITE_CHANGE:
                data.mEliteDataManager.ChangeEliteData(br);
                break;
            case Opcodes.ELITE_ATK_CD:
                data.mEliteDataManager.InitEliteAtkCd(br);
                break;

            //---------------- chat ----------------
            case Opcodes.CHAT_MSG_ADD_ONE:
                data.mChatDataManager.InitChatMsgAddOne(br);
                break;
            case Opcodes.CHAT_BROADCAST:
                data.mChatDataManager.InitChatBroadcast(br);
                break;

            //---------------- gold exchange ----------------
            case Opcodes.GOLD_EXCHANGE_INTI:
                // An entry is built for every table id before reading, so the tables must be
                // loaded. GOLD_EXCHANGE_CHANGE later updates those same objects.
                data.mGoldExchangeDataManager.InitGoldExchangeData(br);
                break;
            case Opcodes.GOLD_EXCHANGE_CHANGE:
                data.mGoldExchangeDataManager.ChangeGoldExchangeData(br);
                break;

            //---------------- feature enter ----------------
            case Opcodes.FEATURE_ENTER_INIT:
                // INIT resets every enum member to not entered. CHANGE updates only the ids it
                // lists.
                data.mFeatureEnterDataManager.InitFeatureEnterData(br);
                break;
            case Opcodes.FEATURE_ENTER_CHANGE:
                data.mFeatureEnterDataManager.ChangeFeatureEnterData(br);
                break;

            // 其余消息没有数据（或只是通知） 直接通知界面
            default:
                // Unlisted opcodes still become mLastOpcode and raise OnReceiveEvent. Any bytes
                // they carry stay unread in br.
                break;
        }

        // Recorded so that OnResult can skip notifying again for a request whose reply packet just
        // arrived. It stays set until the next non-result packet.
        mLastOpcode = opcode;
        //等待的消息到了 关闭loading
        if (isWaitOpCode && Singleton<SendPacket>.Instance.mWaitOpCode == opcode)
        {
            // The value PROC_CLIENT_SUCCESS means no wait is pending; OnResult and
            // OnNeedCreateRole use it the same way.
            Singleton<SendPacket>.Instance.mWaitOpCode = Opcodes.PROC_CLIENT_SUCCESS;
            GlobalModule.Instance.CloseLoading();
        }

        if (OnReceiveEvent != null)
        {
            // Listeners run after the handler has stored the data, so they see the updated state.
            OnReceiveEvent(opcode);
        }
    }

    /// <summary>
    /// PROC_CLIENT_SUCCESS(0): i32 requestOpcode, i32 errcode
    /// </summary>
    private void OnResult(BinaryReader br)
    {
        // The body holds the opcode of the request being answered, then its error code.
        Opcodes requestOpcode = (Opcodes)br.ReadInt32();
        int errCode = br.ReadInt32();
        SendPacket sendPacket = Singleton<SendPacket>.Instance;
        // On any code other than success, the wait and loading view are cleared whichever request
        // was awaited. Listeners then get ErrOnReceiveEvent instead of OnReceiveEvent.
        if (errCode != (int)Errcode.PROC_CLIENT_SUCCESS)
        {
            Debuger.LogError("request err opcode = " + requestOpcode + " errCode = " + errCode);
            sendPacket.mWaitOpCode = Opcodes.PROC_CLIENT_SUCCESS;
            GlobalModule.Instance.CloseLoading();
            if (requestOpcode == Opcodes.ENTER_GAME || requestOpcode == Opcodes.USER_ENTER_LOBBY)
            {
                // Drops the entry flow, so a later USER_ENTER_LOBBY packet will not load a scene
                // for an entry that failed.
                mIsEnteringGame = false;
            }
            // The text is shown before ErrOnReceiveEvent runs, so listeners only handle their own
            // state.
            ShowErrCode(errCode);
            if (ErrOnReceiveEvent != null)
            {
                ErrOnReceiveEvent(requestOpcode);
            }
            return;
        }

        // On success, the loading view closes if nothing specific is awaited or if this result is
        // for the awaited request. A result for some other request leaves the pending wait for its
        // own reply.
        if (sendPacket.mWaitOpCode == Opcodes.PROC_CLIENT_SUCCESS || sendPacket.mWaitOpCode == requestOpcode)
        {
            sendPacket.mWaitOpCode = Opcodes.PROC_CLIENT_SUCCESS;
            GlobalModule.Instance.CloseLoading();
        }

        //角色创建成功 接着进入游戏
        if (requestOpcode == Opcodes.USER_CREATE_ROLE_BY_HERO && mIsCreatingRole)
        {
            // Within this class, only OnNeedCreateRole sets mIsCreatingRole, so a role-creation
            // result outside that flow does nothing here.
            mIsCreatingRole = false;
            if (LoginManager.Instance != null && LoginManager.Instance.roleSelectionManager != null)
            {
                LoginManager.Instance.roleSelectionManager.gameObject.SetActive(false);
            }
            // Restarts the whole entry: user data is reset, the scene server is connected and
            // ENTER_GAME is sent again.
            OnTableLoaded();
        }

        //请求自己的回复刚到过(界面已处理) 结果只关loading
        if (OnReceiveEvent != null && requestOpcode != mLastOpcode)
        {
            // For example, a shop purchase whose SHOP_BUY reply came first leaves mLastOpcode at
            // SHOP_BUY, so its result only handles loading. A request with no data reply is
            // notified here instead.
            OnReceiveEvent(requestOpcode);
        }
    }

    /// <summary>
    /// 登录/注册成功：记住账号和上次的服务器 填推荐服务器信息
    /// </summary>
    private void OnLogin(BinaryReader br)
    {
        // The fields are read in strict wire order; reading any one out of place shifts every
        // later field.
        string account = GetString(br);
        string pwd = GetString(br);
        int serverId = br.ReadInt32();
        string ip = GetString(br);
        int port = br.ReadInt32();
        string serverName = GetString(br);
        RecommendServerManager recommendServerManager = Singleton<UserDataManager>.Instance.recommendServerManager;
        // The table and server version fields are stored on recommendServerManager as they arrive.
        recommendServerManager.tTableVersionId = br.ReadInt32();
        recommendServerManager.tServerStatusStr = GetString(br);
        recommendServerManager.tTableUrl = GetString(br);
        recommendServerManager.tServerVersionId = br.ReadInt32();
        recommendServerManager.tNewTableUrl = GetString(br);
        recommendServerManager.tStopDesc = GetString(br);
        recommendServerManager.tLengJingCallBackUrl = GetString(br);
        recommendServerManager.tServerLogTableVersionId = br.ReadInt32();

        // Saved to PlayerPrefs, so OnTableLoaded and the ENTER_GAME reply can reuse the account,
        // password and server id.
        PlayerPrefs.SetString("Account", account);
        PlayerPrefs.SetString("pwd", pwd);
        PlayerPrefs.SetInt("serverId", serverId);
        PlayerPrefs.SetString("serverName", serverName);
        PlayerPrefs.SetString("lastServerIpAddr", ip);
        PlayerPrefs.SetInt("lastServerPort", port);
        Debuger.Log("login success account = " + account + " server = " + serverName + " " + ip + ":" + port);

        // Closed before the scene check, so the loading view clears even where no login UI exists.
        GlobalModule.Instance.CloseLoading();
        // Outside the login scene the values are saved, but no login UI is updated and the
        // role-creation re-entry below does not run.
        if (LoginManager.Instance == null)
        {
            return;
        }
        LoginManager.Instance.LoginCallBack();
        if (LoginManager.Instance.serverNameLabel != null)
        {
            LoginManager.Instance.serverNameLabel.text = serverName;
        }
        //回到登录场景创建角色：重新进入场景服 服务器再回 USER_NEED_CREATE_ROLE 时打开创建角色
        if (mIsCreatingRole)
        {
            // Enters again with the stored credentials; the server's reply decides whether the
            // creation screen opens.
            OnTableLoaded();
        }
    }

    /// <summary>
    /// 账号没有角色：在登录场景就打开创建角色，不在就先回登录场景（登录后重新进入场景服）
    /// </summary>
    private void OnNeedCreateRole()
    {
        Debuger.Log("USER_NEED_CREATE_ROLE");
        // Counts as the answer to the pending wait. The loading view closes and the entry flag
        // drops before switching to role creation.
        Singleton<SendPacket>.Instance.mWaitOpCode = Opcodes.PROC_CLIENT_SUCCESS;
        GlobalModule.Instance.CloseLoading();
        mIsEnteringGame = false;
        mIsCreatingRole = true;
        // In the login scene with a creation screen, that screen is simply shown. Otherwise Login
        // is loaded, and after a new login OnLogin sees mIsCreatingRole and restarts the entry
        // through OnTableLoaded.
        if (LoginManager.Instance != null && LoginManager.Instance.roleSelectionManager != null)
        {
            LoginManager.Instance.roleSelectionManager.gameObject.SetActive(true);
            return;
        }
        GlobalModule.Instance.LoadLevel("Login");
    }

    private void ReadAttrList(BinaryReader br)
    {
        UserAttr userAttr = Singleton<UserDataManager>.Instance.mUserAttr;
        // The count is followed by that many pairs of attribute type and value, each applied with
        // SetAttr. A count of 0 or below changes nothing.
        int len = br.ReadInt32();
        for (int i = 0; i < len; i++)
        {
            // The type is cast without checking, so an unknown number reaches SetAttr as it is.
            AttrType attrType = (AttrType)br.ReadInt32();
            userAttr.SetAttr(attrType, br.ReadInt32());
        }
    }
}
