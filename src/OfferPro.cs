/*
 * Goods offer by table type, id and count; the constructor leaves mCard unset.
 */
using UnityEngine;

public class OfferPro
{
	public TableType tTableType;
	public int tGoodsId;
	public int tNum;
	public ICard mCard;

	public OfferPro(TableType tableType, int goodsId, int num)
	{
		tTableType = tableType;
		tGoodsId = goodsId;
		tNum = num;
	}
}
