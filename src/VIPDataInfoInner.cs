using System;

[Serializable]
public class VIPDataInfoInner
{
	public int MaxVIPInfoNum;
	public VIPInfo[] VIPInfoArr;
	public bool Inited;

	public VIPDataInfoInner()
	{
		MaxVIPInfoNum = 20;
	}

	public virtual void SetData(bool usexml, VIPDataInfo cinfo)
	{
		// No entry is built in: the defaults are MaxVIPInfoNum unused slots, made once.
		if (!(usexml || Inited))
		{
			VIPInfoArr = new VIPInfo[MaxVIPInfoNum];
			for (int i = 0; i < MaxVIPInfoNum; i++)
			{
				VIPInfoArr[i] = new VIPInfo();
			}
			Inited = true;
		}
		cinfo.MaxVIPInfoNum = MaxVIPInfoNum;
		cinfo.VIPInfoArr = VIPInfoArr;
	}
}
