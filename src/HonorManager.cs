/*
 * Arena honor shop screen: on Start it builds one HonorPrefab per exchange entry in the grid and
 * shows the current attribute totals. While enabled it listens for packets, and an ARENA_EXCHANGE
 * reply spawns the reward popup and refreshes the totals.
 */
using System.Collections.Generic;
using UnityEngine;

public class HonorManager : MonoBehaviour
{
    public UILabel HonorText;
    public UILabel JifenText;
    public UILabel YuanbaoText;

    public GameObject prefab;
    public GameObject grid;

    public GameObject animationPanel;
    public GameObject animationPrefab;
    void Start()
    {
        Init();
        InitInf();
    }

    public void Init()
    {
        // Init appends without clearing the grid, so each call adds a full set of entries.
        List<ArenaExchangeShowData> list = Singleton<UserDataManager>.Instance.mArenaDataManager.GetArenaExchangeShowDataList();

        foreach (ArenaExchangeShowData data in list)
        {
            GameObject go = NGUITools.AddChild(grid, prefab);
            HonorPrefab honorPrefab = go.GetComponent<HonorPrefab>();
            honorPrefab.Init(data);
        }

        // repositionNow makes UIGrid lay out the new children on its next update.
        grid.GetComponent<UIGrid>().repositionNow = true;
    }

    public void InitInf()
    {
        HonorText.text = "荣誉值: " + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PRESTIGE);
        JifenText.text = "荣誉积分: " + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PRESTIGE_SCORE);
        YuanbaoText.text = "元宝: " + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_GOLD);
    }

	void OnEnable()
	{
		// The subscription follows the enable state, so a disabled screen reacts to no replies.
		PacketManager.OnReceiveEvent += OnReceive;
	}

	void OnDisable()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}



    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.ARENA_EXCHANGE:
                Debuger.Log("sucess");
                ShowAnimation();
                // Only the labels refresh; the entry list stays as built.
                InitInf();
                break;
        }
    }

    void ShowAnimation()
    {
        GameObject go = NGUITools.AddChild(animationPanel, animationPrefab);
        go.GetComponent<HonorAnimation>().Init(Singleton<UserDataManager>.Instance.mArenaDataManager.mArenaExchangeMsg.mGemPro);
        Animator anim = go.GetComponent<Animator>();
        anim.Play("OpenBox");
    }
}
