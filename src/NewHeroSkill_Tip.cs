/*
 * Prompt shown after refining produces a new skill. Init shows the skill and a message asking
 * whether to replace the hero's chain skill, or lose the new skill. Yes sends SKILL_CONFIRM. No or
 * the back button only hide the prompt.
 */
using UnityEngine;

public class NewHeroSkill_Tip : MonoBehaviour
{
    public UISprite SkillPic;
    public UILabel SkillName;
    public UILabel SkillDes;
    public UILabel confirm;
    public GameObject yes;
    public GameObject no;
    public GameObject back;

    private void Start()
    {
        UIEventListener.Get(yes).onClick = Yes;
        UIEventListener.Get(no).onClick = Close;
        UIEventListener.Get(back).onClick = Close;
    }

    private void Close(GameObject go)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The prompt stays open until the SKILL_CONFIRM reply hides it in OnReceive.
    /// </summary>
    private void Yes(GameObject go)
    {
        Singleton<SendPacket>.Instance.SKILL_CONFIRM();
    }


    public void Init(SkillPro data)
    {
        SkillPic.spriteName = data.tImg;
        SkillName.text = data.tSkillName;
        SkillDes.text = data.tDesc;
        // Uses NGUI colour tags: each [RRGGBB] starts a colour and [-] ends it, so only the skill
        // name is green.
        confirm.text = "[000000]已经练成技能[-][108B00]" + data.tSkillName + "[-][000000],请决定是否替换武将的连锁技能。如放弃,技能将消失。[-]";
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
            case Opcodes.SKILL_CONFIRM:
                gameObject.SetActive(false);
                break;
        }
    }
}
