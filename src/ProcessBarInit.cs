/*
 * Draws a two-layer progress bar: the upgrade and current sprites are clipped horizontally to
 * their fraction of maxValue, and the label shows the text. The overloads add an icon and an
 * upgrade-delta suffix.
 */
using UnityEngine;

public class ProcessBarInit : MonoBehaviour 
{
	public UISprite upgradeSprite;
	public UISprite currentSprite;
	public UILabel infoLabel;
	public UISprite showSprite;
	public UISprite clockSprite;
	// Use this for initialization
	void Start () 
	{
	
	}

	public void InitUpgrade(int maxValue, int upgradeValue, int currentValue, string textureName, string info)
	{
		// Appends the current value in white and the gain in green using NGUI colour tags; e.g.
		// current 40 and upgrade 55 append + 15.
		string addInfo = info + "[FFFFFF]" + currentValue + "[00FF00] + " + (upgradeValue - currentValue);
		Init(maxValue, upgradeValue, currentValue, textureName, addInfo);
	}

	public void Init(int maxValue, int upgradeValue, int currentValue, string textureName, string info)
	{
		Init(maxValue, upgradeValue, currentValue, info);
		showSprite.spriteName = textureName;
	}

	public void Init(int maxValue, int upgradeValue, int currentValue,string info)
	{
		// Width is value over maxValue in floats, so an upgradeValue of 0 hides the upgrade layer,
		// and a maxValue of 0 gives an infinite or NaN width.
		upgradeSprite.drawRegion = new Vector4(0.0f, 0.0f, (float)upgradeValue / (float)maxValue, 1.0f);
		currentSprite.drawRegion = new Vector4(0.0f, 0.0f, (float)currentValue / (float)maxValue, 1.0f);
		upgradeSprite.Update();
		currentSprite.Update();
		infoLabel.text = info;
	}
}
