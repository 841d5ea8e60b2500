using UnityEngine;
/// <summary>
/// 英雄信息管理类
/// </summary>
public class heroInformation : MonoBehaviour 
{
    /// <summary>
    /// 管理者
    /// </summary>
    public IllustrationManage manager;
    /// <summary>
    /// 英雄属性
    /// </summary>
    private HeroPro data;
    /// <summary>
    /// 英雄照片
    /// </summary>
    public UITexture heroPic;
    /// <summary>
    /// 英雄底座
    /// </summary>
    public UITexture heroColor;
    /// <summary>
    /// 英雄框
    /// </summary>
    public UITexture heroBack;
    /// <summary>
    /// 英雄背景
    /// </summary>
    public UISprite heroKind;
    /// <summary>
    /// 英雄名字
    /// </summary>
    public UILabel heroName;
    /// <summary>
    /// 品阶
    /// </summary>
    public UISprite heroPinzhi;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public GameObject CloseBtn;
    #region 属性
    /// <summary>
    /// 武力
    /// </summary>
    public UILabel wuli;
    /// <summary>
    /// 体质
    /// </summary>
    public UILabel tizhi;
    /// <summary>
    /// 护甲
    /// </summary>
    public UILabel hujia;
    /// <summary>
    /// 攻击
    /// </summary>
    public UILabel gongji;
    /// <summary>
    /// 生命
    /// </summary>
    public UILabel shengming;
    /// <summary>
    /// 防御
    /// </summary>
    public UILabel fangyu;
    /// <summary>
    /// 统帅
    /// </summary>
    public UILabel tongshuai;
    /// <summary>
    /// 暴击
    /// </summary>
    public UILabel baoji;
    /// <summary>
    /// 闪避
    /// </summary>
    public UILabel shanbi;
    /// <summary>
    /// 命中
    /// </summary>
    public UILabel mingzhong;
    /// <summary>
    /// 攻击速度
    /// </summary>
    public UILabel gongjisudu;
    /// <summary>
    /// 技能暴击
    /// </summary>
    public UILabel jinengboaji;
    /// <summary>
    /// 格挡
    /// </summary>
    public UILabel gedang;
    /// <summary>
    /// 减伤
    /// </summary>
    public UILabel jianshang;
    /// <summary>
    /// 反伤
    /// </summary>
    public UILabel fanshang;
    /// <summary>
    /// 技能图
    /// </summary>
    public UISprite SkillPic;
    /// <summary>
    /// 技能名字
    /// </summary>
    public UILabel SkillName;
    /// <summary>
    /// 技能信息
    /// </summary>
    public UILabel SkillInf;
    #endregion
    /// <summary>
    /// 变色表格
    /// </summary>
    public UIGrid grid;
    /// <summary>
    /// 变色预设
    /// </summary>
    public GameObject prefab;
    /// <summary>
    /// 星星表格
    /// </summary>
    public UIGrid xingxingGrid;
    /// <summary>
    /// 星星预设
    /// </summary>
    public GameObject xingPrefab;
    /// <summary>
    /// 星星数组
    /// </summary>
    public UISprite[] xingList;
    /// <summary>
    /// 增加按钮
    /// </summary>
    public UISprite AddBtn;
    /// <summary>
    /// 减少按钮
    /// </summary>
    public UISprite MinBtn;
    /// <summary>
    /// 星级
    /// </summary>
    public int star;
    /// <summary>
    /// 是否未开启
    /// </summary>
    public bool isNotOpen;
    void Start()
    {
        UIEventListener.Get(CloseBtn).onClick = Close;
        UIEventListener.Get(AddBtn.gameObject).onClick = Add;
        UIEventListener.Get(MinBtn.gameObject).onClick = Min;
        UIEventListener.Get(heroBack.gameObject).onClick = HeroClick;
        InitColor();
        InitSkill();
    }
    /// <summary>
    /// 点击英雄时突出英雄说话信息
    /// </summary>
    /// <param name="go"></param>
    void HeroClick(GameObject go)
    {
      
        AudioManager.Instance.HeroSpeak(data);
    }
    /// <summary>
    /// 降低星级
    /// </summary>
    /// <param name="go"></param>
    void Min(GameObject go)
    {
        if (star > 0)
        {
            star--;
            SelectStar(star);
        }
    }
    /// <summary>
    /// 增加星级
    /// </summary>
    /// <param name="go"></param>
    void Add(GameObject go)
    {
        if (star < 6)
        {
            star++;
            SelectStar(star);
        }
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="go"></param>
    void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
        manager.gameObject.SetActive(true);

    }
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="pro"></param>
    public void Init(HeroPro pro)
    {
        data = pro;
        heroPinzhi.spriteName = pro.JiaJi;
        heroKind.spriteName = data.RankerTypeName;
        heroPic.mainTexture = Resources.Load("HeroTex/" + data.tImgName.Trim()) as Texture;
        heroBack.mainTexture = Resources.Load("HeroTex/gai0" + data.HeroBorderImg) as Texture;
        heroName.text = data.GetName();
        heroColor.mainTexture = Resources.Load("HeroTex/0" + data.HeroBorderImg) as Texture;
        GetAdditionData();
    }
    /// <summary>
    /// 获取属性数据
    /// </summary>
    public void GetAdditionData()
    {
        AdditionData addData = data.GetAdditionData(star);
        wuli.text = "武力成长:" + addData.atkGrowUp;
        tizhi.text = "体质成长:" + addData.hpGrowUp;
        hujia.text = "护甲成长:" + addData.defendGrowUp;

        gongji.text = "攻击力:" + addData.atk;
        shengming.text = "生命值:" + addData.hp;
        fangyu.text = "防御值:" + addData.defend;
        tongshuai.text = "统帅:" + addData.leader;
        baoji.text = "暴击:" + addData.critRate;

        shanbi.text = "闪避:" + addData.avoidRate;
        mingzhong.text = "命中:" + addData.hitRate;
        gongjisudu.text = "攻击速度:" + addData.atkSort;
        gedang.text = "格挡:" + addData.blockRateRate;
        jianshang.text = "减伤:" + addData.minHurt;
        jinengboaji.text = "技能暴击:" + addData.skillCritRate;
        fanshang.text = "反伤:" + addData.turnAtkRate;

    }
    /// <summary>
    /// 初始化技能
    /// </summary>
    void InitSkill()
    {
        SkillPic.spriteName = data.mSkillPro.tImg;
        SkillName.text = data.mSkillPro.tSkillName;
        SkillInf.text = data.mSkillPro.tDesc;
    }
    /// <summary>
    /// 初始化颜色
    /// </summary>
    void InitColor()
    {
        foreach (var item in data.mHeroNamePro.mHeroProList)
        {
            GameObject obj = NGUITools.AddChild(grid.gameObject,prefab);
            IllustrationSelectHero heroObj = obj.GetComponent<IllustrationSelectHero>();
            heroObj.Init(item);
            heroObj.manager = this;
            if (isNotOpen)
            {
                heroObj.heroPic.spriteName = "wenhao";
            }

        }
    }
    /// <summary>
    /// 设置星级
    /// </summary>
    /// <param name="num"></param>
    public void SelectStar(int num)
    {
        star = num;
        foreach (Transform obj in xingxingGrid.transform)
        {
            Destroy(obj.gameObject);
        }
        for (int i = 0; i < num; i++)
        {
            NGUITools.AddChild(xingxingGrid.gameObject,xingPrefab);
        }

        for (int i = 0; i < xingList.Length; i++)
        {
            if (i + 1 <= num)
            {
                xingList[i].spriteName = "xinxin";
            }
            else
            {
                xingList[i].spriteName = "xinxindiban";
            }
        }
        xingxingGrid.repositionNow = true;
        GetAdditionData();
    }

}
