/*
 * One portrait slot that shows either a single hero texture or a group strip through
 * mutiTexManager, sliding in and out with a child tweener. Init loads the hero image from
 * FightingManager's shared texture cache and fills the cache from Resources on a miss. Hide
 * reverses the tween and lowers depths so the other slot draws on top. Hits play either an
 * animator clip or a progress-bar sweep followed by the group's red tint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroTexShow : MonoBehaviour
{
    public UITexture texture;
    public MutiTexManager mutiTexManager;
    public UISprite nameBackgroundSprite;
    public UILabel nameLabel;
    private UITweener tweener;
    public HeroFighting heroFighting;
    /// <summary>
    /// Marks which of the manager's two slots is current.
    /// </summary>
    public bool isShow = false;
    public UIProgressBar beHitedSprite;
    private Animator animator;
    private bool isBeHited = false;
    private float fillValue;
    void Awake()
    {
        isShow = false;
        isBeHited = false;
        beHitedSprite.alpha = 0;
        beHitedSprite.value = 0;
        tweener = GetComponentInChildren<UITweener>();
        animator = GetComponent<Animator>();
    }

    public void Init(HeroFighting heroFighting)
    {
        isShow = true;

        texture.gameObject.SetActive(true);
        mutiTexManager.gameObject.SetActive(false);
        texture.color = Color.white;

        this.heroFighting = heroFighting;

        mutiTexManager.Back();

        // The cache key is the hero's image name; if Resources has no such texture, the previous
        // mainTexture stays and nothing is cached.
        if (FightingManager.Instance.textureList.ContainsKey(heroFighting.heroData.GetImg()))
        {
            texture.mainTexture = FightingManager.Instance.textureList[heroFighting.heroData.GetImg()];
        }
        else
        {
            Texture texture = Resources.Load("HeroTex/" + heroFighting.heroData.GetImg()) as Texture;
            if (texture != null)
            {
                this.texture.mainTexture = texture;
                FightingManager.Instance.textureList.Add(heroFighting.heroData.GetImg(), texture);
            }
        }
        texture.depth = 3;

        nameLabel.gameObject.SetActive(true);
        nameLabel.text = heroFighting.heroData.heroPro.tName.Trim();
        nameLabel.depth = 6;
        tweener.PlayForward();
    }

    public void Init(List<HeroFighting> heroFightingList)
    {
        mutiTexManager.gameObject.SetActive(true);
        mutiTexManager.Init(heroFightingList);
        texture.gameObject.SetActive(false);
        isShow = true;
        texture.gameObject.SetActive(false);
        // Cleared so Hide can recognise group mode and so the manager never treats a group as an
        // already shown single hero.
        heroFighting = null;
        tweener.PlayForward();
        nameLabel.gameObject.SetActive(false);
    }

    public void Hide()
    {
        isShow = false;
        texture.depth = 0;
        if (heroFighting == null)
        {
            mutiTexManager.Back();
        }
        nameLabel.depth = 2;
        tweener.PlayReverse();
        heroFighting = null;
        texture.color = Color.white;
    }

    /// <summary>
    /// 主角被受击
    /// </summary>
    public void BeHited()
    {
        animator.enabled = true;
        animator.Play("TexBehited");
    }

    public  IEnumerator  SkillBeHited()
    {
        isBeHited = true;
        // Restarts the sweep from empty and fully opaque; Update then grows it, and the group tint
        // starts 0.3 s later.
        fillValue = 0;
        beHitedSprite.alpha = 1;
        beHitedSprite.value = 0;
        yield return new WaitForSeconds(0.3f);
        mutiTexManager.PlayBeHit();
    }

    void Update()
    {
        if (isBeHited)
        {
            if (fillValue < 1)
            {
                // At 10 per second the bar fills in about 0.1 s, then fades at 15 alpha per second
                // and is gone in about 0.07 s, when the sweep stops.
                fillValue += 10 * Time.deltaTime;
                beHitedSprite.value = fillValue;
                beHitedSprite.ForceUpdate();
            }
            else
            {
                beHitedSprite.alpha -= 15 * Time.deltaTime;
                beHitedSprite.value = 1;
                beHitedSprite.ForceUpdate();
                if (beHitedSprite.alpha <= 0)
                {
                    isBeHited = false;
                }
            }
        }
    }
}
