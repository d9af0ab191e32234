/*
 * Builds the shop catalogue and the index tables the caller reads. InitShopItem first fills every
 * slot with -1 sentinels, then lets SetShopItem overwrite fixed slots, then scans for filled
 * slots. Each filled slot is entered into a BuyID-to-slot map and a compact list of filled slots.
 * SetData runs this once when XML is not used and copies all four references into the
 * ShopItemInfo.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class ShopDataInfoInner
{
	public ShopItemContent[] ShopItemContentArr;
	public int MaxShopItemNum;
	public int[] ShopItemNumArr;
	public int[] ShopItemIDDict;
	public bool Inited;
	public ShopDataInfoInner()
	{
		MaxShopItemNum = 100;
	}


	public virtual void SetData(bool usexml, ShopItemInfo cinfo)
	{
		if (!usexml && !this.Inited)
		{
			InitShopItem();
			this.Inited = true;
		}
		cinfo.ShopItemContentArr = this.ShopItemContentArr;
		cinfo.MaxShopItemNum = this.MaxShopItemNum;
		cinfo.ShopItemNumArr = this.ShopItemNumArr;
		cinfo.ShopItemIDDict = this.ShopItemIDDict;
	}
	
	/// <summary>
	/// ShopItemIDDict starts all -1, marking a BuyID with no slot. A CostType of -1 marks a slot as
	/// empty for the scan after SetShopItem.
	/// </summary>
	public virtual void InitShopItem()
	{
		int i = 0;
		ShopItemIDDict = new int[MaxShopItemNum];
		ShopItemContentArr = new ShopItemContent[MaxShopItemNum];
		for (i = 0; i < MaxShopItemNum; i++)
		{
			ShopItemIDDict[i] = -1;
			ShopItemContentArr[i] = new ShopItemContent();
			ShopItemContentArr[i].ID = i;
			ShopItemContentArr[i].Name = string.Empty;
			ShopItemContentArr[i].Content = string.Empty;
			ShopItemContentArr[i].CostType = -1;
			ShopItemContentArr[i].Cost = -1;
			ShopItemContentArr[i].ItemPicID = -1;
			ShopItemContentArr[i].BuyID = -1;
		}
		SetShopItem();
		int liveCount = 0;
		UnityScript.Lang.Array liveSlots = new UnityScript.Lang.Array();
		for (i = 0; i < MaxShopItemNum; i++)
		{
			// With the current data, slots 0–4 have CostType 0 or 1, so liveCount becomes 5.
			// ShopItemNumArr then becomes [0,1,2,3,4], ShopItemIDDict[0..4] maps to 0..4, and
			// every other entry stays -1.
			if (ShopItemContentArr[i].CostType <= -1)
			{
				continue;
			}
			// BuyID is used as an index, so it must lie within 0..MaxShopItemNum-1. If two slots
			// share a BuyID, the later slot wins.
			ShopItemIDDict[ShopItemContentArr[i].BuyID] = i;
			liveCount++;
			liveSlots.push(i);
		}
		ShopItemNumArr = new int[liveCount];
		for (i = 0; i < liveCount; i++)
		{
			// The cast unboxes the slot index that was stored in the untyped array.
			ShopItemNumArr[i] = (int)liveSlots[i];
		}
	}
	
	public virtual void SetShopItem()
	{
		ShopItemContentArr[0].Name = "行动值恢复";
		ShopItemContentArr[0].Content = "增加100点行动值";
		ShopItemContentArr[0].CostType = 0;
		ShopItemContentArr[0].Cost = 50;
		ShopItemContentArr[0].ItemPicID = -1;
		ShopItemContentArr[0].BuyID = 0;
		ShopItemContentArr[1].Name = "银两购买";
		ShopItemContentArr[1].Content = "获得25000银两";
		ShopItemContentArr[1].CostType = 0;
		ShopItemContentArr[1].Cost = 10;
		ShopItemContentArr[1].ItemPicID = -1;
		ShopItemContentArr[1].BuyID = 1;
		ShopItemContentArr[2].Name = "2星经验卡";
		ShopItemContentArr[2].Content = "获得1张2星经验卡";
		ShopItemContentArr[2].CostType = 1;
		ShopItemContentArr[2].Cost = 20000;
		ShopItemContentArr[2].ItemPicID = -1;
		ShopItemContentArr[2].BuyID = 2;
		ShopItemContentArr[3].Name = "3星经验卡";
		ShopItemContentArr[3].Content = "获得1张3星经验卡";
		ShopItemContentArr[3].CostType = 0;
		ShopItemContentArr[3].Cost = 30;
		ShopItemContentArr[3].ItemPicID = -1;
		ShopItemContentArr[3].BuyID = 3;
		ShopItemContentArr[4].Name = "4星经验卡";
		ShopItemContentArr[4].Content = "获得1张4星经验卡";
		ShopItemContentArr[4].CostType = 0;
		ShopItemContentArr[4].Cost = 50;
		ShopItemContentArr[4].ItemPicID = -1;
		ShopItemContentArr[4].BuyID = 4;
	}
}
