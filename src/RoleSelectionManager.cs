/*
 * Character creation screen. Each of three country toggles picks a fixed hero entry, 101, 201 or
 * 301, from the downloaded data. ShowHero alternates between two SelectInitHeroTex slots, so the
 * new hero slides in while the old one slides out. RandomName asks the server for a nickname by
 * sex, and the input is filled from recommentName when the reply opcode arrives. CreateRole sends
 * the saved account, the nickname and the chosen hero id.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleSelectionManager : MonoBehaviour
{
    public GameObject randomNameBtn;
    public GameObject createRoleBtn;
    public UIInput nameInput;
    /// <summary>
    /// Static, so a value written elsewhere is seen by this screen; it is read in Start and again
    /// on the nickname reply.
    /// </summary>
    public static string recommentName = string.Empty;
    public UIToggle[] toggles;
    public UIToggle selection;
    private RoleSelectHeroPro selectHero;

    public List<SelectInitHeroTex> selectInitHeroTexList;

    public UITweener[] tweeners;
    public UISprite[] nameSprites;
    public UISprite rotateSprite;
    public UISprite backgroundSprite;

    void Start()
    {
        UIEventListener.Get(randomNameBtn).onClick = RandomName;
        UIEventListener.Get(createRoleBtn).onClick = CreateRole;
        nameInput.value = recommentName;
        // Start assumes the first toggle is selected and hero 101 matches it, so the default view
        // agrees with the default selection.
        selection = toggles[0];
        foreach (UIToggle toggle in toggles)
        {
            UIEventListener.Get(toggle.gameObject).onClick = SelectCountry;
        }
        selectHero = Singleton<UserDataManager>.Instance.downLoadDataManager.mRoleSelectHeroProList[101];
        ShowHero(selectHero.mHeroPro);
    }

    void RandomName(GameObject sender)
    {
        // Toggle names begin with three digits: for example, 100WeiToggle gives 100, which is
        // below 103, so sex 1 is requested, while 200 or 300 give sex 2.
        int tToggleNum = int.Parse(UIToggle.GetActiveToggle(1).name.Substring(0, 3));
        Singleton<SendPacket>.Instance.USER_GET_RECOMMEND_NICK_NAME((SexType)(tToggleNum < 103 ? 1 : 2));
    }

    void CreateRole(GameObject sender)
    {
        int tToggleNum = int.Parse(UIToggle.GetActiveToggle(1).name.Substring(0, 3));

        string tNickName = nameInput.value;
        string tAccountName = PlayerPrefs.GetString("Account");
        if (string.IsNullOrEmpty(tNickName) ||
            Singleton<WordsShielding>.Instance.ShieldContent(tNickName))
        {
            GlobalModule.Instance.ShowTips("您输入的昵称不合法，请重新输入！");
            return;
        }

        // The hero id comes from selectHero, not from the toggle number read above.
        Singleton<SendPacket>.Instance.USER_CREATE_ROLE_BY_HERO(tAccountName, tNickName, selectHero.tId);
    }

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes opcode)
    {
        switch (opcode)
        {
            case Opcodes.USER_GET_RECOMMEND_NICK_NAME:

                nameInput.value = recommentName;
                break;
        }
    }

    public void SelectCountry(GameObject sender)
    {
        // Clicking the toggle that is already selected returns early, so the slots do not swap for
        // nothing.
        if (selection != null && sender == selection.gameObject)
            return;
        switch (sender.name)
        {
            case "100WeiToggle":
                selection = toggles[0];
                selectHero = Singleton<UserDataManager>.Instance.downLoadDataManager.mRoleSelectHeroProList[101];
                backgroundSprite.spriteName = "di101";
                break;
            case "200ShuToggle":
                selection = toggles[1];
                selectHero = Singleton<UserDataManager>.Instance.downLoadDataManager.mRoleSelectHeroProList[201];
                backgroundSprite.spriteName = "di201";
                break;
            case "300WuToggle":
                selection = toggles[2];
                selectHero = Singleton<UserDataManager>.Instance.downLoadDataManager.mRoleSelectHeroProList[301];
                backgroundSprite.spriteName = "di301";
                break;
        }
        // A sender name that matches no case leaves selection and selectHero as they were, and
        // that hero is shown again.
        if (null != selectHero)
        {
            ShowHero(selectHero.mHeroPro);
        }
    }



    private void ShowHero(HeroPro heroPro)
    {
        // The hidden slot receives the new hero. Its name sprite is raised one depth above the
        // other, and the tweens play in opposite directions, so the two slots swap roles on every
        // call.
        if (!selectInitHeroTexList[0].isShow)
        {
            selectInitHeroTexList[0].ShowHero(heroPro);
            nameSprites[0].spriteName = selectHero.tId.ToString();
            nameSprites[0].depth += 1;
            nameSprites[1].depth -= 1;
            tweeners[0].PlayForward();
            tweeners[1].PlayReverse();
            selectInitHeroTexList[1].HideHero();
        }
        else
        {
            selectInitHeroTexList[1].ShowHero(heroPro);
            selectInitHeroTexList[0].HideHero();
            nameSprites[1].depth += 1;
            nameSprites[0].depth -= 1;



            nameSprites[1].spriteName = selectHero.tId.ToString();
            tweeners[1].PlayForward();
            tweeners[0].PlayReverse();
        }
    }

    void Update()
    {
        // A negative z angle spins the sprite clockwise at 40 degrees per second, scaled by frame
        // time.
        rotateSprite.transform.Rotate(new Vector3(0f, 0f, -40f * Time.deltaTime));
    }
}
