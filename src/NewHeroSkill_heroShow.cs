/*
 * Skill-refine panel: the main hero is shown on one side and a hero to consume, chosen in the
 * NewSkillSelectHero popup, on the other. selectSkillId picks chain slot 1 or 2 of the main hero.
 * Compose asks for confirmation and sends SKILL_CHANGE. On the SKILL_CHANGE reply it shows either
 * a failure tip or EnseueTip with the new skill, then clears the chosen hero. On SKILL_CONFIRM it
 * redraws the main hero. Init(HeroData) must run before Compose or the skill selectors use
 * mainHeroData.
 */
using System;
using UnityEngine;

public class NewHeroSkill_heroShow : MonoBehaviour
{
    public UITexture mainHeroBack;
    public UITexture mainHeroPic;
    public UITexture mainHeroGai;
    public UILabel mainHeroName;
    public UISprite[] mainHeroSkill;

    public GameObject clickHero;
    public GameObject selectHero;
    public GameObject tip;
    public UITexture selectHeroBack;
    public UITexture selectHeroPic;
    public UITexture selectHeroGai;
    public UILabel selectHeroName;
    public UISprite[] selectHeroSkill;
    public UISprite[] greenSelect;

    public GameObject back;
    public GameObject btn;

    public UISprite changeSkill;

    /// <summary>
    /// Shown on a successful SKILL_CHANGE with the new skill; its Yes sends SKILL_CONFIRM.
    /// </summary>
    public NewHeroSkill_Tip EnseueTip;

    private HeroData mainHeroData;
    private HeroData selectHeroData;
    /// <summary>
    /// 0 until Init(HeroData) calls SelectFirstSkill; afterwards always 1 or 2.
    /// </summary>
    private int selectSkillId = 0;


    private void Start()
    {
        UIEventListener.Get(back).onClick = Close;
        UIEventListener.Get(clickHero).onClick = SelectGb;
        // Only chain slots 1 and 2 are clickable; element 0 is the main skill.
        UIEventListener.Get(mainHeroSkill[1].gameObject).onClick = SelectFirstSkill;
        UIEventListener.Get(mainHeroSkill[2].gameObject).onClick = SelectSecondSkill;
        UIEventListener.Get(btn).onClick = Compose;
        Init();
    }

    /// <summary>
    /// Empty state: the chosen-hero card is hidden and the hint shown.
    /// </summary>
    private void Init()
    {
        selectHero.SetActive(false);
        tip.SetActive(true);
    }

    private void Compose(GameObject go)
    {
        // Without a chosen hero, a tip asks the player to choose one.
        if (selectHeroData == null)
        {
            GlobalModule.Instance.ShowTextTips("请选择一个武将");
            return;
        }

        // The packet is sent only from the confirm callback, which reads the ids at that moment.
        // The text warns that the consumed hero disappears and a random skill replaces the slot.
        GlobalModule.Instance.ShowTips("确定炼化后，炼化武将将消失，随机生成一个技能进行替换。您确定要炼化吗?",
        () =>
        {
            Singleton<SendPacket>.Instance.SKILL_CHANGE(mainHeroData.GetId(), selectSkillId, selectHeroData.GetId());
        });
    }
    private void SelectSecondSkill(GameObject go)
    {
        // Slot 2 needs a colour type of at least 5; lower-quality heroes ignore the click and keep
        // their current slot.
        if ((int)mainHeroData.heroPro.tColorType < 5)
        {
            return;
        }
        selectSkillId = 2;
        changeSkill.spriteName = mainHeroSkill[2].spriteName;
        // greenSelect[0] marks slot 1 and greenSelect[1] slot 2, with only one shown at a time.
        greenSelect[0].gameObject.SetActive(false);
        greenSelect[1].gameObject.SetActive(true);
    }

    private void SelectFirstSkill(GameObject go)
    {
        selectSkillId = 1;
        changeSkill.spriteName = mainHeroSkill[1].spriteName;
        greenSelect[1].gameObject.SetActive(false);
        greenSelect[0].gameObject.SetActive(true);
    }

    private void SelectGb(GameObject go)
    {
        GameObject obj = PopViewManager.CreatePopPanel("Lobby/NewSkillSelectHero");
        // Passing itself as manager lets the selector call Select and return the chosen hero here.
        obj.GetComponent<NewHeroSkill_selectSkill>().manager = this;
        gameObject.SetActive(false);
    }

