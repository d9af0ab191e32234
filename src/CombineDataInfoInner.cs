/*
 * Builds the table of combine entries, fills slots 0–10 with built-in defaults, gathers the active
 * ones into a list and hands the results to a CombineDataInfo. SetData picks the path. If usexml
 * is true or the table was already built, it reuses CombineInfoArr as it stands and only rebuilds
 * the list. Otherwise InitCombineInfo allocates the array, writes the defaults and then builds the
 * list. The defaults must be written before the list is built, because their CostType values
 * decide which entries are listed.
 */
using System;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class CombineDataInfoInner
{
	/// <summary>
	/// Both loops index CombineInfoArr from 0 up to this count, so the array must hold at least
	/// this many entries.
	/// </summary>
	public int CombineInfoMaxNum;
	public CombineInfo[] CombineInfoArr;

	private Array CombineDataList;

	/// <summary>
	/// Set after the first built-in initialization, so later SetData calls keep the existing array
	/// instead of resetting it to defaults.
	/// </summary>
	public bool Inited;

	public CombineDataInfoInner()
	{
		CombineInfoMaxNum = 100;
	}

	/// <summary>
	/// cinfo receives references to this object's array and list, so changes made through cinfo to
	/// their contents are seen here too.
	/// </summary>
	public virtual void SetData(bool usexml, CombineDataInfo cinfo)
	{
		if (usexml || Inited)
		{
			CreateDataDict();
		}
		else
		{
			InitCombineInfo();
			Inited = true;
		}

		cinfo.CombineInfoMaxNum = CombineInfoMaxNum;
		cinfo.CombineInfoArr = CombineInfoArr;

		cinfo.CombineDataList = CombineDataList;
	}

	public virtual void CreateDataDict()
	{
		int i;

		// A new list is made on each call, so repeated SetData calls never add an entry twice.
		CombineDataList = new Array();
		for ( i= 0 ; i< CombineInfoMaxNum ; ++i )
		{
			// A negative CostType marks an unused slot. Each kept entry runs FreshData and then
			// CheckNeedNum before it is pushed, so the list holds only prepared entries, in slot
			// order.
			if(CombineInfoArr[i].CostType >= 0)
			{
				CombineInfoArr[i].FreshData();
				CombineInfoArr[i].CheckNeedNum();
				CombineDataList.push(CombineInfoArr[i]);
			}
		}
	}

	public virtual void InitCombineInfo()
	{
		int i;

		// Each slot gets a new CombineInfo whose ID equals its index (slot 7 has ID 7), so an ID
		// can be used as an array position.
		CombineInfoArr = new CombineInfo[CombineInfoMaxNum];
		for ( i= 0 ; i< CombineInfoMaxNum ; ++i )
		{
			CombineInfoArr[i] = new CombineInfo();
			CombineInfoArr[i].ID = i ;
		}

		SetCombineInfoData();
		CreateDataDict();
	}

	/// <summary>
	/// Writes slots 0–10 only, and each of them sets CostType 1, so all eleven pass the filter in
	/// CreateDataDict. Slots 0–5 make six SetStar calls, for indices 0 to 5. Slots 6–10 make six
	/// AddID calls instead.
	/// </summary>
	public virtual void SetCombineInfoData()
	{
		CombineInfoArr[0].Name = "1星经验卡";
		CombineInfoArr[0].CostType = 1;
		CombineInfoArr[0].Cost = 100;
		CombineInfoArr[0].Level = 1;
		CombineInfoArr[0].Content = "获得1星经验卡";
		CombineInfoArr[0].ItemBackPicID = 0;
		CombineInfoArr[0].CardBackInfoID = (-1);

		CombineInfoArr[0].SetStar(0,1,1);
		CombineInfoArr[0].SetStar(1,1,1);
		CombineInfoArr[0].SetStar(2,1,1);
		CombineInfoArr[0].SetStar(3,1,1);
		CombineInfoArr[0].SetStar(4,1,1);
		CombineInfoArr[0].SetStar(5,1,1);
	
		CombineInfoArr[1].Name = "2星经验卡";
		CombineInfoArr[1].CostType = 1;
		CombineInfoArr[1].Cost = 500;
		CombineInfoArr[1].Level = 10;
		CombineInfoArr[1].Content = "获得2星经验卡";
		CombineInfoArr[1].ItemBackPicID = 1;
		CombineInfoArr[1].CardBackInfoID = (-1);

		CombineInfoArr[1].SetStar(0,2,2);
		CombineInfoArr[1].SetStar(1,2,2);
		CombineInfoArr[1].SetStar(2,2,2);
		CombineInfoArr[1].SetStar(3,2,2);
		CombineInfoArr[1].SetStar(4,2,2);
		CombineInfoArr[1].SetStar(5,2,2);
	
		CombineInfoArr[2].Name = "3星抽卡";
		CombineInfoArr[2].CostType = 1;
		CombineInfoArr[2].Cost = 2000;
		CombineInfoArr[2].Level = 15;
		CombineInfoArr[2].Content = "随机获得一张3星精英怪物卡";
		CombineInfoArr[2].ItemBackPicID = 2;
		CombineInfoArr[2].CardBackInfoID = (-1);

		CombineInfoArr[2].SetStar(0,3,3);
		CombineInfoArr[2].SetStar(1,3,3);
		CombineInfoArr[2].SetStar(2,3,3);
		CombineInfoArr[2].SetStar(3,3,3);
		CombineInfoArr[2].SetStar(4,3,3);
		CombineInfoArr[2].SetStar(5,3,3);

		CombineInfoArr[3].Name = "4星抽卡";
		CombineInfoArr[3].CostType = 1;
		CombineInfoArr[3].Cost = 5000;
		CombineInfoArr[3].Level = 20;
		CombineInfoArr[3].Content = "随机获得一张3星英雄卡";
		CombineInfoArr[3].ItemBackPicID = 3;
		CombineInfoArr[3].CardBackInfoID = (-1);

		CombineInfoArr[3].SetStar(0,4,4);
		CombineInfoArr[3].SetStar(1,4,4);
		CombineInfoArr[3].SetStar(2,4,4);
		CombineInfoArr[3].SetStar(3,4,4);
		CombineInfoArr[3].SetStar(4,4,4);
		CombineInfoArr[3].SetStar(5,4,4);

		CombineInfoArr[4].Name = "普通重铸";
		CombineInfoArr[4].CostType = 1;
		CombineInfoArr[4].Cost = 1000;
		CombineInfoArr[4].Level = 10;
		CombineInfoArr[4].Content = "随机获得1-2星卡牌，小概率获得低阶经验卡与低阶材料卡";
		CombineInfoArr[4].ItemBackPicID = 4;
		CombineInfoArr[4].CardBackInfoID = (-1);

		CombineInfoArr[4].SetStar(0,1,1);
		CombineInfoArr[4].SetStar(1,1,1);
		CombineInfoArr[4].SetStar(2,1,1);
		CombineInfoArr[4].SetStar(3,2,2);
		CombineInfoArr[4].SetStar(4,2,2);
		CombineInfoArr[4].SetStar(5,2,2);

		CombineInfoArr[5].Name = "精英重铸";
		CombineInfoArr[5].CostType = 1;
		CombineInfoArr[5].Cost = 3000;
		CombineInfoArr[5].Level = 20;
		CombineInfoArr[5].Content = "随机获得3-4星卡牌，小概率获得中高阶经验卡与材料卡";
		CombineInfoArr[5].ItemBackPicID = 5;
		CombineInfoArr[5].CardBackInfoID = (-1);

		// Unlike slots 0–3, whose two numbers match, every call here passes 3 and 4.
		CombineInfoArr[5].SetStar(0,3,4);
		CombineInfoArr[5].SetStar(1,3,4);
		CombineInfoArr[5].SetStar(2,3,4);
		CombineInfoArr[5].SetStar(3,3,4);
		CombineInfoArr[5].SetStar(4,3,4);
		CombineInfoArr[5].SetStar(5,3,4);

		CombineInfoArr[6].Name = "材料卡1";
		CombineInfoArr[6].CostType = 1;
		CombineInfoArr[6].Cost = 1000;
		CombineInfoArr[6].Level = 1;
		CombineInfoArr[6].Content = "合成获得材料卡1";
		// Slots 6–10 set ItemBackPicID to -1 and give a CardBackInfoID, the reverse of slots 0–5.
		CombineInfoArr[6].ItemBackPicID = (-1);
		CombineInfoArr[6].CardBackInfoID = 3101;

		CombineInfoArr[6].AddID(0,2209);
		CombineInfoArr[6].AddID(1,2309);
		CombineInfoArr[6].AddID(2,2017);
		CombineInfoArr[6].AddID(3,2306);
		CombineInfoArr[6].AddID(4,5017);
		CombineInfoArr[6].AddID(5,5101);

		CombineInfoArr[7].Name = "材料卡2";
		CombineInfoArr[7].CostType = 1;
		CombineInfoArr[7].Cost = 2000;
		CombineInfoArr[7].Level = 1;
		CombineInfoArr[7].Content = "合成获得材料卡2";
		CombineInfoArr[7].ItemBackPicID = (-1);
		CombineInfoArr[7].CardBackInfoID = 3102;

		CombineInfoArr[7].AddID(0,2210);
		CombineInfoArr[7].AddID(1,2126);
		CombineInfoArr[7].AddID(2,2303);
		CombineInfoArr[7].AddID(3,5205);
		CombineInfoArr[7].AddID(4,5006);
		CombineInfoArr[7].AddID(5,5102);

		CombineInfoArr[8].Name = "材料卡3";
		CombineInfoArr[8].CostType = 1;
		CombineInfoArr[8].Cost = 2000;
		CombineInfoArr[8].Level = 1;
		CombineInfoArr[8].Content = "合成获得材料卡3";
		CombineInfoArr[8].ItemBackPicID = (-1);
		CombineInfoArr[8].CardBackInfoID = 3103;

		CombineInfoArr[8].AddID(0,2001);
		CombineInfoArr[8].AddID(1,2013);
		CombineInfoArr[8].AddID(2,2102);
		CombineInfoArr[8].AddID(3,5106);
		CombineInfoArr[8].AddID(4,5206);
		CombineInfoArr[8].AddID(5,5306);

		CombineInfoArr[9].Name = "材料卡4";
		CombineInfoArr[9].CostType = 1;
		CombineInfoArr[9].Cost = 4000;
		CombineInfoArr[9].Level = 1;
		CombineInfoArr[9].Content = "合成获得材料卡4";
		CombineInfoArr[9].ItemBackPicID = (-1);
		CombineInfoArr[9].CardBackInfoID = 3104;

		CombineInfoArr[9].AddID(0,2010);
		CombineInfoArr[9].AddID(1,2106);
		CombineInfoArr[9].AddID(2,2215);
		CombineInfoArr[9].AddID(3,5107);
		CombineInfoArr[9].AddID(4,5207);
		CombineInfoArr[9].AddID(5,5307);

		CombineInfoArr[10].Name = "材料卡5";
		CombineInfoArr[10].CostType = 1;
		CombineInfoArr[10].Cost = 8000;
		CombineInfoArr[10].Level = 1;
		CombineInfoArr[10].Content = "合成获得材料卡5";
		CombineInfoArr[10].ItemBackPicID = (-1);
		CombineInfoArr[10].CardBackInfoID = 3105;

		CombineInfoArr[10].AddID(0,2228);
		CombineInfoArr[10].AddID(1,2303);
		CombineInfoArr[10].AddID(2,2408);
		CombineInfoArr[10].AddID(3,5108);
		CombineInfoArr[10].AddID(4,5208);
		CombineInfoArr[10].AddID(5,5308);
	}
}
