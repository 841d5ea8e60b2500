/*
 * Shows one evolve material slot, with its icon, background and owned/needed count, and routes
 * clicks to the matching picker. Each Init overload fills the sprites from a different data source
 * and records the flags and data that OnClick reads later. Equipment data goes to
 * equipment_Evolve.ShowStep2, hero offers go to ShowHeroList and item offers go to ShowEquipList.
 */
using UnityEngine;

public class EvolvePosition : MonoBehaviour
{
    public UISprite pic;//显示突破材料的背景
    public UISprite head;//显示突破材料的头像
    public UILabel laber;//显示突破材料的进展数
    public bool isHero;//判断是否是武将的标志
    public bool isEquip;//判断是否是装备的标志
    public HeroEvolveManager heroEvolveManager;//武将突破管理器
    public HeroOfferShowData heroOfferShowData;//需求显示数据
    public Equipment_Evolve equipment_Evolve;//装备突破管理器
    public EquipTurnShowData equipTurnShowData;//装备显示数据

    public string Get02Name(HeroColorPro i) //获得2号背景名称
    {
        return i.mCommonColorTypePro.tBgSpriteName2;
    }
    public void Init(EquipTurnShowData data)//装备宝物初始化过程
    {
        equipTurnShowData = data;
        KitBagAtlasManager.Instance.SetSprite(pic, data.offerPro.mCard.GetImg());
        pic.spriteName = data.offerPro.mCard.GetImg();
        head.spriteName = string.Empty;
        isEquip = true;
        laber.text = data.tOwnNum + "/" + data.offerPro.tNum;
    }
    public void Init(HeroOfferShowData data)//武将神兵初始化
    {
        if (data.mSelectHeroDataList != null)//填充已选武将列表
        {
            // The manager's list is cleared and refilled with the keys of mSelectHeroDataList, so
            // it mirrors the current selection; with a null list it is left as it was.
            heroEvolveManager.list.Clear();
            foreach (var i in data.mSelectHeroDataList)
            {
                heroEvolveManager.list.Add(i.Key);
            }
        }
        heroOfferShowData = data;
        if (data.mCard.GetTableType() == TableType.TABLE_TYPE_NORMA_ITEM)//区分宝物
        {
            isHero = false;

            KitBagAtlasManager.Instance.SetSprite(pic, data.mCard.GetImg());
            pic.spriteName = data.mCard.GetImg();
            head.spriteName = string.Empty;


        }
        else if (data.mCard.GetTableType() == TableType.TABLE_TYPE_HERO)//区分武将
        {
            isHero = true;
            head.spriteName = data.mCard.GetImg();
			pic.spriteName = (data.mCard as HeroData).heroPro.tColorTypeImg;
		}
        // Shortfalls use NGUI colour markup: 2 owned of 5 needed gives "[FF0000]2[-]/5", with only
        // the owned count in red, while 5 of 5 prints plain "5/5".
        if (data.mNowNum >= data.mCostNum)//决定文字显示的颜色
        {
            
            laber.text = data.mNowNum + "/" + data.mCostNum;
        }
        else
        {
            laber.text = "[FF0000]" + data.mNowNum + "[-]/" + data.mCostNum;
        }
        pic.Update();
        head.Update();
    }
    private void OnClick()
    {
        if (isEquip && equipTurnShowData != null)//对装备响应
        {
            equipment_Evolve.ShowStep2(equipTurnShowData);
            return;
        }
        if (heroOfferShowData != null)
        {
            if (isHero == true)//对武将响应
            {
                heroEvolveManager.ShowHeroList(heroOfferShowData);
            }
            else//对宝物响应
            {
                heroEvolveManager.ShowEquipList(heroOfferShowData);
            }
        }
    }

    internal void Init(EquipData equipData)//装备强化的决定等级的显示
    {
        KitBagAtlasManager.Instance.SetSprite(pic, equipData.mEquipPro.GetImg());
        pic.spriteName = equipData.mEquipPro.GetImg();
        head.spriteName = string.Empty;
        // This overload leaves isEquip, isHero and the stored show data untouched, so OnClick
        // still acts on whatever an earlier Init set.
        laber.text = equipData.tLv + "级";
    }

}
