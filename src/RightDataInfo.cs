using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RightDataInfo : MonoBehaviour
{
	
		[NonSerialized]
		public int MaxRightInfoNum = 100;
	
		[NonSerialized]
		public RightInfo[] RightInfoArr;
	
		[NonSerialized]
		public Dictionary<string, UnityScript.Lang.Array> RightTypeDict = new Dictionary<string, UnityScript.Lang.Array>();
	
		public TextAsset InfoText;
	
		public RightDataInfoInner CInner;
	
		public bool Inited;
	
		virtual public RightDataInfoInner GetInner(bool fresh)
	{
		if ((CInner == null || !CInner.Inited))
		{
			if (CInner == null)
			{
				CInner = new RightDataInfoInner();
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
	
		virtual public RightDataInfoInner GetInnerCons()
	{
		return new RightDataInfoInner();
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
				CInner = (RightDataInfoInner) tools.InfoLoad(InfoText, GetInnerCons());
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
	
		// The message of the first right of this type that covers subid (a right without subs
		// covers all) and that the player's level or vip does not reach; null when allowed.
		virtual public string CheckRight(string type, int subid, int vip, int level)
	{
		if (!RightTypeDict.ContainsKey(type))
		{
			return null;
		}
		//end if
		UnityScript.Lang.Array arr = RightTypeDict[type];
		for (int i = 0; i < arr.length; i++)
		{
			RightInfo info = RightInfoArr[RuntimeServices.UnboxInt32(arr[i])];
			if ((info.SubList.Count == 0 || info.SubList.Contains(subid)) && (level < info.Level || vip < info.Vip))
			{
				return info.Content;
			}
			//end if
		}
		//end for
		return null;
	}
	
		virtual public void Main()
	{
		StartInfo();
	}
	
}
