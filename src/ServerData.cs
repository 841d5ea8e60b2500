/*
 * Holds the game server list sent at login: the servers used most recently and every server, plus
 * a version id and new table URL for each. InitServerList reads four sections in a fixed order,
 * and ReadServerData parses one server record. The two getters hand out the same list instances
 * that InitServerList clears and refills.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class ServerData
{
    public int tId;
    public string tIp;
    public int tPort;
    public string tName;
    public int tTableVersionId;
    public string tServerStatusStr;
    public string tTableUrl;

    public int tServerVersionId;
    public string tNewTableUrl;
}

public class RecommendServerManager
{
    private List<ServerData> lastLoginServerList = new List<ServerData>();
    private List<ServerData> allServerListList = new List<ServerData>();

    public string tTableUrl;
    public string tStopDesc;

    public int tTableVersionId;
    public string tServerStatusStr;

    public int tServerLogTableVersionId;
    public string tLengJingCallBackUrl;

    public int tServerVersionId;
    public string tNewTableUrl;

    /// <summary>
    /// Returns the live list, so a later InitServerList call changes what callers hold.
    /// </summary>
    public List<ServerData> GetLastLoginServerList()
    {
        return lastLoginServerList;
    }

    public List<ServerData> GetAllServerListList()
    {
        return allServerListList;
    }

    /// <summary>
    /// Sections in order: recent servers, all servers, version patches for the recent servers, then
    /// version patches for all servers. Each patch section is applied by position, so the i-th pair
    /// belongs to the i-th server read earlier.
    /// </summary>
    public void InitServerList(BinaryReader br)
    {
        lastLoginServerList.Clear();
        int len = br.ReadInt32();
        for(int i = 0;i<len;i++)
        {
            lastLoginServerList.Add(ReadServerData(br));
        }

        len = br.ReadInt32();
        allServerListList.Clear();
        for (int i = 0; i < len; i++)
        {
            allServerListList.Add(ReadServerData(br));
        }

        len = br.ReadInt32();
        for (int i = 0; i < len; i++)
        {
            lastLoginServerList[i].tServerVersionId = br.ReadInt32();
            lastLoginServerList[i].tNewTableUrl = PacketManager.Instance.GetString(br);
        }

        len = br.ReadInt32();
        for (int i = 0; i < len; i++)
        {
            allServerListList[i].tServerVersionId = br.ReadInt32();
            allServerListList[i].tNewTableUrl = PacketManager.Instance.GetString(br);
        }
    }

    /// <summary>
    /// Field order on the wire: id, IP string, port, name string, table version, status string,
    /// table URL. Each string is read through PacketManager.GetString.
    /// </summary>
    private ServerData ReadServerData(BinaryReader br)
    {
        ServerData sd = new ServerData();
        sd.tId = br.ReadInt32();
        sd.tIp = PacketManager.Instance.GetString(br);
        sd.tPort = br.ReadInt32();
        sd.tName = PacketManager.Instance.GetString(br);
        sd.tTableVersionId = br.ReadInt32();
        sd.tServerStatusStr = PacketManager.Instance.GetString(br);
        sd.tTableUrl = PacketManager.Instance.GetString(br);
        Debuger.Log(sd.tId + " " + sd.tIp + " " + sd.tPort + " " + sd.tName + " " + sd.tTableVersionId + " " + sd.tServerStatusStr + " " + sd.tTableUrl);
        return sd;
    }
}
