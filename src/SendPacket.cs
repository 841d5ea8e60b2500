/*
 * Builds binary requests for the game server and sends them through UnitySocket, from one shared
 * instance. Most request methods pass an Int16 opcode and their arguments to SendPacketData, which
 * sizes a byte buffer from each value's runtime type, writes a 4-byte total length and then the
 * values, and sends the buffer. SendPacketDataWaitOpCode stores the request's opcode in
 * mWaitOpCode after sending, because every SendPacketData call first resets it to
 * PROC_CLIENT_SUCCESS. Requests with variable-length lists use a builder instead: SendPacketIni
 * clears the shared list and adds the opcode, the Push methods append values, SendToServer sends
 * them, and the caller then sets mWaitOpCode itself. Several methods check or change local
 * UserDataManager state before sending and return early when the check fails.
 */
using System.Net.Sockets;
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;


/// <summary>
/// Derives from Singleton&lt;SendPacket&gt; and has a protected constructor, so callers reach it
/// through Singleton&lt;SendPacket&gt;.Instance, as Login_TBT does.
/// </summary>
public class SendPacket : Singleton<SendPacket>
{
    /// <summary>
    /// Opcode set by SendPacketDataWaitOpCode or by a builder method after sending. Every
    /// SendPacketData call resets it to PROC_CLIENT_SUCCESS first, so any plain send, heartbeats
    /// included, clears an earlier value.
    /// </summary>
    public Opcodes mWaitOpCode;

    /// <summary>
    /// Shared scratch list for the builder methods. SendPacketIni clears it and puts the opcode
    /// first, the Push methods append boxed values, and SendToServer copies it out. It is not
    /// cleared after sending, only by the next SendPacketIni.
    /// </summary>
    List<object> mSendPacketDataList = new List<object>();
    /// <summary>
    /// Protected, so code outside this class and its subclasses cannot create instances with new.
    /// </summary>
    protected SendPacket()
    {
    }



    /// <summary>
    /// Appends a boxed Int32, which SendPacketData encodes as 4 bytes.
    /// </summary>
    void PushInt(int val)
    {
        mSendPacketDataList.Add(val);
    }

    /// <summary>
    /// Appends a boxed Int16, the same runtime type SendPacketIni uses for the opcode.
    /// </summary>
    void PushInt16(Int16 val)
    {
        mSendPacketDataList.Add(val);
    }

    /// <summary>
    /// Appends a string, which SendPacketData encodes as a 2-byte UTF-8 byte count followed by
    /// those bytes.
    /// </summary>
    void PushString(string str)
    {
        mSendPacketDataList.Add(str);
    }

    /// <summary>
    /// Copies the builder list into a new array and passes it to SendPacketData as its params
    /// array. Nothing here checks that SendPacketIni ran first, so the first element must already
    /// be the Int16 opcode.
    /// </summary>
    void SendToServer()
    {
        int count = mSendPacketDataList.Count;
        object[] dataIdx = new object[count];
        for (int i = 0; i < count; ++i)
        {
            dataIdx[i] = mSendPacketDataList[i];
        }
        // SendPacketData resets mWaitOpCode, so builder callers assign it after this call returns.
        SendPacketData(dataIdx);
    }

    /// <summary>
    /// Starts a builder request: it discards whatever the previous request left in the list and
    /// puts the opcode first.
    /// </summary>
    void SendPacketIni(Opcodes opcodes)
    {
        mSendPacketDataList.Clear();
        // The Int16 cast matters. A boxed Opcodes value would match none of SendPacketData's type
        // tests and be dropped. A boxed int would be written as 4 bytes instead of 2.
        mSendPacketDataList.Add((Int16)opcodes);
    }



    /// <summary>
    /// Sends first and then records the opcode. This order is required because SendPacketData
    /// resets mWaitOpCode when it starts. dataList[0] must be a boxed Int16; unboxing any other
    /// type throws InvalidCastException, and by then the packet has already been passed to the
    /// socket.
    /// </summary>
    public void SendPacketDataWaitOpCode(params object[] dataList)
    {
        SendPacketData(dataList);

        Int16 opCode = (Int16)dataList[0];
        mWaitOpCode = (Opcodes)opCode;
	}

    /// <summary>
    /// Serializes in two passes over the same array. The first pass sums the encoded sizes and the
    /// second writes the values into a buffer of exactly that size. Only Int16, Int32, Int64 and
    /// string are handled; values of any other runtime type are left out of both passes.
    /// </summary>
    public void SendPacketData(params object[] dataList)
    {
        // Clears the pending wait opcode on every send. SendPacketDataWaitOpCode and the builder
        // methods set it again afterwards.
        mWaitOpCode = Opcodes.PROC_CLIENT_SUCCESS;
        //计算整个包的自己书
        int packetLen = 2;
        // The starting 2 plus the 4 counted for the Int16 opcode cover the 6 header bytes written
        // below: a 4-byte int length and the 2-byte opcode. Example, LOGIN with "ab" and "cd": 2 +
        // 4 + (2+2) + (2+2) = 14, which matches the 4 + 2 + 4 + 4 bytes actually written.
        foreach (object data in dataList)
        {
            // GetType on a null value throws NullReferenceException here. This loop is outside the
            // try block, so a null argument aborts the send after mWaitOpCode has already been
            // reset.
            Type t = data.GetType();
            if (t == typeof(Int16))
            {
                packetLen += 4;
            }
            else if (t == typeof(Int32))
            {
                packetLen += 4;
            }
            else if (t == typeof(Int64))
            {
                packetLen += 8;
            }
            else if (t == typeof(string))
            {
                // Counts UTF-8 bytes, not characters. For example, a string of two characters that
                // take three bytes each adds 2 + 6 = 8.
                packetLen += 2 + Encoding.UTF8.GetBytes(data as string).Length;
            }
        }

        // A MemoryStream over a fixed array cannot grow. Writing more than packetLen bytes throws
        // NotSupportedException, which the catch below logs instead of sending.
        Byte[] packetDataList = new Byte[packetLen];
        MemoryStream ms = new MemoryStream(packetDataList);
        BinaryWriter bw = new BinaryWriter(ms);

        try
        {
            // packetLen is an int, so BinaryWriter writes it as 4 little-endian bytes. The value
            // is the size of the whole packet, including these 4 bytes.
            bw.Write(packetLen);
            foreach (object data in dataList)
            {
                Type t = data.GetType();
                if (t == typeof(Int16))
                {
                    bw.Write((Int16)data);
                }
                else if (t == typeof(Int32))
                {
                    bw.Write((Int32)data);
                }
                else if (t == typeof(Int64))
                {
                    bw.Write((Int64)data);
                }
                else if (t == typeof(string))
                {
                    string str = (string)data;
                    // The byte count is written as a signed 16-bit prefix, so one string can
                    // describe at most 32767 bytes.
                    bw.Write((Int16)Encoding.UTF8.GetBytes(str).Length);
                    bw.Write(Encoding.UTF8.GetBytes(str));
                }

            }

            // Reached only if every write succeeded. An exception from writing or from the send
            // itself goes to the catch and is logged.
            UnitySocket.Send(packetDataList);
        }
        catch (Exception e)
        {
            // Errors are logged and not rethrown, so callers go on, for example to ShowLoading, as
            // if the request had gone out.
            Debuger.LogError(e.ToString());
        }

        // Runs whether or not the writes succeeded, because the catch does not rethrow; both
        // streams only wrap the local array.
        ms.Close();
        ms.Dispose();

        bw.Close();
    }



