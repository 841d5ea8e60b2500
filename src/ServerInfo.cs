/*
 * One server button. Init stores the ServerData for later click handling, shows the server name,
 * uses the trimmed status string as the sprite name, and gives recent servers a different normal
 * sprite.
 */
using UnityEngine;
using PathologicalGames;

public class ServerInfo : MonoBehaviour
{
    public UILabel serverName;
    public UIButton button;
    public UISprite stateSprite;

    public ServerData data;

    int state = 0;  //当前服务器状态，默认拥挤

    void Start()
    {


        if (state == 0)
        {
        }
   
    }
    void Awake()
    {
        button = GetComponent<UIButton>();
    }

    public void Init(ServerData data, bool isRecently)
    {
        this.data = data;
        serverName.text = data.tName;

        // Trimmed because the sprite lookup needs an exact name match.
        stateSprite.spriteName = data.tServerStatusStr.Trim();
        if (isRecently)
        {
            button.normalSprite = "xuanqu02";
        }
        else
        {
            button.normalSprite = "xuanqu";
        }  
    }
}
