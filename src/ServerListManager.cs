/*
 * Fills the server list popup with two grids, one for recently used servers and one for all
 * servers. Existing child buttons are reused, and ServerBtn copies are created only for extra
 * entries. After layout, RePosition stacks the recent label, recent grid, all-servers label and
 * all-servers grid from the top, dropping the recent section when it is empty. Clicking a button
 * copies that server's address and table data into LoginManager, the recommended-server data and
 * PlayerPrefs, then hides the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ServerListManager : MonoBehaviour
{

    /// <summary>
    /// 服务器按钮
    /// </summary>
    public GameObject ServerBtn;
    public GameObject recentlyServerLabel;
    public GameObject allServerLabel;
    public UITable serverTable;
    public UIGrid recentlyTable;
    public UIGrid allTable;

    private List<ServerData> lastLoginServerList;
    private List<ServerData> allServerList;

    // Use this for initialization
    void Start()
    {
    }

    public void Init()
    {
        lastLoginServerList = Singleton<UserDataManager>.Instance.recommendServerManager.GetLastLoginServerList();
        allServerList = Singleton<UserDataManager>.Instance.recommendServerManager.GetAllServerListList();
        InstantiateList(lastLoginServerList, recentlyTable.transform, true);
        InstantiateList(allServerList, allTable.transform, false);
        recentlyTable.repositionNow = true;
        allTable.repositionNow = true;
        // RePosition waits for the all-servers grid to finish its layout before placing the
        // sections.
        allTable.onReposition += RePosition;
    }

    void RePosition()
    {
        // Assuming two columns, shifting a grid left by half a cell centres the pair on x 0, and
        // shifting it down by half a cell puts its first row's top at the cursor.
        float tXInterval = recentlyTable.cellWidth / 2;
        float tYInterval = recentlyTable.cellHeight / 2;
        // With no recent servers, the recent label is hidden and the all-servers label takes its
        // place at the origin.
        if (lastLoginServerList.Count == 0)
        {
            recentlyServerLabel.SetActive(false);
            Vector3 tPos = Vector3.zero;
            Bounds tAllLabelBounds = NGUIMath.CalculateRelativeWidgetBounds(allServerLabel.transform);
            allServerLabel.transform.localPosition = tPos;
            tPos -= new Vector3(0, tAllLabelBounds.size.y / 2, 0);
            allTable.transform.localPosition = new Vector3(tPos.x - tXInterval, tPos.y - tYInterval, 0);
        }
        else
        {
            recentlyServerLabel.SetActive(true);
            recentlyServerLabel.transform.localPosition = Vector3.zero;
            Bounds tLastLabelBounds = NGUIMath.CalculateRelativeWidgetBounds(recentlyServerLabel.transform);
            Vector3 tPos = recentlyServerLabel.transform.localPosition - new Vector3(0, tLastLabelBounds.size.y / 2, 0);
            recentlyTable.transform.localPosition = new Vector3(tPos.x - tXInterval, tPos.y - tYInterval, 0);
            // Rows in the recent grid at two per row: 3 servers give (3-1)/2+1 = 2 rows, so the
            // cursor drops 2 cell heights.
            tPos -= new Vector3(0, ((lastLoginServerList.Count - 1) / 2 + 1) * tYInterval * 2, 0);
            Bounds tAllLabelBounds = NGUIMath.CalculateRelativeWidgetBounds(allServerLabel.transform);
            // The label is centred half its own height below the cursor, and the cursor then drops
            // a full label height for the grid.
            allServerLabel.transform.localPosition = new Vector3(tPos.x, tPos.y - tAllLabelBounds.size.y / 2, 0);
            tPos -= new Vector3(0, tAllLabelBounds.size.y, 0);
            allTable.transform.localPosition = new Vector3(tPos.x - tXInterval, tPos.y - tYInterval, 0);
        }
    }

    private void InstantiateList(List<ServerData> serverDataList, Transform parent, bool isRecently)
    {
        int num = 0;
        // Children are reused in order: the first Count are reactivated and filled, and the rest
        // are hidden; for example, 5 children and 3 servers leave 2 hidden.
        foreach (Transform temp in parent)
        {
            if (num < serverDataList.Count)
            {
                temp.gameObject.SetActive(true);
                temp.GetComponent<ServerInfo>().Init(serverDataList[num], isRecently);
                // Zero-padded names such as 007Server sort alphabetically in list order, so any
                // sorting by name keeps the same sequence.
                temp.name = num.ToString("000") + "Server";
                UIEventListener.Get(temp.gameObject).onClick = SetServerInfo;
            }
            else
            {
                temp.gameObject.SetActive(false);
            }
            num++;
        }
        // Only entries beyond the existing children get new buttons; for example, 2 children and 5
        // servers create buttons for entries 2 to 4.
        for (int i = num; i < serverDataList.Count; i++)
        {
            GameObject tempGo = GameObject.Instantiate(ServerBtn) as GameObject;
            tempGo.transform.parent = parent;
            tempGo.transform.localScale = Vector3.one;
            tempGo.transform.localPosition = Vector3.zero;
            tempGo.name = i.ToString("000") + "Server";
            tempGo.GetComponent<ServerInfo>().Init(serverDataList[i], isRecently);
            UIEventListener.Get(tempGo).onClick = SetServerInfo;
        }
    }

    void SetServerInfo(GameObject sender)
    {
        // The ServerData stored by ServerInfo.Init is the single source for every value copied
        // below.
        ServerData tempData = sender.GetComponent<ServerInfo>().data;
        Debuger.Log(tempData.tId);
        LoginManager.Instance.serverIp = tempData.tIp;
        LoginManager.Instance.serverPort = tempData.tPort;
        LoginManager.Instance.serverId = tempData.tId;
        Singleton<UserDataManager>.Instance.recommendServerManager.tServerStatusStr = tempData.tServerStatusStr;
        Singleton<UserDataManager>.Instance.recommendServerManager.tTableUrl = tempData.tTableUrl;
        Singleton<UserDataManager>.Instance.recommendServerManager.tTableVersionId = tempData.tTableVersionId;
        Singleton<UserDataManager>.Instance.recommendServerManager.tServerVersionId = tempData.tServerVersionId;
        Singleton<UserDataManager>.Instance.recommendServerManager.tNewTableUrl = tempData.tNewTableUrl;
        // Saved so that LoginManager.Start and LoginCallBack restore this choice later.
        PlayerPrefs.SetInt("serverId", tempData.tId);
        PlayerPrefs.SetString("lastServerIpAddr", tempData.tIp);
        PlayerPrefs.SetInt("lastServerPort", tempData.tPort);
        LoginManager.Instance.serverNameLabel.text = tempData.tName;
        // Hides the parent of this object, closing the popup that contains the lists.
        transform.parent.gameObject.SetActive(false);
    }

}
