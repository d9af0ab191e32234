using System;

[Serializable]
public class ShopItemContent
{
	public int ID;
	public string Name;
	public string Content;
	// CostType -1 marks an unused slot.
	public int CostType = -1;
	public int Cost;
	public int ItemPicID;
	public int BuyID;
}
