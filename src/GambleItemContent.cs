/*
 * One gamble offer; a FreeCounter above zero sets NL2DGambleUI's NewEvent flag.
 */
using System;

[Serializable]
public class GambleItemContent
{
	public int ID;
	public string Name;
	public string Content;
	// CostType -1 marks an unused slot.
	public int CostType = -1;
	public int Cost;
	public int ItemBackPicID;
	public int GambleID;
	public int FreeCounter;
	public int FreeCDHour;
}