    /// <summary>
    /// （账号信息）登录
    /// </summary>
    /// <param name="accountName"></param>
    /// <param name="pwd"></param>
    public void LOGIN(string accountName, string pwd)
    {
        Debuger.Log("LOGIN accountName = " + accountName);
        // Both strings are encoded as length-prefixed UTF-8, and LOGIN becomes the wait opcode.
        SendPacketDataWaitOpCode((Int16)Opcodes.LOGIN, accountName, pwd);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// （账号信息）注册账号：index = 3
    /// </summary>
    /// <param name="accountName"></param>
    /// <param name="accountPwd"></param>
    public void REGISTER_ACCOUNT(string accountName, string accountPwd)
    {
        // Uses plain SendPacketData, so mWaitOpCode stays PROC_CLIENT_SUCCESS even though the
        // loading indicator is shown.
        SendPacketData((Int16)Opcodes.REGISTER_ACCOUNT, accountName, accountPwd);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 获取推荐服务器
    /// index = 4
    /// </summary>
    public void GET_RECOMMEND_SERVER(string accountName)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.GET_RECOMMEND_SERVER, accountName);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 告诉服务器选择的进入的服务器 区服
    /// index = 5
    /// </summary>
    /// <param name="accountName"></param>
    /// <param name="accountPwd"></param>
    /// <param name="serverId"></param>
    public void ENTER_GAME(string accountName, string accountPwd, int serverId)
    {
        // When IsTbt is true and mIdTmt equals string.Empty, TbtSdkAPI.TBLogin(0) is called
        // instead, and nothing is sent or shown. A null mIdTmt is not equal to string.Empty, so it
        // takes the sending branch.
        if (GlobalModule.Instance.mPlatDataManager.IsTbt())
        {
            if ( GlobalModule.Instance.mPlatDataManager.mIdTmt == string.Empty)
            {
                TbtSdkAPI.TBLogin(0);
            }
            else
            {
                SendPacketDataWaitOpCode((Int16)Opcodes.ENTER_GAME, accountName, accountPwd, serverId);
                GlobalModule.Instance.ShowLoading();
            }
        }
        else
        {
            SendPacketDataWaitOpCode((Int16)Opcodes.ENTER_GAME, accountName, accountPwd, serverId);
            GlobalModule.Instance.ShowLoading();
        }


    }



    /// <summary>
    /// 告诉服务器客户端已准备好初始化游戏数据
    /// </summary>
    /// <param name="accountName"></param>
    public void USER_ENTER_LOBBY(string accountName)
    {
        // Sets USER_ENTER_LOBBY as the wait opcode but, unlike most waiting requests here, shows
        // no loading indicator.
        SendPacketDataWaitOpCode((Int16)Opcodes.USER_ENTER_LOBBY, accountName);
    }



    /// <summary>
    /// 询问是否恢复体力
    /// </summary>
    public void USER_MUSCLE_RECOVER()
    {
        // A request with only an opcode has packetLen 2 + 4 = 6: the 4-byte length followed by the
        // 2-byte opcode.
        SendPacketData((Int16)Opcodes.USER_MUSCLE_RECOVER);
    }

    /// <summary>
    /// 购买体力
    /// </summary>
    public void USER_MUSCLE_BUY()
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.USER_MUSCLE_BUY);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// 客户端退出到后台
    /// </summary>
    public void USER_PAUSE()
    {
        SendPacketData((Int16)Opcodes.USER_PAUSE);
    }

    /// <summary>
    /// 客户端从离开游戏返回
    /// </summary>
    public void USER_PAUSE_BACK()
    {
        SendPacketData((Int16)Opcodes.USER_PAUSE_BACK);
    }

    /// <summary>
    /// 更换设备，上报设备信息
    /// </summary>
    public void USER_DEVICE_INFO()
    {
        Debuger.Log("ChangeDevice");
        // Each UserDeviceInfo value is encoded by its runtime type, so a value that is not one of
        // the four supported types adds nothing to the packet.
        SendPacketData((Int16)Opcodes.USER_DEVICE_INFO, UserDeviceInfo.DeviceId, UserDeviceInfo.deviceModel, UserDeviceInfo.operatingSystem, UserDeviceInfo.graphicsDeviceName);
    }

    /// <summary>
    /// 反馈错误
    /// </summary>
    public void USER_BUG_REPORT(string msg)
    {
        // Sends the same device fields as USER_DEVICE_INFO except DeviceId, followed by the
        // message text.
        SendPacketData((Int16)Opcodes.USER_BUG_REPORT, UserDeviceInfo.deviceModel, UserDeviceInfo.operatingSystem, UserDeviceInfo.graphicsDeviceName, msg);
    }

