/*
 * Loads the counter table into a CounterDataInfoInner: StartInfo, called from Main, deserializes
 * the XML in InfoText through the "Tools" DataSerializer and passes it to SetData(true, this).
 * With no InfoText it falls back to GetInner(false) and SetData(false, this).
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CounterDataInfo : MonoBehaviour
{
	
		[NonSerialized]
		public int MaxCounterInfoNum = 100;
	
		[NonSerialized]
		public CounterInfo[] CounterInfoArr;
	
		[NonSerialized]
		public Dictionary<string, UnityScript.Lang.Array> CounterTypeDict = new Dictionary<string, UnityScript.Lang.Array>();
	
		public TextAsset InfoText;
	
		public CounterDataInfoInner CInner;
	
		public bool Inited;
	
		virtual public CounterDataInfoInner GetInner(bool fresh)
	{
		if ((CInner == null || !CInner.Inited))
		{
			if (CInner == null)
			{
				CInner = new CounterDataInfoInner();
			}
		}
		//end if
		if (fresh)
		{
			// fresh resets the inner's Inited flag before SetData runs, whatever state it was in.
			CInner.Inited = false;
		}
		//end if
		CInner.SetData(false, this);
		return CInner;
	}
	
		virtual public CounterDataInfoInner GetInnerCons()
	{
		return new CounterDataInfoInner();
	}
	
		virtual public void StartInfo()
	{
		// Later calls return at once, so the table is read a single time.
		if (Inited)
		{
			return;
		}
		//end if
		Inited = true;
		if (InfoText)
		{
			DataSerializer tools = (DataSerializer) GameObject.Find("Tools").GetComponent(typeof(DataSerializer));
			if (tools)
			{
				CInner = (CounterDataInfoInner) tools.InfoLoad(InfoText, GetInnerCons());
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
