/*
 * Runs the hero skill-swap panel. Init shows the hero's main skill and has each HeroSkill_select
 * card draw one chain-skill slot. Clicking a slot calls ShowStep1 and InitSkillList, which fill
 * grid1 with the skills that slot can learn. Clicking one of those calls SelectHero, which fills
 * grid2 with heroes that can be consumed for it, and the confirm dialog then calls ChangeSkill.
 * skillOfferShowData is the state these steps share, so SelectHero must run before a confirm.
 * Server replies arrive through PacketManager events, subscribed only while enabled, and trigger a
 * redraw.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroSkillManager : MonoBehaviour
{
    public GameObject CloseBtn;
    public HeroData heroData;
    /// <summary>
    /// Indexed by dictionary key minus one, so key 1 draws into element 0; every key in
    /// mHeroSkillDataList must lie in 1..Length.
    /// </summary>
    public HeroSkill_select[] heroSkill;
    public UISprite mainSkillPic;
    public UILabel mainSkillName;
    public UILabel mainSkillDesc;
    public UIToggle toggle1;
    public UIToggle toggle2;
    public UISprite toggle1Back;
    public UISprite toggle2Back;
    public UISprite SkillShowPic;
    public UILabel SkillShowText;
    public UILabel SkillName;
    public GameObject Skillprefab;
    public GameObject heroPrefab;
    public GameObject grid1;
    public GameObject grid2;
    /// <summary>
    /// Set only by SelectHero and read by ChangeSkill, HeroSkill_Confirm.Init and ChangeSuccess, so
    /// it stays null until an offer has been clicked.
    /// </summary>
    public SkillOfferShowData skillOfferShowData;
    public HeroSkill_Confirm heroSkill_Confirm;
    /// <summary>
    /// Shown by HeroSkill_select.OnClick and hidden by Close.
    /// </summary>
    public GameObject Right;

    /// <summary>
    /// Both step toggles and the preview start hidden or blank until a slot is clicked.
    /// </summary>
    private void Start()
    {
        UIEventListener.Get(CloseBtn).onClick = Close;
        toggle1.gameObject.SetActive(false);

        SkillShowPic.spriteName = string.Empty;
        SkillShowText.text = string.Empty;
        SkillName.text = string.Empty;
        toggle2.gameObject.SetActive(false);
    }
    /// <summary>
    /// Only Right is hidden; the slot cards stay on screen.
    /// </summary>
    private void Close(GameObject go)
    {
        AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonCloseAudio);
        Right.SetActive(false);
    }

    public void Init(HeroData data)
    {
        heroData = data;
        mainSkillPic.spriteName = data.GetSkillPro().tImg;
        mainSkillName.text = data.GetSkillPro().tSkillName;
        mainSkillDesc.text = data.GetSkillPro().tDesc;
        InitSkill(data);
    }

    public void InitSkill(HeroData data)
    {
        // For example key 2 draws into heroSkill[1], and the key is passed on so that card can
        // find the skill of the slot before it.
        foreach (KeyValuePair<int, HeroSkillData> item in data.mHeroSkillDataManager.mHeroSkillDataList)
        {
            heroSkill[item.Key - 1].Init(item.Value, data, item.Key);//连锁技能
        }
    }
    /// <summary>
    /// 显示玩家选中的技能
    /// </summary>
    public void ShowStep1(SkillPro data)
    {
        toggle1.gameObject.SetActive(true);

        // A null skill means an open but empty slot: toggle1 gets the blank "0000" sprite and the
        // preview is cleared; toggle2 is left as it was.
        if (data == null)
        {
            toggle1.value = true;
            toggle1Back.spriteName = "0000";
            SkillShowPic.spriteName = string.Empty;
            SkillShowText.text = string.Empty;
            SkillName.text = string.Empty;
            return;
        }
        toggle1.value = true;
        // Hiding toggle2 drops any step-2 choice shown from an earlier offer.
        toggle2.gameObject.SetActive(false);
        toggle1Back.spriteName = data.tImg;
        SkillShowPic.spriteName = data.tImg;
        SkillShowText.text = data.tDesc;
        SkillName.text = data.tSkillName;
    }
    /// <summary>
    /// 显示玩家选中的技能
    /// </summary>
    public void ShowStep2(SkillPro data)
    {
        // Step 2 replaces the preview with the offered skill; data must not be null.
        toggle2.gameObject.SetActive(true);
        toggle2.value = true;
        toggle2Back.spriteName = data.tImg;
        SkillShowPic.spriteName = data.tImg;
        SkillShowText.text = data.tDesc;
        SkillName.text = data.tSkillName; 
    }
    /// <summary>
    /// 客户端选择点击技能，初始化可选龙类型的技能
    /// </summary>
    public void InitSkillList(int id)
    {
        Debuger.Log("id=" + id);
        List<SkillOfferShowData> list = heroData.mHeroSkillDataManager.GetSkillOfferShowData(id);
        Debuger.Log("list.Count  " + list.Count);
        // Old entries are removed before the new ones are added, so entries from an earlier slot
        // never mix in.
        foreach (Transform child in grid1.transform)
        {
            UnityEngine.Object.Destroy(child.gameObject );
        }
        // With no offers, grid1 stays empty and the preview text says no skill can be learned.
        if (list.Count == 0)
        {
            SkillShowText.text = "没有可以学习的技能";
            return;
        }
        foreach (SkillOfferShowData data in list)
        {
            GameObject gb = NGUITools.AddChild(grid1, Skillprefab);
            HeroSkill_skillPosition pos = gb.GetComponent<HeroSkill_skillPosition>();
            pos.Init(data);
            // The back reference lets the entry's click reach SelectHero.
            pos.heroSkillManager = this;
        }
        // Makes UIGrid lay out the new children on its next update.
        grid1.GetComponent<UIGrid>().repositionNow = true;
    }
    /// <summary>
    /// 客户端返回选择可以交换的龙类型的技能,初始化可以玩家可以学习技能的卡牌类型
    /// </summary>
    public void SelectHero( SkillOfferShowData skillData )
    {
        skillOfferShowData = skillData;
        SkillPro data = skillData.mSkillPro;
        Debuger.Log(data.tId);
        ShowStep2(data);
        // Heroes that can be consumed to learn the chosen skill.
        List<HeroData> list = heroData.mHeroSkillDataManager.GetHeroSkillOfferList(data);
        Debuger.Log("list.count" + list.Count);

        foreach (Transform child in grid2.transform)
        {
            UnityEngine.Object.Destroy(child.gameObject );
        }

        foreach (HeroData item in list)
        {
            GameObject gb = NGUITools.AddChild(grid2, heroPrefab);
            HeroSkill_heroPosition pos = gb.GetComponent<HeroSkill_heroPosition>();
            pos.Init(item);
            pos.heroSkillManager = this;

        }
        grid2.GetComponent<UIGrid>().repositionNow = true;
    }
    public void ChangeSkill(HeroData data)
    {
        // Sends the current hero, the slot of the chosen offer and the hero to consume;
        // skillOfferShowData must already be set.
        Singleton<SendPacket>.Instance.SKILL_CHANGE(heroData.tHeroId, skillOfferShowData.mSlotSeatId, data.tHeroId);
    }
    private void OnEnable()
    {
        // Bound to OnEnable/OnDisable so a hidden panel gets no packet callbacks.
        PacketManager.OnReceiveEvent += OnReceive;
    }

    private void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }
    private void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.SKILL_CHANGE:
                ChangeSuccess();
                break;
            // After this event only the slot cards are redrawn, not the main skill.
            case Opcodes.HERO_TURN:
                Debuger.LogError("进化了");
                InitSkill(heroData);
                break;
        }
    }
    /// <summary>
    /// Init redraws the main skill and slots, grid2 is cleared because the consumed hero is gone,
    /// grid1 is rebuilt for the same slot, step 1 shows the learned skill, and the hero list is
    /// refreshed.
    /// </summary>
    private void ChangeSuccess()
    {
        Debuger.Log("skill Change");
        Init(heroData);
        foreach (Transform item in grid2.transform)
        {
            UnityEngine.Object.Destroy(item.gameObject );
        }
        InitSkillList(skillOfferShowData.mSlotSeatId);
        ShowStep1(skillOfferShowData.mSkillPro);
        SelectHeroManager.instance.Init();
    }
}
