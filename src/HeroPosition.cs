/*
 * Displays one hero slot of the hero-selection panel, in one of three forms: a troop seat
 * (UpdateHero with TroopSeatData), a benched hero (UpdateHero with HeroData) or a locked seat
 * (LockHero). Each form sets heroPositionState, and the two update methods also set isNotUsed;
 * OnClick reads both to open the hero detail pop-up, or, for an empty seat, to put
 * SelectHeroManager into choose-a-hero mode aimed at that seat. The deploy and decompose buttons
 * wired in Start act through the shared SelectHeroManager.instance, whose ChangePosition seat must
 * already be set when a hero is deployed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HeroPosition : MonoBehaviour
{
    public delegate void BackClickDelegate(GameObject go);

    public UISprite backGroud;
    public UISprite levelBack;
    public UISprite heroHead;
    public UILabel heroLevel;
    public UILabel heroName;
    public UISprite heroKind;
    /// <summary>
    /// Four equipment slots indexed by equip position minus one; equipmentTips uses the same
    /// indexing to flag empty slots the bag could fill.
    /// </summary>
    public UISprite[] equipments = new UISprite[4];
    public UISprite[] equipmentTips=new UISprite[4];
    public UISprite heroRank;
    public HeroPositionState heroPositionState;
    public SelectHeroManager parent;
    /// <summary>
    /// True when the slot shows a benched hero rather than a troop seat; OnClick uses it to choose
    /// which detail view to open.
    /// </summary>
    public bool isNotUsed;
    public UISprite CheckSprite;
    public HeroData heroData;
    public TroopSeatData seatData;
    public UIButton shangZhengBtn;
    public GameObject fenjieBtn;
    public UISprite city;
    /// <summary>
    /// Copied into the detail pop-up only when a seated hero is clicked.
    /// </summary>
    public int guanJueId;
    public GameObject light;
    public UISprite heroStar;

    void Start()
    {
        // fenjieBtn is checked for null here and wherever it is used, so slots without it still
        // work.
        UIEventListener.Get(shangZhengBtn.gameObject).onClick = UseThisHero;
        if (fenjieBtn != null)
        {
            UIEventListener.Get(fenjieBtn).onClick = FenjieThisHero;
        }
    }

    private void FenjieThisHero(GameObject go)
    {
        // Sends the decompose request and at once shows the chip count worked out from the hero's
        // star data; SelectHeroManager rebuilds the hero list when the HERO_SEND reply arrives.
        Singleton<SendPacket>.Instance.HERO_SEND(heroData.GetId());
        GlobalModule.Instance.ShowTextTips("分解获得" + heroData.heroPro.GetSaleRewardChip(heroData.mOfficerStarPro) + "个[8B00FF]" + heroData.heroPro.mHeroNamePro.mChipPro.GetName());
    }

    private void UseThisHero(GameObject go)
    {
            // ChangeTroop places this hero into the seat stored in
            // SelectHeroManager.ChangePosition. Only on success does the panel leave selection
            // mode, rebuild and hide the unequip button; in either case the troop tab is selected
            // again.
            if (SelectHeroManager.instance.ChangeTroop(heroData.tHeroId))
            {

                SelectHeroManager.instance.isChangeHero = false;
                SelectHeroManager.instance.Init();
                SelectHeroManager.instance.NoUseBtn.gameObject.SetActive(false);
            }
            SelectHeroManager.instance.dianJiangTaiBtn.value = true;
          
    }

    /// <summary>
    /// Same flow as UseThisHero, run one frame later and without leaving selection mode.
    /// </summary>
    IEnumerator UserTheHero(GameObject go)
    {
        yield return null;
        if (SelectHeroManager.instance.ChangeTroop(heroData.tHeroId))
        {
            SelectHeroManager.instance.Init();
        }
        SelectHeroManager.instance.dianJiangTaiBtn.value = true;
    }


    /// <summary>
    /// Fills the slot from a troop seat. A seat with a hero shows its data and equipment; an empty
    /// seat shows placeholders and lights up if any owned hero is not on the troop.
    /// </summary>
    public void UpdateHero(TroopSeatData item)
    {
        seatData = item;
        heroData = item.mHeroData;
        isNotUsed = false;
        // Tips are hidden first so a reused slot keeps no stale tips.
        SetSpriteFalse();
        if (heroData != null)
        {
            heroPositionState = HeroPositionState.On;
            levelBack.gameObject.SetActive(true);
            heroHead.spriteName = heroData.heroPro.tImgName;
            heroLevel.text = heroData.tLv.ToString();
            heroName.text = heroData.GetColorRGB()+ heroData.heroPro.tName;
            heroRank.spriteName = heroData.heroPro.RankerTypeName;
            city.spriteName = heroData.heroPro.CountryName;
            heroKind.spriteName = heroData.heroPro.tColorTypeImg;
            heroStar.spriteName = item.mHeroData.StarImg;
            // mTroopEquipData keys are equip positions counted from 1, so key 1 maps to
            // equipments[0] and equipmentTips[0].
            foreach (var item2 in item.mTroopEquipData)
            {
                 if (item2.Value.mIsHaveEquip)
                 {
                     KitBagAtlasManager.Instance.SetSprite(equipments[(int)item2.Key - 1], item2.Value.mEquipData.mEquipPro.tImg);
                     equipments[(int)item2.Key - 1].spriteName = item2.Value.mEquipData.mEquipPro.tImg;
                 }
                 else
                 {
                     // For an empty slot, the whole bag is scanned and the tip is shown as soon as
                     // one equip of the slot's type is found; break stops at the first match.
                     List<EquipData> list = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetEquipDataList();//从背包里取出所有装备
                    
                     foreach (var item3 in list)
                     {
                         if (item3.mEquipPro.tType == item2.Value.mEquipType)//比较所有装备
                         {
                             equipmentTips[(int)item2.Key - 1].gameObject.SetActive(true);
                             break;
                         }
                     }
                     KitBagAtlasManager.Instance.SetSprite(equipments[(int)item2.Key - 1],"empty");
                     equipments[(int)item2.Key - 1].spriteName = "empty";
                 }
            }

            light.gameObject.SetActive(false);
        }
        else
        {
            heroLevel.text = string.Empty;
            heroName.text = string.Empty;
            light.gameObject.SetActive(false);
            heroStar.spriteName = string.Empty;
            heroPositionState = HeroPositionState.Empty;
            heroHead.spriteName = "kong";
            foreach (var item2 in equipments)
            {
                item2.spriteName = "empty";
            }
            heroRank.spriteName = string.Empty;
            levelBack.gameObject.SetActive(false);
            city.spriteName = string.Empty;
            heroKind.spriteName = string.Empty;

            // Collects the heroes sitting on any seat, then lights this empty slot when at least
            // one owned hero is missing from that set, meaning there is a hero available to put
            // here.
            List<HeroData> hdlist = new List<HeroData>(Singleton<UserDataManager>.Instance.heroDataManager.heroDataList.Values);
            List<HeroData> hdlist2 = new List<HeroData>();
            foreach (var item2 in Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList)
            {
                if (item2.Value.mHeroData != null)
                {
                     hdlist2.Add(item2.Value.mHeroData);
                }
            }

            foreach (var hero in hdlist)
            {
                if (!hdlist2.Contains(hero))
                {
                    light.gameObject.SetActive(true);
                    break;
                }    
            }
        }
    }

    void SetSpriteFalse()
    {
        foreach (var item in equipmentTips)
        {
            if (item!=null)
            {
                item.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Fills the slot for a benched hero. isNotUsed becomes true and the equipment icons are
    /// cleared, because benched heroes show no gear.
    /// </summary>
    public void UpdateHero(HeroData hd)
    {
        heroData = hd;
        isNotUsed = true;
        SetSpriteFalse();
        foreach (var item in equipments)
        {
            item.spriteName = string.Empty;
        }
        if (heroData != null)
        {
            heroHead.spriteName = heroData.heroPro.tImgName;
            heroLevel.text = heroData.tLv.ToString();
            heroName.text = heroData.GetColorRGB()+heroData.heroPro.tName;
            heroRank.spriteName = heroData.heroPro.RankerTypeName;
            heroKind.spriteName = string.Empty;
            heroStar.spriteName = hd.StarImg;
            city.spriteName = heroData.heroPro.CountryName;
            heroKind.spriteName = heroData.heroPro.tColorTypeImg;
        }
        else
        {
            heroStar.spriteName = string.Empty;
            heroHead.spriteName = "kong";
        }
        // Decompose mode takes precedence over selection mode. Buttons are only switched on here;
        // SelectOrNot and FenjieOrNot switch them off across the list.
        if (SelectHeroManager.instance.isFenjie)
        {
            if (fenjieBtn!=null)
            {
                fenjieBtn.SetActive(true);
            }
            
        }
        else if (SelectHeroManager.instance.isChangeHero)
        {
            shangZhengBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows a seat that is not open yet: lock image, no hero details, no equipment.
    /// </summary>
    public void LockHero()
    {
        heroStar.spriteName = string.Empty;
        string gameobName = name;
        SetSpriteFalse();
        // Locked slots are named "zb" plus a seat number by SelectHeroManager; "zb4" parses to 4,
        // and the level that opens seat 4 is shown in the name label.
        if (gameobName.StartsWith("zb"))
        {
            int seatid = int.Parse(gameobName.Substring(2));
            int playerlevel = Singleton<UserDataManager>.Instance.downLoadDataManager.GetTroopOpenLv(seatid);
            heroName.text = playerlevel+"级后开启";
        }
        heroPositionState = HeroPositionState.Off;
        heroHead.spriteName = "suo";
        foreach (var item in equipments)
        {
            item.spriteName = string.Empty;
        }
        heroRank.spriteName = string.Empty;
        levelBack.gameObject.SetActive(false);
        city.spriteName = string.Empty;
        heroKind.spriteName = string.Empty;
    }

    /// <summary>
    /// A click on a filled slot plays the selection panel's tween backwards and opens the hero
    /// pop-up, registering it on the manager. A seated hero gets its seat data and a repositioned
    /// bag grid; a benched hero gets a view without the kit bag button.
    /// </summary>
    void OnClick()
    {
        if (heroPositionState == HeroPositionState.On)
        {
            UIPlayTween playTween = SelectHeroManager.instance.GetComponent<UIPlayTween>();
            playTween.Play(false);
            GameObject papPanel = PopViewManager.CreatePopPanel("Lobby/HeroPop");
            SelectHeroManager.instance.heroShowManager = papPanel.GetComponent<HeroShowManger>();
            if (!isNotUsed)
            {
                HeroShowManger manager= papPanel.GetComponent<HeroShowManger>();
                manager.guanJueId = guanJueId;
                manager.UpdateHero(seatData);

                UIGrid grid = manager.Bag.GetComponent<UIGrid>();
                grid.Reposition();
            }
            else
            {
                HeroShowManger manager = papPanel.GetComponent<HeroShowManger>();
                manager.UpdateHero(heroData);
                manager.KitBagBtn.SetActive(false);
                manager.IsUsedHero(false);
            }
        }
        else if(heroPositionState==HeroPositionState.Empty)
        {
            // For an empty seat, the hero tab is selected and choose-a-hero mode is turned on,
            // with the unequip button hidden. This seat is stored as the target that the next
            // ChangeTroop fills.
            Debuger.Log("kong");
            parent.wuJiangfuBtn.value = true;
            SelectHeroManager.instance.SelectOrNot(true);
            SelectHeroManager.instance.NoUseBtn.SetActive(false);
            SelectHeroManager.instance.ChangePosition = seatData;
        }
    }

}
