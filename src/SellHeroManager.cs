/*
 * Sell-hero popup. Init shows the hero, its skills and the chip reward for selling it. Confirm
 * sends HERO_SEND. The reply closes this popup and the hero detail popup, then refreshes and
 * reopens the hero selector. Packets are handled only while the popup is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class SellHeroManager : MonoBehaviour
{
    public HeroData heroData;
    public UISprite heroHead;
    public UISprite heroKind;
    public UILabel heroName;
    public UISprite[] heroSkillPic;
    public UILabel[] heroSkillText;
    public UIButton confirmBtn;
    public UISprite back;
    public UISprite chipPic;
    public UILabel chipName;
    public UILabel chipNum;

    private void Start()
    {
        UIEventListener.Get(back.gameObject).onClick = Close;
        UIEventListener.Get(confirmBtn.gameObject).onClick = SellHero;
    }
    private void Close(GameObject go)
    {
        AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonCloseAudio);
        PopViewManager.ClosePopPanel(gameObject);
    }

    public void Init(HeroData data)
    {
        heroData = data;
        heroHead.spriteName = data.heroPro.tImgName;
        heroKind.spriteName = data.heroPro.tColorTypeImg;
        heroName.text = "LV" + data.tLv + " " + data.heroPro.tName;
        // Heroes with no chip item show a blank chip icon and name.
        if (data.heroPro.mHeroNamePro.mChipPro != null)
        {
            // The sprite is set through KitBagAtlasManager first, then its name is set.
            KitBagAtlasManager.Instance.SetSprite(chipPic, data.heroPro.mHeroNamePro.mChipPro.GetImg());
            chipPic.spriteName = data.heroPro.mHeroNamePro.mChipPro.GetImg();
            chipName.text = data.heroPro.mHeroNamePro.mChipPro.GetName();
        }
        else
        {
            chipPic.spriteName = string.Empty;
            chipName.text = string.Empty;
        }

        // The count comes from GetSaleRewardChip for the hero's star data and is shown with an "X"
        // prefix, for example "X5".
        chipNum.text = "X" + data.heroPro.GetSaleRewardChip(data.mOfficerStarPro);

        InitSkill(data);
    }

    private void InitSkill(HeroData data)
    {
        SkillPro skillPro = data.GetSkillPro();
        // Element 0 holds the main skill; chain slots follow at their dictionary key.
        heroSkillPic[0].spriteName = skillPro.tImg;
        heroSkillText[0].text = skillPro.tSkillName;
        Debuger.Log("mainSkill.tSkillName" + skillPro.tSkillName);
        foreach (KeyValuePair<int, HeroSkillData> item in data.mHeroSkillDataManager.mHeroSkillDataList)
        {
            if (item.Value.mSkillPro != null)
            {
                // The key is used directly as the index, so both arrays must be longer than the
                // largest key.
                heroSkillPic[item.Key].spriteName = item.Value.mSkillPro.tImg;
                heroSkillText[item.Key].text = item.Value.mSkillPro.tSkillName;
            }
            else
            {
                // Empty slots get the blank "0000" icon and no name.
                heroSkillPic[item.Key].spriteName = "0000";
                heroSkillText[item.Key].text = string.Empty;
            }
        }
    }

    private void SellHero(GameObject go)
    {
        Singleton<SendPacket>.Instance.HERO_SEND(heroData.GetId());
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
            case Opcodes.HERO_SEND:
                // This popup closes first, then the hero detail popup, and the selector is
                // refreshed so the sold hero is gone before it is shown again.
                PopViewManager.ClosePopPanel(gameObject);
                PopViewManager.ClosePopPanel(HeroShowManger.instance.gameObject);
                SelectHeroManager.instance.Init();
                SelectHeroManager.instance.Open();
                SelectHeroManager.instance.gameObject.SetActive(true);
                break;
        }
    }
}
