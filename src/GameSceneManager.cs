/*
 * Keeps the city's building views in step with floor data and scrolls the background texture.
 * Start collects child Building components by floorID and initialises each one from
 * mFloorDataManager, or with no data if it has no entry there. OnReceive maps each floor message
 * to a floor id. Most cases then reach a shared step that re-inits that building and refreshes the
 * open Menu. The create, field gain and main city gain messages do their own work and return.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameSceneManager : MonoBehaviour
{
    public GameObject background; //中堂
    public UITexture moveBackground; //背景
    /// <summary>
    /// Keyed by each child Building's floorID; Add throws if two children share a floorID.
    /// </summary>
    private Dictionary<int, Building> buildingDic;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(background).onClick = OnClickBackground;
        buildingDic = new Dictionary<int, Building>();
        foreach (Building build in transform.GetComponentsInChildren<Building>())
        {
            buildingDic.Add(build.floorID, build);
        }
        Init();
    }

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    private void OnReceive(Opcodes protocolID) //监听协议消息方法
    {
        FloorDataManager mgr = UserDataManager.Instance.mFloorDataManager;
        // Zero means there is no building to refresh; any opcode not listed keeps it at zero and
        // nothing happens.
        int setFloorId = 0;
        int setCdId = 0;
        switch (protocolID)
        {
            case Opcodes.FLOOR_BUILD_DELETE: //删除建筑物
                setFloorId = mgr.mFloorBuildDeleteMsg.tFloorProId;
                break;
            case Opcodes.FLOOR_BUILD_CREATE: //创建建筑物
                setFloorId = mgr.mFloorBuildCreatMsg.tFloorProId;
                if (setFloorId != 0)
                {
                    buildingDic[setFloorId].Init(mgr.mFloorDataList[setFloorId]);
                    buildingDic[setFloorId].ShowLevelUp();
                }
                return;
            case Opcodes.FLOOR_BUILD_UP_LV: //请求升级建筑物
                // Upgrade and gold-speed messages carry a cd id, so the floor id is looked up
                // through mFloorCdDataList.
                setCdId = mgr.mFloorUpLvMsg.cdId;
                setFloorId = mgr.mFloorCdDataList[setCdId].tFloorProId;
                break;
            case Opcodes.FLOOR_FIHISH_UP_LV: //建筑物完成升级
                setFloorId = mgr.mFloorFinishUpLvMsg.floorProId;
                if (setFloorId != 0)
                {
                    buildingDic[setFloorId].ShowLevelUp();
                }
                
                break;
            case Opcodes.FLOOR_BUILD_GAIN: //建筑物产出
                // Unlike the field and main city gains, this case breaks. After ShowGain, the
                // shared step below re-inits the building again and refreshes the Menu.
                setFloorId = mgr.mFloorBuildGainMsg.mFloorData.tFloorProId;
                {
                    buildingDic[setFloorId].Init(mgr.mFloorDataList[setFloorId]);
                    buildingDic[setFloorId].ShowGain(mgr.mFloorBuildGainMsg.gainNum, 0);
                }
                break;
            case Opcodes.FIELD_MINE_GAIN: //矿场田地产出
                setFloorId = mgr.mFieldGain.tFloorProId;
                {
                    buildingDic[setFloorId].Init(mgr.mFloorDataList[setFloorId]);
                    buildingDic[setFloorId].ShowGain(mgr.mFieldGain.mGainNum, 0);
                }
                return;
            case Opcodes.FLOOR_MAIN_CITY_GAIN: //城主府产出
                // This case uses the fixed id 501 rather than a message field, and passes the main
                // city message's two increments as the ShowGain amounts.
                setFloorId = 501;
                {   buildingDic[setFloorId].Init(mgr.mFloorDataList[setFloorId]);
                    buildingDic[setFloorId].ShowGain(mgr.mFloorMainCityGainMsg.mIncSliver, mgr.mFloorMainCityGainMsg.mIncForage);
                }
                return;
            case Opcodes.FLOOR_BUILD_GOLD_SPEED: //匠人加速升级建筑物
                setCdId = mgr.mFloorBuildGoldSpeedMsg.mCdId;
                setFloorId = mgr.mFloorCdDataList[setCdId].tFloorProId;
                break;
            case Opcodes.FLOOR_OPEN: //推送新建筑物
                setFloorId = mgr.mFloorOpenMsg.mFloorData.tFloorProId;
                break;
        }
        if (setFloorId != 0)
        {
            // The building is re-initialised from the latest floor data before the Menu refresh,
            // so the menu sees the new state.
            buildingDic[setFloorId].Init(mgr.mFloorDataList[setFloorId]);
            //菜单开在这个建筑上时跟着刷新（升级开始、完成后按钮随之变化）
            ((Menu)FindObjectOfType(typeof(Menu))).Refresh(buildingDic[setFloorId]);
        }
    }

    void Init()
    {
        FloorDataManager mgr = UserDataManager.Instance.mFloorDataManager;
        foreach (int floorId  in buildingDic.Keys)
        {
            if(mgr.mFloorDataList.ContainsKey(floorId))
            {
                buildingDic[floorId].Init(mgr.mFloorDataList[floorId]);
            }
            else
            {
                buildingDic[floorId].Init();
            }
        }
    }


    void Update()
    {
        if (moveBackground != null)
        {
			UnityEngine.Rect rect = moveBackground.uvRect;
			// The x offset grows by 0.02 per second and is reset once it passes 2, so a cycle
			// takes about 100 seconds at any frame rate, for example about 0.00033 per frame at 60
			// fps.
			if(rect.x > 2f)
			{
				rect.x = 0f;
			}
			moveBackground.uvRect = new UnityEngine.Rect(0.02f*Time.deltaTime+rect.x,rect.y,rect.width,rect.height);
        }
    }

    void OnClickBackground(GameObject sender)
    {
        
    }

    public static string GetBuildingSpriteName(int buildingId)
    {
        string spriteName = string.Empty;
        // Only ids 101–108, 201 and 202 map to a name; any other id returns an empty string.
        switch (buildingId)
        {
            case 101:
                spriteName = "Command";
                break;
            case 102:
                spriteName = "Barrack";
                break;
            case 103:
                spriteName = "Wine";
                break;
            case 104:
                spriteName = "CashBox";
                break;
            case 105:
                spriteName = "Barn";
                break;
            case 106:
                spriteName = "House";
                break;
            case 107:
                spriteName = "Troop";
                break;
            case 108:
                spriteName = "Warehouse";
                break;
            case 201:
                spriteName = "GoldMine";
                break;
			case 202:
				spriteName = "Paddy";
				break;
        }
        return spriteName;
    }

}
