/*
 * Story map table component that holds maps by id, area data and pictures, filled from an inner
 * data object. StartInfo runs only once. It loads the inner from the InfoText asset through the
 * DataSerializer on the "Tools" object and applies it with SetData(true, this). Without an asset,
 * it reuses or builds the inner through GetInner instead. Lookups then read MapDataDict and the
 * picture arrays.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class StoryMapSet : MonoBehaviour
{
	
		[NonSerialized]
		public Dictionary<int, MapContent> MapDataDict = new Dictionary<int, MapContent>();
	
		[NonSerialized]
		public AreaContent[] AreaContentArr;
	
		[NonSerialized]
		public int MaxAreaNum;
	
		[NonSerialized]
		public int MaxNodeNum;
	
		[NonSerialized]
		public int MaxMapNum;
	
		[NonSerialized]
		public UnityScript.Lang.Array AreaMapNumArr;
	
		public Texture2D[] AreaPicArr = new Texture2D[0];
	
		public Texture2D[] MapObjPicArr = new Texture2D[0];
	
		public TextAsset InfoText;
	
		public StoryDataInfoInner CInner;
	
		public bool Inited;
	
		virtual public StoryDataInfoInner GetInner(bool fresh)
	{
		if ((CInner == null || !CInner.Inited))
		{
			if (CInner == null)
			{
				CInner = new StoryDataInfoInner();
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
	
		virtual public StoryDataInfoInner GetInnerCons()
	{
		return new StoryDataInfoInner();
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
				CInner = (StoryDataInfoInner) tools.InfoLoad(InfoText, GetInnerCons());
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
	
		virtual public MapContent GetMapContainData(int id)
	{
		MapContent map = null;
		// TryGetValue leaves map null for an unknown id, so callers get null rather than an
		// exception.
		MapDataDict.TryGetValue(id, out map);
		return map;
	}
	
		virtual public Texture2D GetAreaPic(int id)
	{
		return AreaPicArr[id];
	}
	
		// Orders map ids by the level of their maps.
		virtual public int CompMapLevel(object lhs, object rhs)
	{
		// A negative result puts lhs first: levels 3 and 5 give -2. An id missing from MapDataDict
		// throws.
		return MapDataDict[RuntimeServices.UnboxInt32(lhs)].Level - MapDataDict[RuntimeServices.UnboxInt32(rhs)].Level;
	}
	
		virtual public void Main()
	{
		StartInfo();
	}
	
}
