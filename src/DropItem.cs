using System;

[Serializable]
public class DropItem
{
	// A negative DropID marks an empty slot; else a card id (DropType REWRADTYPE_CARD) or a skill id.
	public int DropID = -1;
	public int DropType;
}
