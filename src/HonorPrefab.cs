/*
 * One shop entry: Init fills its labels, cost icon and background image from the exchange data,
 * and clicking confirm sends an ARENA_EXCHANGE request with the entry's tId.
 */
using System;
using UnityEngine;

public class HonorPrefab : MonoBehaviour
{
    public UILabel title;
    public UILabel desc;
    public UILabel price;
    public UIButton confrimBtn;
    public UISprite cost;
    public UITexture back;

    private ArenaExchangeShowData arenaExchangeShowData;

    public void Init(ArenaExchangeShowData data)
    {
        arenaExchangeShowData = data;

        desc.text = data.GetDesc();
        title.text = data.mArenaExchangePro.tTitle;
        price.text = data.mArenaExchangePro.tPriceStr;
        cost.spriteName = data.mArenaExchangePro.mUserAttrPro.GetImg();

        // The trimmed image name is loaded from Resources on every Init; a missing image leaves a
        // null texture.
        Texture texture = Resources.Load("HeroTex/" + data.mArenaExchangePro.tImg.Trim()) as Texture;

        back.mainTexture = texture;

    }

    void Start()
    {
        UIEventListener.Get(confrimBtn.gameObject).onClick = Confrim;
    }

    void Confrim(GameObject go)
    {
        Singleton<SendPacket>.Instance.ARENA_EXCHANGE(arenaExchangeShowData.mArenaExchangePro.tId);
    }
}
