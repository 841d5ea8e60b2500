/*
 * Lays out several hero portraits side by side in one fixed 360-unit strip, each a HeroTexAnim
 * cropped around the hero's head. Init grows a pool of cloned prefabs to the list size, fills the
 * first N, hides the rest and centers the whole strip. PlayBeHit starts every entry's tint, and
 * Back pushes all entries behind other widgets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class MutiTexManager : MonoBehaviour
{
    public UITexture texturePrefab;
    public List<HeroTexAnim> heroTexList;
    public UISprite splitSprite;
    public int offsetWidth = 3;
    private int texWidth = 360;
    public void Init(List<HeroFighting> heroFightingList)
    {
        gameObject.SetActive(true);

        int mutiCount = heroFightingList.Count;
        int width = 0;

        if (heroTexList == null)
        {
            heroTexList = new List<HeroTexAnim>();
        }
        //将贴图克隆到数目够用
        for (int i = heroTexList.Count; i < mutiCount; i++)
        {
            // The pool only grows; extra entries left from an earlier, larger group are hidden
            // below rather than destroyed.
            GameObject texture = GameObject.Instantiate(texturePrefab.gameObject) as GameObject;
            texture.transform.parent = transform;
            texture.transform.localPosition = Vector3.zero;
            texture.transform.localScale = Vector3.one;
            HeroTexAnim heroTexAnim = texture.GetComponent<HeroTexAnim>();
            heroTexList.Add(heroTexAnim);
        }

        for (int i = 0; i < heroTexList.Count; i++)
        {
            if (i < mutiCount)
            {
                Texture texture = null;

                if (FightingManager.Instance.textureList.ContainsKey(heroFightingList[i].heroData.GetImg()))
                {
                    texture = FightingManager.Instance.textureList[heroFightingList[i].heroData.GetImg()];
                }
                else
                {
                    // A texture missing from Resources is logged and not cached, so each later
                    // Init tries the load again.
                    texture = Resources.Load("HeroTex/" + heroFightingList[i].heroData.GetImg()) as Texture;
                    if (texture != null)
                    {
                        FightingManager.Instance.textureList.Add(heroFightingList[i].heroData.GetImg(), texture);
                    }
                    else
                    {
                        Debuger.LogError("HeroTex not found ! heroTex name :" + heroFightingList[i].heroData.GetImg());
                    }
                }

                // Each entry gets an equal share; e.g. 3 heroes give width 120, placed at x 0, 123
                // and 246 with the 3-unit gap.
                width = texWidth / mutiCount;
                HeroPro heroPro = heroFightingList[i].heroData.heroPro;

                heroTexList[i].gameObject.SetActive(true);
                heroTexList[i].transform.localPosition = new Vector3((width + offsetWidth) * 1.0f * i, 0, 0);
                heroTexList[i].transform.localRotation = Quaternion.identity;
                heroTexList[i].Reset(heroFightingList.Count, texture, heroPro.tHeadPixelX, width);
            }
            else
            {
                heroTexList[i].gameObject.SetActive(false);
            }
        }

        splitSprite.gameObject.SetActive(true);
        splitSprite.depth = 4;
        splitSprite.transform.localPosition = new Vector3(-(width + offsetWidth) * 0.5f, 0, 0);
        // Shifting the strip by half its span centers it: for 3 heroes, -(2)*123*0.5 = -123, so
        // centers land at -123, 0 and 123. An empty list hides every entry and leaves width 0.
        transform.localPosition = new Vector3(-(mutiCount - 1) * (width + offsetWidth) * 0.5f, 0, 0);
        if (heroFightingList.Count == 1)
        {
            splitSprite.gameObject.SetActive(false);
            heroTexList[0].splitLineSprite.gameObject.SetActive(false);
        }
    }

    public void PlayBeHit()
    {
        foreach (HeroTexAnim anim in heroTexList)
        {
            anim.Play();
        }
    }

    public void Back()
    {
        foreach (HeroTexAnim anim in heroTexList)
        {
            // Depths 0 and 1 put the strip behind the single texture's depth 3 so that view draws
            // on top.
            anim.texture.depth = 0;
            anim.splitLineSprite.depth = 1;
        }
        splitSprite.depth = 1;
    }
}
