/*
 * Loads the combine recipe table once: StartInfo, run from Main, has the DataSerializer on the
 * "Tools" object read InfoText's XML into a CombineDataInfoInner and calls SetData(true, this).
 * Without InfoText it uses GetInner(false), which makes or reuses an inner and calls
 * SetData(false, this).
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CombineDataInfo : MonoBehaviour
{
	
		[NonSerialized]
		public int CombineInfoMaxNum = 100;
	
		[NonSerialized]
		public CombineInfo[] CombineInfoArr;
	
		[NonSerialized]
		public UnityScript.Lang.Array CombineDataList;
	
		public TextAsset InfoText;
	
		public CombineDataInfoInner CInner;
	
		public bool Inited;
	
		virtual public CombineDataInfoInner GetInner(bool fresh)
	{
		if ((CInner == null || !CInner.Inited))
		{
			if (CInner == null)
			{
				CInner = new CombineDataInfoInner();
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
	
		virtual public CombineDataInfoInner GetInnerCons()
	{
		return new CombineDataInfoInner();
	}
	
		virtual public void StartInfo()
	{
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
				// GetInnerCons only supplies the type; InfoLoad returns a new deserialized object.
				CInner = (CombineDataInfoInner) tools.InfoLoad(InfoText, GetInnerCons());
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
