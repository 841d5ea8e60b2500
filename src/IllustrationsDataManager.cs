/*
 * Builds the hero illustration book: one entry per hero name, held both in a flat dictionary keyed
 * by name id and in per-country groups. Both views share the same entry objects, so opening an
 * entry updates both. InitIllustrationsData rebuilds everything from the name table with each
 * shown entry closed. It then reads the server's list of unlocked names through
 * ChangeIllustrationsData, which opens them and creates entries for names not yet present.
 */
using System.Collections.Generic;

/// <summary>
/// tIsOpen is 0 for locked and 1 for unlocked.
/// </summary>
public class IllustrationsData
{
    public int tHeroNameProId;
    public int tIsOpen;
    public HeroNamePro mHeroNamePro;
}


public class IllustrationsDataByCountry
{
    public CountryPro mCountryPro;
    public Dictionary<int, IllustrationsData> mIllustrationsDataDic = new Dictionary<int, IllustrationsData>();
}

public class IllustrationsDataManager
{
    //以武将姓名为key
    public Dictionary<int, IllustrationsData> mIllustrationsDataDic = new Dictionary<int, IllustrationsData>();
    public Dictionary<CountryTypeEnum, IllustrationsDataByCountry> mIllustrationsDataByCountryDic = new Dictionary<CountryTypeEnum, IllustrationsDataByCountry>();

    public void InitIllustrationsData(System.IO.BinaryReader br)
    {
        mIllustrationsDataByCountryDic.Clear();
        mIllustrationsDataDic.Clear();

        // Names whose tIsIllustrationsShow is 0 are left out here, though the server list can
        // still add them.
        foreach (HeroNamePro heroNamePro in Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroNameProList.Values )
        {
            if(heroNamePro.tIsIllustrationsShow == 0)
            {
                continue;
            }
            if(!mIllustrationsDataDic.ContainsKey(heroNamePro.tId) )
            {
                IllustrationsData illustrationsData = new IllustrationsData();
                illustrationsData.mHeroNamePro = heroNamePro;
                illustrationsData.tHeroNameProId = heroNamePro.tId;
                illustrationsData.tIsOpen = 0;

                //找到武将国家
                CountryTypeEnum countryType;
                // A name's country comes from its first hero row; a name without rows is logged
                // and filed under COUNTRY_TYPE_WEI.
                if(illustrationsData.mHeroNamePro.mHeroProList.Count > 0)
                {
                    countryType = illustrationsData.mHeroNamePro.mHeroProList[0].tCountryID;
                }
                else
                {
                    Debuger.LogError("InitIllustrationsData countryId not found, proId = " + heroNamePro.tId);
                    countryType = CountryTypeEnum.COUNTRY_TYPE_WEI;
                }

                //加入国家武将信息
                IllustrationsDataByCountry countryIllustrationsData;
                if(mIllustrationsDataByCountryDic.ContainsKey(countryType) )
                {
                    countryIllustrationsData = mIllustrationsDataByCountryDic[countryType];
                }
                else
                {
                    countryIllustrationsData = new IllustrationsDataByCountry();
                    // The country row is read by indexer, so a country missing from the table
                    // throws.
                    countryIllustrationsData.mCountryPro = 
                        Singleton<UserDataManager>.Instance.downLoadDataManager.mCountryProList[countryType];
                    mIllustrationsDataByCountryDic[countryType] = countryIllustrationsData;
                }

                //武将信息加入总表和按国家分表，这里同一个国家
                mIllustrationsDataDic[heroNamePro.tId] = illustrationsData;
                countryIllustrationsData.mIllustrationsDataDic[heroNamePro.tId] = illustrationsData;
            }
        }
        // Server unlocks are applied after the closed table exists, so known names are simply
        // switched open.
        ChangeIllustrationsData(br);
    }

    public void ChangeIllustrationsData(System.IO.BinaryReader br)
    {
        // The stream holds a count followed by that many Int32 name ids.
        int heroCount = br.ReadInt32();
        for (int i = 0; i < heroCount; ++i )
        {
            int heroProId = br.ReadInt32();
            IllustrationsData illustrationsData = null;
            //将服务器数据
            if(!mIllustrationsDataDic.ContainsKey(heroProId) )
            {
                // An id outside the shown set gets a new entry, filed by country the same way as
                // in InitIllustrationsData; the id must exist in the name table.
                illustrationsData = new IllustrationsData();
                illustrationsData.tHeroNameProId = heroProId;
                illustrationsData.mHeroNamePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroNameProList[heroProId];
                mIllustrationsDataDic[illustrationsData.tHeroNameProId] = illustrationsData;
                illustrationsData.tIsOpen = 1;


                //武将信息加入总表和按国家分表，这里同一个国家
                CountryTypeEnum countryType = illustrationsData.mHeroNamePro.mHeroProList.Count > 0 ? illustrationsData.mHeroNamePro.mHeroProList[0].tCountryID : CountryTypeEnum.COUNTRY_TYPE_WEI;
                IllustrationsDataByCountry countryIllustrationsData;
                if(!mIllustrationsDataByCountryDic.ContainsKey(countryType) )
                {
                    countryIllustrationsData = new IllustrationsDataByCountry();
                    countryIllustrationsData.mCountryPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mCountryProList[countryType];
                    countryIllustrationsData.mIllustrationsDataDic[heroProId] = illustrationsData;
                    mIllustrationsDataByCountryDic[countryType] = countryIllustrationsData;
                }
                else
                {
                    countryIllustrationsData = mIllustrationsDataByCountryDic[countryType];
                }

                //武将信息加入总表和按国家分表，这里同一个国家
                countryIllustrationsData.mIllustrationsDataDic[heroProId] = illustrationsData;

            }
            else
            {
                illustrationsData = mIllustrationsDataDic[heroProId];
            }
            // Existing entries are opened in place, so an id repeated in the stream has no further
            // effect.
            illustrationsData.tIsOpen = 1;
        }
    }


}
