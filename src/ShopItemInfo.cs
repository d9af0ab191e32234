/*
 * Shop item table component that fills itself from an inner data object. StartInfo runs only once.
 * With an InfoText asset, the DataSerializer on the "Tools" object loads a fresh inner from it,
 * and the inner's SetData(true, this) applies it. Without an asset, GetInner reuses the inner or
 * builds one and applies it with SetData(false, this). Main simply calls StartInfo.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ShopItemInfo : MonoBehaviour
{
	
		[NonSerialized]
		public int MaxShopItemNum = 100;
	
		[NonSerialized]
		public ShopItemContent[] ShopItemContentArr;
	
		[NonSerialized]
		public int[] ShopItemNumArr;
	
		[NonSerialized]
		public int[] ShopItemIDDict;
	
		public TextAsset InfoText;
	
		public ShopDataInfoInner CInner;
	
		public bool Inited;
	
		virtual public ShopDataInfoInner GetInner(bool fresh)
	{
		if ((CInner == null || !CInner.Inited))
		{
			if (CInner == null)
			{
				CInner = new ShopDataInfoInner();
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
	
		virtual public ShopDataInfoInner GetInnerCons()
	{
		return new ShopDataInfoInner();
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
				CInner = (ShopDataInfoInner) tools.InfoLoad(InfoText, GetInnerCons());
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
