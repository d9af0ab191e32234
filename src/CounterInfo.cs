/*
 * Plain data record of one counter: name, type, cooldown hours, action and buy cost; ID stays -1
 * for an unused slot.
 */
using System;

[Serializable]
public class CounterInfo
{
	// A negative ID marks an unused slot.
	public int ID = -1;
	public string Name;
	public string TypeName;
	public bool SubCheck;
	public int SubType;
	public bool TimerSave;
	public bool TimerFresh;
	public bool Block;
	public int CheckNum;
	public bool VIPCheck;
	public int CDHour;
	public int FreeCDHour;
	public int ActionNum;
	public int ActionType;
	public int ActionID;
	public int BuyCost;
}
