/*
 * One hero display slot. ShowHero reloads the texture into both widgets only when the hero
 * changes, raises them to depths 9 and 8, and tweens the slot in. HideHero drops them to 5 and 4
 * and tweens it back, so a shown slot always draws over a hidden one.
 */
using UnityEngine;

public class SelectInitHeroTex : MonoBehaviour {

	public bool isShow;
	public UITexture heroTex;
	public UITexture heroTexBlack;
	private TweenPosition tweenPosition;
    private HeroPro heroPro;

	// Use this for initialization

	public void Awake()
	{
		tweenPosition = GetComponent<TweenPosition>();
	}

    public void ShowHero(HeroPro heroPro)
    {
        if (this.heroPro != heroPro)
        {
            this.heroPro = heroPro;
            Texture tex = Resources.Load("HeroTex/" + heroPro.GetImg()) as Texture;
            heroTex.mainTexture = tex;
            heroTexBlack.mainTexture = tex;
        }
		isShow = true;
        heroTex.depth = 9;
        heroTexBlack.depth = 8;
		tweenPosition.PlayForward();
	}

	public void HideHero()
	{
		isShow = false;
		heroTex.depth = 5;
		heroTexBlack.depth = 4;
		tweenPosition.PlayReverse();
	}

	void Start ()
	{

	}
	
	void Update () 
	{
	
	}
}
