/*
 * Maps each sprite name to the UIAtlas that contains it, so callers can set a UISprite by name
 * alone. The map is built lazily on the first SetSprite call from every atlas in atlasList.
 * Instance takes the component straight from the prefab returned by Resources.Load and does not
 * instantiate it into the scene.
 */
using System.Collections.Generic;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

public class KitBagAtlasManager : MonoBehaviour
{
    public UIAtlas[] atlasList;
    /// <summary>
    /// Sprite name to owning atlas; stays null until Init fills it.
    /// </summary>
    private Dictionary<string, UIAtlas> spriteDataList;
    private static KitBagAtlasManager instance;

   public static KitBagAtlasManager Instance
    {
        get
        {
            if (instance==null)
            {
                GameObject go = Resources.Load("Common/KitBagManager") as GameObject;
                instance = go.GetComponent<KitBagAtlasManager>();
            }
            return instance;
        }

    }

   void Init()
   { 
       if (spriteDataList==null)
       {
           spriteDataList = new Dictionary<string, UIAtlas>();
           for (int i = 0; i < atlasList.Length; i++)
           {
              List<UISpriteData> list=atlasList[i].spriteList;
              for (int j = 0; j < list.Count; j++)
              {
                  // On a duplicate name the atlas that comes first in atlasList keeps the entry;
                  // later atlases are only logged.
                  if (spriteDataList.ContainsKey(list[j].name))
                  {
                      Debuger.LogError(" sprite already exists ! sprite name : " + list[j].name + " in atlas : " + spriteDataList[list[j].name].name + " current atlas " + atlasList[i].name);                  
                  }
                  else
                  {
                      spriteDataList.Add(list[j].name, atlasList[i]);
                  }
              }
           
           }
       }
   }

   public void SetSprite(UISprite sprite, string spriteName)
   {
       // Init is skipped once the map exists, so the atlases are scanned only once.
       if (spriteDataList==null)
       {
           Init();
       }
       if (spriteDataList.ContainsKey(spriteName))
       {
           sprite.spriteName = spriteName;
           sprite.atlas = spriteDataList[spriteName];
       }
       else
       {
           // An unknown name blanks the sprite name but leaves the sprite's current atlas
           // assigned.
           sprite.spriteName =string.Empty;
           Debuger.LogError("sprite not found : " + spriteName);
       }
   }

 

}
