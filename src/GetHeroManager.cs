/*
 * Shows a pop-up for a hero that was obtained or promoted, with the portrait, border textures,
 * name and star row. One Init overload takes a chip item, one takes a hero's base data, and two
 * add promotion details, rebuilding the star grid from a count. Tapping the background closes the
 * pop-up, and a halo sprite spins every frame.
 */
using UnityEngine;

public class GetHeroManager : MonoBehaviour
{
    public UISprite heroKind;//英雄的种类
    public UITexture heroPic;//英雄图片
    public UITexture heroBack;//后面图片
    public UITexture heroColor;//品质颜色小图
    public UILabel heroName;//系将名称
    public UISprite splash;//光环
    public UITexture back;//背景
    public UILabel title;//标题
    public GameObject xingxing;//英雄星级
    public UIGrid grid;//英雄星级父对象 

    public UISprite heroPingzhi;//英雄评级

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(back.gameObject).onClick = Close;
        // Takes the next free panel depth so the pop-up draws above panels that are already open.
        gameObject.GetComponent<UIPanel>().depth = UIPanel.nextUnusedDepth;
    }

    void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
    }
    public void Init(ItemData itData)
    {
        HeroPro data = itData.mItemPro.mHeroPro;
        heroKind.spriteName = data.RankerTypeName;
        heroPingzhi.spriteName = data.JiaJi;
        // Textures are loaded by path under HeroTex; with a border image value of 3, the paths are
        // "HeroTex/gai03" for the colour badge and "HeroTex/03" for the backing.
        heroPic.mainTexture = Resources.Load("HeroTex/" + data.tImgName.Trim()) as Texture;
        heroColor.mainTexture = Resources.Load("HeroTex/gai0" + data.HeroBorderImg) as Texture;
        heroName.text = data.GetName();

        heroBack.mainTexture = Resources.Load("HeroTex/0" + data.HeroBorderImg) as Texture;
    }
    void Update()
    {
        // Turns the halo 20 degrees per second clockwise around z, scaled by frame time so speed
        // does not depend on frame rate.
        this.splash.gameObject.transform.Rotate(new Vector3(0, 0, -20 * Time.deltaTime));
    }
    public void Init(HeroPro data)
    {
        heroKind.spriteName = data.RankerTypeName;
        heroPingzhi.spriteName = data.JiaJi;
        heroPic.mainTexture = Resources.Load("HeroTex/" + data.tImgName.Trim()) as Texture;
        heroColor.mainTexture = Resources.Load("HeroTex/gai0" + data.HeroBorderImg) as Texture;
        heroName.text = data.GetName();

        heroBack.mainTexture = Resources.Load("HeroTex/0" + data.HeroBorderImg) as Texture;
    }

    internal void Init(HeroData heroData)
    {
        HeroPro data = heroData.heroPro;
        Init(data);
        // The promotion view also replaces the title and the background texture.
        title.text = "进阶成功";
        back.mainTexture = Resources.Load("HeroTex/zisediban") as Texture;
        //原有的星星全部删除
        foreach (Transform t in grid.transform)
        {
            // Destroying while enumerating the children works because Unity defers the actual
            // removal until later in the frame.
            GameObject.Destroy(t.gameObject);
        }
        //获取英雄新的军衔
        int newStar = heroData.mOfficerStarPro != null ? heroData.mOfficerStarPro.tId : 0;
        //根据新的军衔数量添加星星
        for (int i = 0; i < newStar; i++)
        {
            NGUITools.AddChild(grid.gameObject, xingxing);
        }
        // Asks the grid to lay out the new stars.
        grid.repositionNow = true;
    }

    internal void Init(HeroPro heroPro, int p)
    {
        //用于表现角色升军衔
        Init(heroPro);


        //刷新星级方法

        foreach (Transform t in grid.transform)
        {
            GameObject.Destroy(t.gameObject);
        }

        // Star count comes straight from the caller.
        int newStar = p;//获取英雄新的军衔
        for (int i = 0; i < newStar; i++)
        {
            NGUITools.AddChild(grid.gameObject, xingxing);
        }
        grid.repositionNow = true;
    }
}
