/*
 * VIPInfo is one level record with four counter arrays. VIPDataInfo loads its inner data once,
 * from InfoText through the DataSerializer on "Tools" when InfoText is set, and otherwise through
 * GetInner.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class VIPInfo
{

		[NonSerialized]
		public static int MaxContentNum = 100;

		public int Level;

		public int Gold;

		public int[] CounterNumArr;

		public int[] BuyCounterNumArr;

		public int[] TDNumArr;

		public int[] BuyTDNumArr;


	/// <summary>
	/// New records start at Level -1 and Gold 20. Each array takes its size from the static
	/// MaxContentNum at construction time, so changing that value affects only records built later.
	/// </summary>
	public VIPInfo()
	{
		Level = -1;
		Gold = 20;
		BuyTDNumArr = new int[MaxContentNum];
		TDNumArr = new int[MaxContentNum];
		CounterNumArr = new int[MaxContentNum];
		BuyCounterNumArr = new int[MaxContentNum];
		for (int k = 0; k < MaxContentNum; k++)
		{
			TDNumArr[k] = 0;
			CounterNumArr[k] = 0;
			BuyTDNumArr[k] = 0;
			BuyCounterNumArr[k] = 0;
		}
	}

}

[Serializable]
public class VIPDataInfo : MonoBehaviour
{
	
		[NonSerialized]
		public int MaxVIPInfoNum = 20;
	
		[NonSerialized]
		public VIPInfo[] VIPInfoArr;
	
		public TextAsset InfoText;
	
		public VIPDataInfoInner CInner;
	
		public bool Inited;
	
		/// <summary>
		/// Creates CInner only when it is missing; fresh=true clears its Inited flag before
		/// SetData(false, this).
		/// </summary>
		virtual public VIPDataInfoInner GetInner(bool fresh)
	{
		if ((CInner == null || !CInner.Inited))
		{
			if (CInner == null)
			{
				CInner = new VIPDataInfoInner();
			}
		}
		//end if
		if (fresh)
		{
			CInner.Inited = false;
		}
		//end if
		CInner.SetData(false, this);
		return CInner;
	}
	
		virtual public VIPDataInfoInner GetInnerCons()
	{
		return new VIPDataInfoInner();
	}
	
		virtual public void StartInfo()
	{
		// Inited is set before loading, so a second call returns at once even if the first load
		// did not fill CInner.
		if (Inited)
		{
			return;
		}
		//end if
		Inited = true;
		// Loaded data is passed to SetData with true; without InfoText, GetInner supplies an inner
		// object and passes false.
		if (InfoText)
		{
			DataSerializer tools = (DataSerializer) GameObject.Find("Tools").GetComponent(typeof(DataSerializer));
			if (tools)
			{
				CInner = (VIPDataInfoInner) tools.InfoLoad(InfoText, GetInnerCons());
			}
			//end if
			CInner.SetData(true, this);
		}
		else
		{
			GetInner(false);
		}
		//end if
	}
	
		virtual public void Main()
	{
		StartInfo();
	}
	
}