    /// <summary>
    /// 91登录
    /// </summary>
    /// <param name="id91"></param>
    public void LOGIN_91(string id91)
    {
        SendPacketData((Int16)Opcodes.LOGIN_91, id91);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 天邦通登录
    /// </summary>
    /// <param name="idTbt"></param>
    public void Login_TBT(string idTbt)
    {
        // LOGIN_PLAT_BY_TYPE already calls ShowLoading, so on this path ShowLoading is called a
        // second time.
        Singleton<SendPacket>.Instance.LOGIN_PLAT_BY_TYPE(PlatLengJingSubEnum.PlatTbt, idTbt);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// Uc登录
    /// </summary>
    /// <param name="idUc"></param>
    public void LOGIN_UC(string idUc)
    {
        SendPacketData((Int16)Opcodes.LOGIN_UC, idUc);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 使用这种方式尝试登录后，客户端需要关闭登录时的loading框，账号信息从客户端收集并上报服务器
    /// </summary>
    /// <param name="platEnum"></param>
    /// <param name="idPlat"></param>
    public void LOGIN_PLAT_BY_TYPE(PlatLengJingSubEnum platEnum, string idPlat)
    {
        // The platform enum is cast to int so it is written as 4 bytes. A boxed enum would match
        // none of SendPacketData's type tests and be dropped.
        SendPacketData((Int16)Opcodes.LOGIN_PLAT_BY_TYPE, (int)platEnum, idPlat);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 发送keep alive心跳包
    /// </summary>
	public void KEEP_ALIVE()
    {
        // Uses plain SendPacketData, so each heartbeat also resets mWaitOpCode to
        // PROC_CLIENT_SUCCESS.
        SendPacketData((Int16)Opcodes.KEEP_ALIVE);
    }


    /// <summary>
    /// 请求推荐名字
    /// </summary>
    public void USER_GET_RECOMMEND_NICK_NAME(SexType sexType)
    {
        // SexType is cast to int for the same reason as the other enum arguments.
        SendPacketDataWaitOpCode((Int16)Opcodes.USER_GET_RECOMMEND_NICK_NAME, (int)sexType);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// 创建角色
    /// </summary>
    /// <param name="accountName"></param>
    /// <param name="nickName"></param>
    /// index = 109
    public void USER_CREATE_ROLE_BY_HERO(string accountName, string nickName, int roleSelectHeroProId)
    {
        // For names of a and b UTF-8 bytes, packetLen is 2 + 4 + (2+a) + (2+b) + 4. The request
        // sets no wait opcode but does show loading.
        SendPacketData((Int16)Opcodes.USER_CREATE_ROLE_BY_HERO, accountName, nickName, roleSelectHeroProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 英雄升级
    /// index = 202
    /// </summary>
    public void HERO_UP_LV(int heroId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.HERO_UP_LV, heroId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 英雄转生
    /// </summary>
    /// <param name="heroId"></param>
    /// <param name="offerList"></param>
    public void HERO_TURN(int heroId, List<int> offerList)
    {
        // Uses the builder because the offer list has variable length: opcode, heroId, count, then
        // each id. For heroId 7 and offers [3, 5] the values are opcode, 7, 2, 3, 5, and packetLen
        // is 2 + 4 + 4 × 4 = 22.
        SendPacketIni(Opcodes.HERO_TURN);
        PushInt(heroId);
        PushInt(offerList.Count);
        foreach (int id in offerList)
        {
            PushInt(id);
        }

        SendToServer();
        // Set after SendToServer because SendPacketData resets mWaitOpCode during the send.
        mWaitOpCode = Opcodes.HERO_TURN;
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 魂匣放生：index = 205
    /// </summary>
    /// <param name="heroId"></param>
    public void HERO_SEND(int heroId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.HERO_SEND, heroId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// index = 206
    /// </summary>
    /// <param name="heroId"></param>
    public void HERO_UP_STAR(int heroId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.HERO_UP_STAR, heroId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <param name="heroId"></param>
    /// <param name="offerList"></param>
    public void HERO_UP_STAR_2(int heroId, List<RewardGoodPro> offerList)
    {
        // After the count, each reward adds two ints: the card id, then the amount. Two rewards
        // give opcode, heroId, 2, id1, n1, id2, n2.
        SendPacketIni(Opcodes.HERO_UP_STAR_2);
        PushInt(heroId);
        PushInt(offerList.Count);
        foreach (RewardGoodPro rewardPro in offerList)
        {
            PushInt(rewardPro.mCard.GetId());
            PushInt(rewardPro.mRewardNum);
        }

        SendToServer();
        mWaitOpCode = Opcodes.HERO_UP_STAR_2;
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// 布阵相关
    /// 改变阵容位置,index = 303
    /// </summary>
    /// <param name="srcSeatId"></param>
    /// <param name="desSeatId"></param>
    public void TROOP_SEAT_CHANGE(int srcSeatId, int desSeatId)
    {
        //先调用，本地改号位，方便客户端连续拖动号位，为了界面流畅响应
        Singleton<UserDataManager>.Instance.troopDataManager.ChangeSeat(srcSeatId, desSeatId);
        // The result of the local ChangeSeat is not checked; the request is sent regardless.
        SendPacketData((Int16)Opcodes.TROOP_SEAT_CHANGE, srcSeatId, desSeatId);
    }

    /// <summary>
    /// 阵型：index = 304
    /// </summary>
    /// <param name="seatId"></param>
    /// <param name="heroId"></param>
    public int TROOP_HERO_CHANGE(int seatId, int heroId)
    {
        // Asks troopDataManager.HeroChange first. A non-NONE Errcode is logged and returned as its
        // int value with nothing sent. A return of 0 means the packet was sent.
        Errcode errCode = Singleton<UserDataManager>.Instance.troopDataManager.HeroChange(seatId, heroId);
        if (errCode != Errcode.NONE)
        {
            Debuger.LogError("HeroChange err, errCode = " + errCode);
            return (int)errCode;
        }

        SendPacketData((Int16)Opcodes.TROOP_HERO_CHANGE, seatId, heroId);
        return 0;
    }
    /// <summary>
    /// 阵型：装备位置 index = 305
    /// </summary>
    /// <param name="seatId"></param>
    /// <param name="equipType"></param>
    /// <param name="equipId"></param>
    public int TROOP_CHANGE_EQUIP(int seatId, EquipType equipType, int equipId)
    {
        // Follows the same pattern as TROOP_HERO_CHANGE. The EquipType goes out as an int between
        // the seat and the equipment id.
        Errcode errCode = Singleton<UserDataManager>.Instance.troopDataManager.ChangeEquip(seatId, equipType, equipId);
        if (errCode != Errcode.NONE)
        {
            Debuger.LogError("TROOP_CHANGE_EQUIP err, errCode = " + errCode);
            return (int)errCode;
        }

        SendPacketData((Int16)Opcodes.TROOP_CHANGE_EQUIP, seatId, (int)equipType, equipId);
        return 0;
    }



    /// <param name="gateId"></param>
    /// <param name="isWin"></param>
    /// <param name="starLv"></param>
    public void GATE_WIN(int gateId, int isWin, int starLv)
    {
        // Three ints after the opcode, built with the push methods, so packetLen is 2 + 4 + 3 × 4
        // = 18.
        SendPacketIni(Opcodes.GATE_WIN);
        PushInt(gateId);
        PushInt(isWin);
        PushInt(starLv);
        SendToServer();
        mWaitOpCode = Opcodes.GATE_WIN;
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// 进入驻魂台向神寨首战开始：index = 402
    /// </summary>
    public void GATE_START_BATTLE(int gateId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.GATE_START_BATTLE, gateId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 进入驻魂台向神寨扫荡：index = 403
    /// </summary>
    public void GATE_SWEEP(int gateId, int sweepNum)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.GATE_SWEEP, gateId, sweepNum);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 领取关卡三星奖励：index = 406
    /// </summary>
    public void GATE_STAR_REWARD(int gateChapterId, int rewardIndex)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.GATE_STAR_REWARD, gateChapterId, rewardIndex);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 建筑升级
    /// index = 501
    /// </summary>
    public void FLOOR_BUILD_UP_LV(int floorProId)
    {
        // Shows loading without setting a wait opcode, like every floor request in this group.
        SendPacketData((Int16)Opcodes.FLOOR_BUILD_UP_LV, floorProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 加速建筑升级
    /// index = 503
    /// </summary>
    public void FLOOR_FIHISH_UP_LV(int floorProId)
    {
        SendPacketData((Int16)Opcodes.FLOOR_FIHISH_UP_LV, floorProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 建立建筑：index = 506
    /// </summary>
    public void FLOOR_BUILD_CREATE(int floorProId, BuildProIdEnum buildProId)
    {
        // BuildProIdEnum is converted to int so it is written as 4 bytes after floorProId.
        SendPacketData((Int16)Opcodes.FLOOR_BUILD_CREATE, floorProId, (int)buildProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 拆除建筑：index = 507
    /// </summary>
    public void FLOOR_BUILD_DELETE(int floorProId)
    {
        SendPacketData((Int16)Opcodes.FLOOR_BUILD_DELETE, floorProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 主府收金币：index = 508
    /// </summary>
    public void FLOOR_MAIN_CITY_GAIN()
    {
        SendPacketData((Int16)Opcodes.FLOOR_MAIN_CITY_GAIN);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// 使用金币加速存放金币cd ：NOTE：cd建筑64
    /// </summary>
    /// <param name="cdId"></param>
    public void FLOOR_BUILD_GOLD_SPEED(int cdId)
    {
        SendPacketData((Int16)Opcodes.FLOOR_BUILD_GOLD_SPEED, cdId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 存放金币建筑 收获金币：NOTE：cd建筑64
    /// </summary>
    public void FLOOR_BUILD_GAIN(int floorId)
    {
        SendPacketData((Int16)Opcodes.FLOOR_BUILD_GAIN, floorId);
        GlobalModule.Instance.ShowLoading();
    }




    /// <summary>
    /// 名帖：重置英雄：index = 600
    /// </summary>
    public void WINE_REFRESH_HERO()
    {
        SendPacketData((Int16)Opcodes.WINE_REFRESH_HERO);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 选中英雄名帖index = 602
    /// </summary>
    public void WINE_SELECT_HERO(int seatId, int isSelect)
    {
        // Sent with neither a wait opcode nor a loading indicator.
        SendPacketData((Int16)Opcodes.WINE_SELECT_HERO, seatId, isSelect);
    }

    /// <summary>
    /// 购买方式：index = 603
    /// </summary>
    public void WINE_BUY_HERO(int seatId)
    {
        SendPacketData((Int16)Opcodes.WINE_BUY_HERO, seatId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 优先自动名帖自动刷新：index = 604
    /// </summary>
    public void WINE_AUTO_REFRESH_HERO()
    {
        SendPacketData((Int16)Opcodes.WINE_AUTO_REFRESH_HERO);
    }


    /// <summary>
    /// 翻名帖牌子信息：index = 605
    /// </summary>
    public void WINE_OPEN_CARD(int seatId)
    {
        // Indexes mWineRefreshList directly, so seatId must be a valid index. For a seat already
        // marked open, this logs an error and sends nothing.
        if (Singleton<UserDataManager>.Instance.mWineDataManager.mWineRefreshList[seatId].tIsOpen == 1)
        {
            Debuger.LogError("has open this seat");
            return;
        }

        // The seat is marked open before sending, so the guard above rejects later calls for it
        // even if the send is only logged as failed.
        Singleton<UserDataManager>.Instance.mWineDataManager.mWineRefreshList[seatId].tIsOpen = 1;
        SendPacketData((Int16)Opcodes.WINE_OPEN_CARD, seatId);
    }


    /// <summary>
    /// 击魔厅活动
    /// </summary>
    /// 
    ///  X服务
    ///  1）请求进入击魔厅信息。
    ///  INDEX =700
    public void ARENA_ENTER()
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.ARENA_ENTER);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// X服务
    /// 2）击魔厅战开始，获取敌阵信息和敌方玩家信息（只能挑战前5名，或者挑战前一名排行）。
    /// index = 701
    /// </summary>
    public void ARENA_START_BATTLE(int enemyUserId, int enemyRanking)
    {
        // Adds the player's own ranking from local arena data ahead of the enemy fields: opcode,
        // selfRanking, enemyUserId, enemyRanking.
        int selfRanking = Singleton<UserDataManager>.Instance.mArenaDataManager.selfArenaShowData.mRanking;
        SendPacketDataWaitOpCode((Int16)Opcodes.ARENA_START_BATTLE, selfRanking, enemyUserId, enemyRanking);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// X服务
    /// 4）战斗结束。
    /// index = 703
    /// </summary>
    public void ARENA_BATTLE_OVER(int isWin)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.ARENA_BATTLE_OVER, isWin);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// X服务
    /// 5）购买挑战次数：第1次6RMB=》2次12=》3=》18;=》...-》48
    /// index = 704
    /// </summary>
    public void ARENA_BUY_ATK_NUM()
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.ARENA_BUY_ATK_NUM);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// X服务
    /// 6）领取每日击魔厅排名奖励（时间限制中午12点-23点之间，12点刷新昨日排名）（如果有奖励显示红点）。
    /// index = 705
    /// </summary>
    public void ARENA_GET_DAILY_REWARD()
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.ARENA_GET_DAILY_REWARD);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    ///X服务
    ///7）击魔厅信物兑换。
    ///index =706
    /// </summary>
    /// <param name="arenaExchangeProId"></param>
    public void ARENA_EXCHANGE(int arenaExchangeProId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.ARENA_EXCHANGE, arenaExchangeProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 击魔厅进入战斗index=707
    /// </summary>
    /// <param name="enemyUserId"></param>
    /// <param name="enemyRanking"></param>
    public void ARENA_ENTER_BATTLE(int enemyUserId, int enemyRanking)
    {
        int selfRanking = Singleton<UserDataManager>.Instance.mArenaDataManager.selfArenaShowData.mRanking;
        // Same payload layout as ARENA_START_BATTLE, under a different opcode.
        SendPacketDataWaitOpCode((Int16)Opcodes.ARENA_ENTER_BATTLE, selfRanking, enemyUserId, enemyRanking);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// 击魔厅进入战斗index=708
    /// </summary>
    public void ARENA_BATTLE_ENEMY(int enemyUserId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.ARENA_BATTLE_ENEMY, enemyUserId);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// 每2小时恢复1次挑战次数，次数上限为3次index=709
    /// </summary>
    public void ARENA_ATK_NUM_RECOVER()
    {
        SendPacketData((Int16)Opcodes.ARENA_ATK_NUM_RECOVER);
        GlobalModule.Instance.ShowLoading();
    }




    /// <summary>
    /// 行囊系统
    /// （玩家有几个英雄的碎片，至少开出几个相应英雄品质的碎片，碎片共10个，其余全部随机）
    /// index = 809
    /// </summary>
    public void KIT_BAG_SEND(ICard card, int num)
    {
        // For gems, the id sent is gem.mGemPro.tId, read through a GemData cast; all other cards
        // send GetId(). The table type, id and count follow the opcode in that order.
        if (card.GetTableType() == TableType.TABLE_TYPE_GEM)
        {
            GemData gem = card as GemData;
            SendPacketDataWaitOpCode((Int16)Opcodes.KIT_BAG_SEND, (int)card.GetTableType(), gem.mGemPro.tId, num);
        }
        else
        {
            SendPacketDataWaitOpCode((Int16)Opcodes.KIT_BAG_SEND, (int)card.GetTableType(), card.GetId(), num);
        }
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// Overload for callers that already have the table type and goods id. It sends the same
    /// payload as the card version.
    /// </summary>
    public void KIT_BAG_SEND(TableType tableType, int goodsId, int num)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.KIT_BAG_SEND, (int)tableType, goodsId, num);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 行囊系统：使用道具
    /// index = 811
    /// </summary>
    public void KIT_BAG_ITEM_USE(TableType tableType, int goodsId, int num)
    {
        // Only for TABLE_TYPE_NORMA_ITEM: before the request goes out, the item is stored in
        // mKitBagUseItem and mBattleOverRewardList is emptied.
        if (tableType == TableType.TABLE_TYPE_NORMA_ITEM)
        {
            //宝箱道具
            RewardGoodPro rewardItem = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(tableType, goodsId, num);
            Singleton<UserDataManager>.Instance.mRewardDataManager.mKitBagUseItem = rewardItem;
            Singleton<UserDataManager>.Instance.mRewardDataManager.mBattleOverRewardList.Clear();
        }
        SendPacketDataWaitOpCode((Int16)Opcodes.KIT_BAG_ITEM_USE, (int)tableType, goodsId, num);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 宝石合成
    /// index = 813
    /// </summary>
    /// <param name="gemProId"></param>
    public void KIT_BAG_GEM_COMPOSE(int gemProId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.KIT_BAG_GEM_COMPOSE, gemProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 改变是否自动战斗
    /// index = 909
    /// </summary>
    public void BATTLE_CHANGE_AUTO()
    {
        // Toggles the local flag: 1 becomes 0 and any other value becomes 1. The new value is then
        // sent, encoded by its runtime type.
        if (Singleton<UserDataManager>.Instance.mUserAttr.tIsOpenAutoBattle == 1)
        {
            Singleton<UserDataManager>.Instance.mUserAttr.tIsOpenAutoBattle = 0;
        }
        else
        {
            Singleton<UserDataManager>.Instance.mUserAttr.tIsOpenAutoBattle = 1;
        }

        SendPacketData((Int16)Opcodes.BATTLE_CHANGE_AUTO, Singleton<UserDataManager>.Instance.mUserAttr.tIsOpenAutoBattle);
    }



    /// <summary>
    /// 改变战斗速度
    /// index = 910
    /// </summary>
    public void BATTLE_CHANGE_SPEED(int speedLv)
    {
        // Stores the speed locally before sending; speedLv is not range-checked here.
        Singleton<UserDataManager>.Instance.mUserAttr.tBattleSpeedLv = speedLv;
        SendPacketData((Int16)Opcodes.BATTLE_CHANGE_SPEED, speedLv);
    }



    /// <summary>
    /// 碎片使用
    /// index = 812
    /// </summary>
    public void KIT_BAG_CHIP_USE(int itemProId, HeroColorTypeEnum heroColor)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.KIT_BAG_CHIP_USE, itemProId, (int)heroColor);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// 神秘商店
    /// （数据由服务器定时刷新本地保存，客户端拉取，定时器，随机类型，物品，数量）
    /// 消费记录
    /// 每条消息最多发送10次，
    /// 发送成功后，修改成为唯一的被选中，禁止客户端二次选择（在customPro中）
    /// index = 1001
    /// </summary>
    public void SHOP_BUY(int shopProId, int num)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.SHOP_BUY, shopProId, num);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 快捷购买（消耗钻石）
    /// index = 1003
    /// </summary>
    public void SHOP_QUICK_BUY(int quickBuyProId, int num)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.SHOP_QUICK_BUY, quickBuyProId, num);
        GlobalModule.Instance.ShowLoading();
    }



    /// <summary>
    /// 宝石镶嵌
    /// 开启自动加法器
    /// 手动加法器
    /// index = 1101
    /// </summary>
    public void RANKER_INC_HAND()
    {
        SendPacketData((Int16)Opcodes.RANKER_INC_HAND);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 改变自动加号
    /// index =1102
    /// </summary>
    public int RANKER_CHANGE_AUTO_INC()
    {
        // Uses the same toggle rule as BATTLE_CHANGE_AUTO, through GetAttr and SetAttr. The new
        // value is both sent and returned; for example, a current 1 returns 0.
        int currIsAutoInc = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ARRT_IS_AUTO_ADD_RANKER);
        if (currIsAutoInc == 1)
        {
            currIsAutoInc = 0;
        }
        else
        {
            currIsAutoInc = 1;
        }
        Singleton<UserDataManager>.Instance.mUserAttr.SetAttr(AttrType.ARRT_IS_AUTO_ADD_RANKER, currIsAutoInc);
        SendPacketData((Int16)Opcodes.RANKER_CHANGE_AUTO_INC, currIsAutoInc);

        return currIsAutoInc;
    }

    /// <summary>
    /// 副将宝石镶嵌到强化槽
    /// index = 1103
    /// </summary>
    public void RANKER_BATTLE_COST()
    {
        TroopBattleManager troopManager = Singleton<UserDataManager>.Instance.troopDataManager;

        // Only seats with a nonzero tHeroId are included.
        List<TroopSeatData> troopDeputyList = new List<TroopSeatData>();
        foreach (TroopSeatData troop in troopManager.mTroopSeatDataList.Values)
        {
            if (troop.tHeroId != 0)
            {
                troopDeputyList.Add(troop);
            }
        }

        // Two fixed entries (opcode and count) plus a seat id and a value for each included seat.
        // Three included seats give 2 + 3 × 2 = 8 entries.
        int paramNum = 2 + troopDeputyList.Count * 2;
        object[] dataParam = new object[paramNum];

        int idx = 0;
        // Cast to short, which is Int16, so it is encoded as the 2-byte opcode.
        dataParam[idx++] = (short)Opcodes.RANKER_BATTLE_COST;
        dataParam[idx++] = troopDeputyList.Count;

        foreach (TroopSeatData troop in troopDeputyList)
        {
            dataParam[idx++] = troop.tSeatId;
            dataParam[idx++] = troop.tRankerNum;
        }

        // Sent with neither a wait opcode nor a loading indicator.
        SendPacketData(dataParam);
    }


    /// <summary>
    /// 副将宝石开始培养（单次培养或者重置培养）（道具为随机）
    /// index=1104
    /// </summary>
    /// <param name="rankerType"></param>
    /// <param name="rankerTelent"></param>
    public void RANKER_TRAIN(RankerTypeEnum rankerType, RankerSkillTypeEnum rankerTelent)
    {
        SendPacketData((Int16)Opcodes.RANKER_TRAIN, (int)rankerType, (int)rankerTelent);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 副将宝石重置培养
    /// index=1106
    /// </summary>
    public void RANKER_RESET_TELENT()
    {
        SendPacketData((Int16)Opcodes.RANKER_RESET_TELENT);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// 地脉提金
    /// index = 1200
    /// </summary>
    /// <param name="floorProId"></param>
    public void FIELD_MINE_GAIN(int floorProId)
    {
        SendPacketData((Int16)Opcodes.FIELD_MINE_GAIN, floorProId);
        GlobalModule.Instance.ShowLoading();
    }



    /// <summary>
    /// 装备强化
    /// index = 1400
    /// </summary>
    public void EQUIP_UP_LV(int equipId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.EQUIP_UP_LV, equipId);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// 装备转生
    /// index = 1401
    /// </summary>
    /// <param name="equipId"></param>
    public void EQUIP_TURN(int equipId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.EQUIP_TURN, equipId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 装备宝石
    /// index = 1402
    /// </summary>
    /// <param name="equipId"></param>
    public void EQUIP_ADD_GEM(int equipId, int gemId, int seatId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.EQUIP_ADD_GEM, equipId, gemId, seatId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 卸下宝石
    /// index = 1403
    /// </summary>
    /// <param name="equipId"></param>
    public void EQUIP_REMOVE_GEM(int equipId, int seatId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.EQUIP_REMOVE_GEM, equipId, seatId);
        GlobalModule.Instance.ShowLoading();
    }



    /// <summary>
    /// 功能：技能用途类型
    /// Note：1代表替换技能，2代表上阵技能
    /// index = 1500 
    /// </summary>
    public void SKILL_CHANGE(int heroId, int slotSeatId, int offerHeroId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.SKILL_CHANGE, heroId, slotSeatId, offerHeroId);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// 功能：确认技能
    /// index = 1501 
    /// </summary>
    public void SKILL_CONFIRM()
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.SKILL_CONFIRM);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 打开系统邮件检查是否该邮件可以打开
    /// index = 1601
    /// </summary>
    public bool SYSTEM_MAIL_OPEN(int systemMailProId)
    {
        // The local SystemMailOpen result decides whether to send, and it is returned so the
        // caller knows whether the request went out.
        bool isOpen = Singleton<UserDataManager>.Instance.mSystemMailManager.SystemMailOpen(systemMailProId);
        if (isOpen)
        {
            SendPacketData((Int16)Opcodes.SYSTEM_MAIL_OPEN, systemMailProId);
        }
        return isOpen;
    }

    /// <summary>
    /// 客户端请求领取邮件奖励
    /// index = 1602 系统邮件通过验证后，请求领取
    /// </summary>
    public void SYSTEM_MAIL_GET_REWARD(int systemMailProId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.SYSTEM_MAIL_GET_REWARD, systemMailProId);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// 聊天
    /// 频道进入
    /// 发送开始计时聊天，10条为限频道120分钟，1条为限频道（30分钟）
    /// index = 1700
    /// </summary>
    /// <param name="chanelType"></param>
    public void CHAT_ENTER(ChannelTypeEnum chanelType)
    {
        // Chat channel requests use plain SendPacketData and show no loading indicator.
        SendPacketData((Int16)Opcodes.CHAT_ENTER, (int)chanelType);
    }




    /// <summary>
    /// 聊天
    /// 聊天内容、频道
    /// index = 1702
    /// </summary>
    public void CHAT_SAY(ChannelTypeEnum channeltypeenum, string msg)
    {
        // A null msg throws in SendPacketData's sizing loop before anything is sent.
        SendPacketData((Int16)Opcodes.CHAT_SAY, (int)channeltypeenum, msg);
    }

    /// <summary>
    /// 聊天
    /// 频道离开
    /// index = 1704
    /// </summary>
    public void CHAT_EXIT()
    {
        SendPacketData((Int16)Opcodes.CHAT_EXIT);
    }


    /// <summary>
    /// 道具宝箱模块
    /// index = 1800
    /// </summary>
    /// <param name="itemBoxProId"></param>
    public void ITEM_BOX_OPEN(int itemBoxProId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.ITEM_BOX_OPEN, itemBoxProId);
        GlobalModule.Instance.ShowLoading();
    }



    /// <summary>
    /// 充值模块
    /// 客户端请求购买检查，服务端返回同意把充值单号告诉客户端，告诉客户端充值点数，客户端开始充值，充值成功以后告诉服务空充值成功，客户端关闭充值窗口，等待服务器告诉玩家成功信号
    /// index = 2000 购买
    /// </summary>
    /// <param name="paymentProId"></param>
    public void PAY_BUY(int paymentProId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.PAY_BUY, paymentProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 充值获得订单号
    /// index = 2003
    /// </summary>
    public void PAY_GET_ORDER_ID(int paymentProId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.PAY_GET_ORDER_ID, paymentProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 充值完成订单 
    /// index = 2004
    /// </summary>
    public void PAY_FINISH_ORDER(int orderId)
    {
        // Reports the finished order without a wait opcode or loading indicator; the order id is
        // sent as a 4-byte int.
        SendPacketData((Int16)Opcodes.PAY_FINISH_ORDER, orderId);
    }

    /// <summary>
    /// 首次充值领取钻石奖励
    /// index = 2005
    /// </summary>
    public void PAY_FIRST_GET_REWARD()
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.PAY_FIRST_GET_REWARD);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 签到领取奖励
    /// index = 2100
    /// </summary>
    public void SIGN_IN_GET_REWARD()
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.SIGN_IN_GET_REWARD);
        GlobalModule.Instance.ShowLoading();
    }



    /// <summary>
    /// 精英副本
    /// 检查CD
    /// 
    /// index = 2202
    /// </summary>
    public void ELITE_ATK_CD()
    {
        // The limit comes from downloaded config and the count from user attributes. Once the
        // count reaches or passes the limit, the method returns silently: nothing is sent and no
        // loading is shown.
        int attrMaxNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.ELITE_ATK_MAX_NUM);
        int currTimes = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ELITE_ATK_NUM);
        if (currTimes >= attrMaxNum)
        {
            return;
        }
        SendPacketDataWaitOpCode((Int16)Opcodes.ELITE_ATK_CD);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 开始战斗
    /// index = 2203
    /// </summary>
    public void ELITE_START_BATTLE(int eliteProId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.ELITE_START_BATTLE, eliteProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 战斗结束通知
    /// index = 2204
    /// </summary>
    public void ELITE_BATTLE_OVER(int eliteProId, int isWin)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.ELITE_BATTLE_OVER, eliteProId, isWin);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// 精英副本
    /// 购买剩余次数
    /// index = 2205
    /// </summary>
    public void ELITE_BUY_ATK_NUM()
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.ELITE_BUY_ATK_NUM);
        GlobalModule.Instance.ShowLoading();
    }



    /// <summary>
    /// 天降财路
    /// index = 2300
    /// 
    /// </summary>
    public Errcode PLUNDER_ENTER(ref bool isNeedShowErr)
    {
        // Returns IsCanRefreshEnemy's error unchanged when it is not NONE; isNeedShowErr is passed
        // by ref, so that check may set it for the caller. On NONE the request is sent and NONE is
        // returned.
        Errcode err = Singleton<UserDataManager>.Instance.mPlunderDataManager.IsCanRefreshEnemy(ref isNeedShowErr);
        if (err != Errcode.NONE)
        {
            return err;
        }

        SendPacketDataWaitOpCode((Int16)Opcodes.PLUNDER_ENTER);
        GlobalModule.Instance.ShowLoading();
        return err;
    }


    /// <summary>
    /// 天降财路
    /// 购买攻击次数
    /// index = 2302
    /// </summary>
    public void PLUNDER_BUY_ATK_NUM()
    {
        // Compares current gold with the locally computed cost. When gold is short, IsGoldEnough
        // is called with the cost, its result is ignored, and nothing is sent.
        int goldNum = Singleton<UserDataManager>.Instance.mPlunderDataManager.GetBuyAtkNumCostGold();
        if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_GOLD) < goldNum)
        {
            GlobalModule.Instance.IsGoldEnough(goldNum);
            return;
        }

        SendPacketDataWaitOpCode((Int16)Opcodes.PLUNDER_BUY_ATK_NUM);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 天降财路
    /// 请求刷新敌阵信息
    /// index = 2303
    /// </summary>
    public Errcode PLUNDER_REFRESH_ENEMY(ref bool isNeedShowErr)
    {
        // Same local check and return values as PLUNDER_ENTER.
        Errcode err = Singleton<UserDataManager>.Instance.mPlunderDataManager.IsCanRefreshEnemy(ref isNeedShowErr);
        if (err != Errcode.NONE)
        {
            return err;
        }

        SendPacketDataWaitOpCode((Int16)Opcodes.PLUNDER_REFRESH_ENEMY);
        GlobalModule.Instance.ShowLoading();
        return err;
    }

    /// <summary>
    /// 天降财路
    /// 开始战斗
    /// index = 2304
    /// </summary>
    public void PLUNDER_BATTLE_START()
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.PLUNDER_BATTLE_START);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// GM命令
    /// index = 2401
    /// </summary>
    public void GM_NEW_CMD(string gmUser, string msg)
    {
        // Sends two length-prefixed strings, with no wait opcode and no loading indicator.
        SendPacketData((Int16)Opcodes.GM_NEW_CMD, gmUser, msg);
    }


    /// <summary>
    /// 天降财路
    ///  战斗结束。
    ///  index=2305
    /// </summary>
    public void PLUNDER_BATTLE_OVER(int isWin, int rate)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.PLUNDER_BATTLE_OVER, isWin, rate);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 扣除元宝清除天降财路cd
    /// index = 2306
    /// </summary>
    public void PLUNDER_CLEAR_ATK_CD()
    {
        // The cost comes from downloaded config; the request is sent only when IsGoldEnough
        // returns true.
        int goldCost = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.PLUNDER_ATK_CLEAR_COST_GOLD);
        if (!GlobalModule.Instance.IsGoldEnough(goldCost))
        {
            return;
        }
        SendPacketDataWaitOpCode((Int16)Opcodes.PLUNDER_CLEAR_ATK_CD);
        GlobalModule.Instance.ShowLoading();
    }



    /// <summary>
    /// 定林寺
    /// index = 2500
    /// </summary>
    public void SORT_INTO()
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.SORT_INTO);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 战斗开始index = 2702
    /// </summary>
    public void ADVANCE_START_BATTLE(int advanceId, int advanceEliteId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.ADVANCE_START_BATTLE, advanceId, advanceEliteId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 战斗结束
    ///  index = 2703
    /// </summary>
    public void ADVACNE_BATTLE_OVER(int advanceId, int advanceEliteId, int isWin)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.ADVACNE_BATTLE_OVER, advanceId, advanceEliteId, isWin);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// 屠神之战开始战斗
    /// index = 2802
    /// </summary>
    public void DEVIL_START_BATTLE(int devilProId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.DEVIL_START_BATTLE, devilProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 战斗结束模块
    /// index = 2803
    /// </summary>
    public void DEVIL_BATTLE_OVER(int devilId, int isWin)
    {
        // For an unknown devilId, this logs and returns before the builder list is touched, so
        // nothing is sent.
        if (!Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityDevilDataList.ContainsKey(devilId))
        {
            Debuger.LogError("DEVIL_BATTLE_OVER devilData not found, devilId = " + devilId);
            return;
        }

        ActivityDevilData devilData = Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityDevilDataList[devilId];

        SendPacketIni(Opcodes.DEVIL_BATTLE_OVER);
        PushInt(devilId);
        PushInt(isWin);
        // Always pushes exactly 9 values, mHeroHp[0] to mHeroHp[8], so that collection needs at
        // least 9 elements. The payload is opcode, devilId, isWin and nine values: 2 + 4 + 11 × 4
        // = 50 bytes.
        for (int i = 0; i < 9; i++)
        {
            PushInt(devilData.mHeroHp[i]);
        }
        SendToServer();
        mWaitOpCode = Opcodes.DEVIL_BATTLE_OVER;
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 选择藏宝图
    /// index = 2904
    /// </summary>
    public void TREASURE_SELECT_SLIVER(int activityTreasureSliverProId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.TREASURE_SELECT_SLIVER, activityTreasureSliverProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 搜寻碎片
    /// index = 2905
    /// </summary>
    public void TREASURE_SEARCH(int activityTreasureSliverProId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.TREASURE_SEARCH, activityTreasureSliverProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 藏宝图开始战斗
    /// index = 2907
    /// 
    /// </summary>
    public void TREASURE_START_BATTLE(int treasureProId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.TREASURE_START_BATTLE, treasureProId);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// 藏宝图战斗结束
    /// index = 2908
    /// </summary>
    public void TREASURE_BATTLE_OVER(int treasureProId, int isWin)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.TREASURE_BATTLE_OVER, treasureProId, isWin);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// 藏宝图战斗胜利，领取奖励
    /// index = 2909
    /// </summary>
    public void TREASURE_GET_REWARD(int treasureProId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.TREASURE_GET_REWARD, treasureProId);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// 设置
    /// 改变头像
    /// index = 3000
    /// </summary>
    public void SET_HEAD_IMG(int heroProId)
    {
        // Sets the local head image attribute before sending, with no wait opcode.
        Singleton<UserDataManager>.Instance.mUserAttr.SetAttr(AttrType.ATTR_HEAD_IMG_ID, heroProId);
        SendPacketData((Int16)Opcodes.SET_HEAD_IMG, heroProId);
    }


    /// <summary>
    /// 获取师父名字
    /// index = 3003
    /// </summary>
    /// <param name="teacherUserId"></param>
    public void SET_GET_TEACHER_NAME(int teacherUserId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.SET_GET_TEACHER_NAME, teacherUserId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 师父确认
    /// 表示可以收徒
    /// index = 3004
    /// </summary>
    /// <param name="teacherUserId"></param>
    public void SET_TEACHER_CONFIRM(int teacherUserId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.SET_TEACHER_CONFIRM, teacherUserId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 领取徒弟奖励
    /// index = 3005
    /// </summary>
    /// <param name="studentUserId"></param>
    public void SET_GET_STUDENT_REWARD(int studentUserId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.SET_GET_STUDENT_REWARD, studentUserId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 清除徒弟、师父
    /// </summary>
    /// <param name="studentUserId"></param>
    public void SET_STUDENT_DELETE(int studentUserId)
    {
        // Removes the student locally, then sends the request without waiting.
        Singleton<UserDataManager>.Instance.mSetDataManager.DeleteStudent(studentUserId);
        SendPacketData((Int16)Opcodes.SET_STUDENT_DELETE, studentUserId);
    }

    /// <summary>
    /// 兑换码
    /// index =3007
    /// </summary>
    /// <param name="cardCode"></param>
    public void SET_EXCHANGE_CARD_USE_CMD(string cardCode)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.SET_EXCHANGE_CARD_USE_CMD, cardCode);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// 是否开关
    ///  index = 3008
    /// </summary>
    public void SET_OPEN_CHANGE(AttrType attrType)
    {
        // Accepts only attribute types whose int value lies from ATTR_IS_OPEN_FRIEND to
        // ATTR_IS_OPEN_EQUIP_MSG inclusive; any other type shows a tip and returns.
        if ((int)attrType > (int)AttrType.ATTR_IS_OPEN_EQUIP_MSG
            || (int)attrType < (int)AttrType.ATTR_IS_OPEN_FRIEND)
        {
            GlobalModule.Instance.ShowTextTips("设置修改的枚举错误");
            return;
        }
        int value = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(attrType);
        // OPEN becomes CLOSE, and any other value becomes OPEN.
        if (value == (int)OpenState.OPEN)
        {
            Singleton<UserDataManager>.Instance.mUserAttr.SetAttr(attrType, (int)OpenState.CLOSE);
        }
        else
        {
            Singleton<UserDataManager>.Instance.mUserAttr.SetAttr(attrType, (int)OpenState.OPEN);
        }
        // Sends the attribute type and the value read back after SetAttr.
        SendPacketData((Int16)Opcodes.SET_OPEN_CHANGE, (int)attrType, Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(attrType));
    }



    /// <summary>
    /// 主线任务
    /// 主线任务（领取奖励）
    /// index = 3102
    /// </summary>
    public void TASK_MAIN_GET_REWARD(TaskMainTypeEnum taskMainTypeEnum)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.TASK_MAIN_GET_REWARD, (int)taskMainTypeEnum);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 每日任务
    /// (领取奖励)
    /// index = 3202
    /// </summary>
    public void TASK_DAILY_GET_REWARD(int taskDailyPriId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.TASK_DAILY_GET_REWARD, taskDailyPriId);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// 邮箱
    /// 打开邮件
    /// index = 3302 
    /// </summary>
    public int MAIL_OPEN(MailShowTypeEnum showType)
    {
        // Sends only when the mail manager reports at least one mail for this show type. The count
        // is returned either way, and 0 means nothing was sent.
        int mailNum = Singleton<UserDataManager>.Instance.mMailDataManager.MailOpen(showType);
        if (mailNum > 0)
        {
            SendPacketData((Int16)Opcodes.MAIL_OPEN, (int)showType);
        }
        return mailNum;
    }


    /// <summary>
    /// 珍珑局进行商店
    /// （数据客户端自己维护，前30层，测试服0-5）
    /// 进入商店index = 3400
    /// </summary>
    public void SECRET_SHOP_ENTER()
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.SECRET_SHOP_ENTER);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// （刷新不分瞬间完成）
    /// （刷新一定会鬼通知客户端，客户端清理所有缓存并且手动拉接口）
    /// 手动刷新index =3403
    /// </summary>
    public void SECRET_SHOP_REFRESH_HAND()
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.SECRET_SHOP_REFRESH_HAND);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// （服务器同步购买状态到客户端）
    /// （订单购买到服务器时候，一定会通知客户端，告诉购买成功以及请求下一次物品）
    /// 购买物品index = 3404
    /// </summary>
    public void SECRET_SHOP_BUY(int secretShopProId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.SECRET_SHOP_BUY, secretShopProId);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// 新手引导模块
    /// 新手引导发包
    /// index = 3501
    /// </summary>
    /// <param name="guideProId"></param>
    public void GUIDE_FINISH(GuildeProIdEnum guideProId)
    {
        // The guide id is sent as an int, with no wait opcode and no loading indicator.
        SendPacketData((Int16)Opcodes.GUIDE_FINISH, (int)guideProId);
    }



    /// <summary>
    /// 清除新手引导
    /// </summary>
    public void GUIDE_CLEAR()
    {
        SendPacketData((Int16)Opcodes.GUIDE_CLEAR);
    }

    /// <summary>
    /// 星魂殿
    /// index = 3601
    /// </summary>
    /// <param name="seatId"></param>
    public void STAR_SOUL_COMPOSE(int seatId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.STAR_SOUL_COMPOSE, seatId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 威望商店兑换
    /// index = 3802
    /// </summary>
    public void PRESTIGE_SHOP_BUY(int prestigeShopProId,int num)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.PRESTIGE_SHOP_BUY, prestigeShopProId, num);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 在线礼包 领取奖励
    /// index = 3902
    /// </summary>
    public void ONLINE_REWARD_GET(int onlineRewardProId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.ONLINE_REWARD_GET, onlineRewardProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 打开新服礼包界面的时候
    /// index = 4001
    /// </summary>
    public void NEW_REWARD_GET()
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.NEW_REWARD_GET);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// 领取月卡
    /// index = 4101
    /// </summary>
    public void MONTH_CARD_GET_REWARD()
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.MONTH_CARD_GET_REWARD);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 金币兑换
    /// index = 4202
    /// </summary>
    /// <param name="goldExchangeProId"></param>
    public void GOLD_EXCHANGE_BUY(int goldExchangeProId, int num)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.GOLD_EXCHANGE_BUY, goldExchangeProId, num);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 抽奖 消耗钻石单抽
    /// index =4302
    /// </summary>
    public void LUCKY_BOX_GET_REWARD_ONE(int luckyBoxProId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.LUCKY_BOX_GET_REWARD_ONE, luckyBoxProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 抽奖 消耗钻石10抽
    /// index =4303
    /// </summary>
    public void LUCKY_BOX_GET_REWARD_TEN(int luckyBoxProId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.LUCKY_BOX_GET_REWARD_TEN, luckyBoxProId);
        GlobalModule.Instance.ShowLoading();
    }


    /// <summary>
    /// 单笔钻石充值奖励-领取
    /// index = 5002
    /// </summary>
    public void PAY_ONE_REWARD_GET(int payOneRewardProId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.PAY_ONE_REWARD_GET, payOneRewardProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 累计充值钻石
    /// index = 6002
    /// </summary>
    public void PAY_SUM_GET_REWARD(int paySumRewardProId)
    {
        SendPacketDataWaitOpCode((Int16)Opcodes.PAY_SUM_GET_REWARD, paySumRewardProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 功能开放 强制提示点击
    /// </summary>
    /// <param name="proEnum"></param>
    public void FEATURE_ENTER_FINISH(FeatureEnterProIdEnum proEnum)
    {
        // Indexes mFeatureEnterDataDic directly, so proEnum must be a key. An already-entered
        // feature returns early; otherwise the flag is set before sending, so a repeat call sends
        // nothing. The wait opcode is set, but no loading indicator is shown.
        if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[proEnum].tIsEnter == 1)
        {
            return;
        }
        Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[proEnum].tIsEnter = 1;
        SendPacketDataWaitOpCode((Int16)Opcodes.FEATURE_ENTER_FINISH, (int)proEnum);

    }


}
