using System;
using System.Collections.Generic;

[Serializable]
public class RightInfo
{
	public string TypeName;
	public string Content;
	// A negative TypeID marks an unused slot.
	public int TypeID = -1;
	// The sub ids this right covers; an empty list covers every sub id.
	public List<int> SubList = new List<int>();
	public int Level;
	public int Vip;

	public virtual void AddSub(int subid)
	{
		SubList.Add(subid);
	}
}
