/*
 * Fixed drop table of MaxDropNum (3) slots, each preset to an empty DropItem.
 */
using System;

[Serializable]
public class DropContent
{
	[NonSerialized]
	public static int MaxDropNum = 3;

	public DropItem[] DropList;

	public DropContent()
	{
		DropList = new DropItem[MaxDropNum];
		for (int i = 0; i < MaxDropNum; i++)
		{
			DropList[i] = new DropItem();
		}
	}
}
