/*
 * Builds an animation's frame list from the atlas sprites whose names start with namePrefix, then
 * sorts it by name, descending when reverse is set. The matching list for each prefix is cached
 * per instance, so later rebuilds with the same prefix skip the atlas scan.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RankerAnimation : UISpriteAnimation {
  private Dictionary<string, List<string>> animationDic;

  public override void RebuildSpriteList() {
    if (mSprite == null) {
      mSprite = GetComponent<UISprite>();
    }

    if (animationDic == null) {
      animationDic = new Dictionary<string, List<string>>();
    }

    if (mSprite != null && mSprite.atlas != null) {
      // The cached list is the same object as mSpriteNames, so the sort below reorders the cache
      // in place. Each rebuild re-sorts it by the current reverse flag.
      if (animationDic.ContainsKey(namePrefix)) {
        mSpriteNames = animationDic[namePrefix];

      } else {
        List<UISpriteData> sprites = mSprite.atlas.spriteList;
        List<string> names = new List<string>();

        for (int i = 0, imax = sprites.Count; i < imax; ++i) {
          UISpriteData sprite = sprites[i];
          // An empty or null prefix takes every sprite in the atlas.
          if (string.IsNullOrEmpty(namePrefix) || sprite.name.StartsWith(namePrefix)) {
            names.Add(sprite.name);
          }
        }

        mSpriteNames = names;
        animationDic.Add(namePrefix, names);
      }

      if (reverse) {
        mSpriteNames.Sort((string a,string b) => b.CompareTo(a));
      } else {
        mSpriteNames.Sort();
      }
    }
  }
}
