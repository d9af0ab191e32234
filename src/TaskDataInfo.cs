/*
 * Prepares task data once: when InfoText is set, the DataSerializer on "Tools" loads it into a new
 * TaskDataInfoInner, which then receives this component through SetData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class TaskDataInfo : MonoBehaviour
{
	
		[NonSerialized]
		public int MaxTaskInfoNum = 100;
	
		[NonSerialized]
		public TaskInfo[] TaskInfoArr;
	
		public Texture2D[] HeadPicArr;
	
		public int MaxTaskNum;
	
		[NonSerialized]
		public Dictionary<int, int> TaskTypeDict = new Dictionary<int, int>();
	
		public TextAsset InfoText;
	
		public TaskDataInfoInner CInner;
	
		public bool Inited;
	
		/// <summary>
		/// Creates CInner lazily; fresh=true clears its Inited flag before SetData(false, this) is
		/// called.
		/// </summary>
		virtual public TaskDataInfoInner GetInner(bool fresh)
	{
		if ((CInner == null || !CInner.Inited))
		{
			if (CInner == null)
			{
				CInner = new TaskDataInfoInner();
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
	
		virtual public TaskDataInfoInner GetInnerCons()
	{
		return new TaskDataInfoInner();
	}
	
		virtual public void StartInfo()
	{
		// The guard makes repeated Main calls skip loading.
		if (Inited)
		{
			return;
		}
		//end if
		Inited = true;
		// Loaded data gets SetData(true, ...), while the fallback path through GetInner passes
		// false.
		if (InfoText)
		{
			DataSerializer tools = (DataSerializer) GameObject.Find("Tools").GetComponent(typeof(DataSerializer));
			if (tools)
			{
				CInner = (TaskDataInfoInner) tools.InfoLoad(InfoText, GetInnerCons());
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