    private void Close(GameObject go)
    {
        // Also reshows the hero selector that NewHeroSkillShow hid when opening this popup.
        PopViewManager.ClosePopPanel(gameObject);
        SelectHeroManager.instance.gameObject.SetActive(true);
    }

    public void Init(HeroData data)
    {
        mainHeroData = data;
        // Textures load by naming pattern from Resources; a missing asset gives null through the
        // as cast.
        mainHeroBack.mainTexture = Resources.Load("HeroTex/0" + data.heroPro.HeroBorderImg) as Texture;
        mainHeroPic.mainTexture = Resources.Load("HeroTex/" + data.heroPro.tImgName.Trim()) as Texture;
        mainHeroGai.mainTexture = Resources.Load("HeroTex/gai0" + data.heroPro.HeroBorderImg) as Texture;
        mainHeroName.text = data.heroPro.GetName();
        mainHeroSkill[0].spriteName = data.GetSkillPro().tImg;

        foreach (var item in data.mHeroSkillDataManager.mHeroSkillDataList)
        {
            // The seat id is used as the icon index, so only seats 1 and 2 are drawn and seat 3
            // and above are skipped.
            if (item.Value.mSlotSeatId > 2)
            {
                continue;
            }
            if (item.Value.mSkillPro != null)
            {
                mainHeroSkill[item.Value.mSlotSeatId].spriteName = item.Value.mSkillPro.tImg;
            }
            else
            {
                mainHeroSkill[item.Value.mSlotSeatId].spriteName = "0000";
            }
        }
        // Each redraw resets the choice to slot 1.
        SelectFirstSkill(null);
    }
    public void Select(HeroData data)
    {
        // Null hides the chosen-hero card and restores the hint; OnReceive uses this after
        // SKILL_CHANGE.
        if (data != null )
        {
            selectHero.SetActive(true);
            tip.SetActive(false);
            selectHeroData = data;
            selectHeroBack.mainTexture = Resources.Load("HeroTex/0" + data.heroPro.HeroBorderImg) as Texture;
            selectHeroPic.mainTexture = Resources.Load("HeroTex/" + data.heroPro.tImgName.Trim()) as Texture;
            selectHeroGai.mainTexture = Resources.Load("HeroTex/gai0" + data.heroPro.HeroBorderImg) as Texture;
            selectHeroName.text = data.heroPro.GetName();
            selectHeroSkill[0].spriteName = data.GetSkillPro().tImg;

            foreach (var item in data.mHeroSkillDataManager.mHeroSkillDataList)
            {
                if (item.Value.mSlotSeatId > 2)
                {
                    continue;
                }
                if (item.Value.mSkillPro != null)
                {
                    selectHeroSkill[item.Value.mSlotSeatId].spriteName = item.Value.mSkillPro.tImg;
                }
                else
                {
                    selectHeroSkill[item.Value.mSlotSeatId].spriteName = "0000";
                }
            }
        }
        else
        {
            selectHero.SetActive(false);
            tip.SetActive(true);
        }
    }
    private void OnEnable()
    {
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
                // The list is refreshed because the consumed hero is gone.
                SelectHeroManager.instance.Init();
                // A null skill in the change message means the refine failed; the tip says gold
                // cards always succeed.
                if (Singleton<UserDataManager>.Instance.heroDataManager.mSkillChangeMsg.mSkillPro == null)
                {
                    GlobalModule.Instance.ShowTips("很遗憾，本次炼化失败了!(友情提示，金卡100%成功哦!)");
                }
                else
                {
                    EnseueTip.gameObject.SetActive(true);
                    EnseueTip.Init(Singleton<UserDataManager>.Instance.heroDataManager.mSkillChangeMsg.mSkillPro);
                }
                // The chosen hero is cleared on success and failure alike.
                Select(null);
                break;
            case Opcodes.SKILL_CONFIRM:
                // After the new skill is confirmed, the panel returns to its empty state and the
                // main hero is redrawn with it.
                Init();
                Init(mainHeroData);
                SelectHeroManager.instance.Init();
                break;
        }
    }
}
