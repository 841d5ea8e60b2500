/*
 * Shows a hero's main skill in position[0] and its chain-skill slots in the positions after it.
 * The button either opens the skill-refine popup for this hero (BOOL false) or, when this view
 * sits in the hero selector (BOOL true with manager set), hands the hero back to the refine panel.
 * A HERO_TURN packet redraws the slots while the view is enabled.
 */
using UnityEngine;

public class NewHeroSkillShow : MonoBehaviour
{
    public NewHeroSkill_position[] position;
    public GameObject btn;
    private HeroData heroData;
    public bool BOOL;
    public NewHeroSkill_selectSkill manager;

    private bool isArenaShow;

    /// <summary>
    /// Arena view: the button is hidden and the flag makes Click do nothing.
    /// </summary>
    public void Init(HeroData data, bool isArenaShow)
    {
        Init(data);
        btn.gameObject.SetActive(false);

        this.isArenaShow = isArenaShow;
    }

    public void Init(HeroData data)
    {
        heroData = data;
        position[0].Init(data.GetSkillPro());

        // The position index runs apart from the seat id, starting after the main skill.
        int i = 1;
        foreach (var item in data.mHeroSkillDataManager.mHeroSkillDataList)
        {
            // This return stops the whole loop: with three positions, seat 3 and every seat after
            // it is skipped.
            if (item.Value.mSlotSeatId>= position.Length)
            {
                return;
            }
            position[i++].Init(item.Value);
        }
    }

    private void Start()
    {
        UIEventListener.Get(btn).onClick = Click;
    }

    private void Click(GameObject go)
    {
        if (isArenaShow)
        {
            return;

        }

        if (!BOOL)
        {
            // Heroes with a colour type below 3 get a tip that their quality is too low and no
            // popup opens.
            if ((int)heroData.heroPro.tColorType < 3)
            {
                GlobalModule.Instance.ShowTextTips("武将品质不够，请提升品质");
                return;
            }
            // Opens the refine popup for this hero, then closes the hero view and hides the hero
            // selector.
            GameObject obj = PopViewManager.CreatePopPanel("Lobby/NewSkillChange");
            obj.GetComponent<NewHeroSkill_heroShow>().Init(heroData);
            HeroShowManger.instance.Close(null);
            SelectHeroManager.instance.gameObject.SetActive(false);
        }
        else if (manager != null)
        {
            // manager.manager is the refine panel that opened the selector; it receives the hero
            // as the one to consume, and the selector closes.
            manager.manager.Select(heroData);
            manager.Close(null);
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
            case Opcodes.HERO_TURN:
                Init(heroData);
                break;
        }
    }
}
