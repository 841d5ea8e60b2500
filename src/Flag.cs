/*
 * Marks a spot on the map: one Init overload sets a colour and a letter, the other sets a portrait
 * and a colour-type background.
 */
using UnityEngine;

public class Flag : MonoBehaviour {
    public UISprite colorSprite;
    public UILabel label;

    public UISprite portraitSprite;
    public UISprite backSprite;

    // Start is called before the first frame update
    void Start() {
        
    }
    public void Init(Color color, string name) {
        colorSprite.color = color;
        // For example, " ann" gives "a". An empty or all-space name makes Substring throw.
        label.text = name.Trim().Substring(0, 1);
    }
    public void Init(HeroData heroData) {
        portraitSprite.spriteName = heroData.GetImg();
        backSprite.spriteName = heroData.heroPro.tColorTypeImg;
    }
}
