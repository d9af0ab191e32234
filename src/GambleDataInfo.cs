/*
 * Loads the gamble offer table: StartInfo, run once from Main, deserializes InfoText's XML through
 * the "Tools" DataSerializer into a GambleDataInfoInner and calls SetData(true, this); otherwise
 * GetInner(false) sets up a blank one. NL2DGambleUI reads GambleItemNumArr as indexes into
 * GambleItemContentArr.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GambleDataInfo : MonoBehaviour
{
	
		[NonSerialized]
		public int MaxGambleItemNum = 100;
	
		[NonSerialized]
		public GambleItemContent[] GambleItemContentArr;
	
		[NonSerialized]
		public UnityScript.Lang.Array GambleItemNumArr;
	
		[NonSerialized]
		public int[] GambleItemIDDict;
	
		public TextAsset InfoText;
	
		public GambleDataInfoInner CInner;
	
		public bool Inited;
	
		virtual public GambleDataInfoInner GetInner(bool fresh)
	{
		// A missing inner is created here; an existing one is reused either way.
		if ((CInner == null || !CInner.Inited))
		{
			if (CInner == null)
			{
				CInner = new GambleDataInfoInner();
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
	
		virtual public GambleDataInfoInner GetInnerCons()
	{
		return new GambleDataInfoInner();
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
				CInner = (GambleDataInfoInner) tools.InfoLoad(InfoText, GetInnerCons());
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
