using System;

[Serializable]
public class CombineInfo
{
	[NonSerialized]
	public static int MaxNeedNum = 6;

	public int ID;
	public string Name;
	// A negative CostType marks an unused slot.
	public int CostType = -1;
	public int Cost;
	public int Level;
	public string Content;
	public int ItemBackPicID;
	public int CardBackInfoID;

	// Per need slot: the star range asked for, or the card id asked for (-1 none).
	public int[] StarMinArr = new int[MaxNeedNum];
	public int[] StarMaxArr = new int[MaxNeedNum];
	public int[] NeedIDArr = new int[] { -1, -1, -1, -1, -1, -1 };

	// True when the recipe asks for given cards instead of cards of a star range.
	public bool UseID;
	public int NeedNum;

	public virtual void SetStar(int idx, int minstar, int maxstar)
	{
		StarMinArr[idx] = minstar;
		StarMaxArr[idx] = maxstar;
	}

	public virtual void AddID(int idx, int cardid)
	{
		NeedIDArr[idx] = cardid;
	}

	public virtual void FreshData()
	{
		UseID = NeedIDArr[0] >= 0;
	}

	public virtual void CheckNeedNum()
	{
		NeedNum = 0;
		for (int i = 0; i < MaxNeedNum; i++)
		{
			if (UseID ? NeedIDArr[i] >= 0 : StarMinArr[i] > 0)
			{
				NeedNum++;
			}
		}
	}
}
