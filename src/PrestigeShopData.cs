/*
 * Pairs a prestige shop row with its bought count.
 */
using UnityEngine;

public class PrestigeShopData {
	public PrestigeShopPro mPrestigeShopPro;
	public int tBuyNum;
}
