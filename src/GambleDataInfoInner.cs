/*
 * Builds the table of gamble items, fills slots 0–12 with built-in defaults and indexes the active
 * ones, then hands the results to a GambleDataInfo. InitGambleItem first marks every slot inactive
 * with -1 values, then SetGambleItem writes the defaults, then CreateDataDict runs. On XML or
 * repeat calls, SetData skips the reset and only reruns CreateDataDict on the existing array.
 * CreateDataDict records each active slot's index in GambleItemNumArr. It also maps each slot's
 * GambleID to that index in GambleItemIDDict.
 */
using System;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class GambleDataInfoInner
{
	public GambleItemContent[] GambleItemContentArr;
	public int MaxGambleItemNum;
	/// <summary>
	/// Indices of active slots in ascending order, rebuilt as a new list by each CreateDataDict
	/// call.
	/// </summary>
	private Array GambleItemNumArr;

	/// <summary>
	/// Maps a GambleID to its slot index, with -1 where no active entry has claimed that GambleID.
	/// The array has MaxGambleItemNum entries, so every active GambleID must lie in 0 to
	/// MaxGambleItemNum - 1.
	/// </summary>
	public int[] GambleItemIDDict;

	public bool Inited;

	public GambleDataInfoInner()
	{
		MaxGambleItemNum = 100;
	}

	public virtual void SetData(bool usexml, GambleDataInfo cinfo)
	{
		if (usexml || Inited)
		{
			CreateDataDict();
		}
		else
		{
			InitGambleItem();
			Inited = true;
		}

		cinfo.GambleItemContentArr = GambleItemContentArr;
		cinfo.MaxGambleItemNum = MaxGambleItemNum;
		cinfo.GambleItemNumArr = GambleItemNumArr;

		cinfo.GambleItemIDDict = GambleItemIDDict;
	}

	public virtual void CreateDataDict()
	{
		int i;

		GambleItemNumArr = new Array();
		for ( i= 0 ; i< MaxGambleItemNum ; ++i )
		{
			// An active slot is one with CostType of 0 or more. With the defaults, slots 0–12 pass
			// and the list becomes [0, 1, …, 12]. Slot 6 has GambleID 6, so GambleItemIDDict[6] =
			// 6. If two slots share a GambleID, the later one wins.
			if(GambleItemContentArr[i].CostType > (-1))
			{
				GambleItemIDDict[GambleItemContentArr[i].GambleID] = i;
				GambleItemNumArr.push(i);
			}
		}
	}

	public virtual void InitGambleItem()
	{
		int i;

		GambleItemContentArr = new GambleItemContent[MaxGambleItemNum];
		// Both arrays are sized by MaxGambleItemNum, so with the default 100 the map covers
		// GambleIDs 0–99.
		GambleItemIDDict = new int[MaxGambleItemNum];

		for ( i=0 ; i < MaxGambleItemNum ; ++i)
		{
			// Every slot starts with -1 in the map and -1 for CostType, Cost, ItemBackPicID and
			// GambleID, so only slots that SetGambleItem gives a CostType become active.
			GambleItemIDDict[i] = -1;
			GambleItemContentArr[i] = new GambleItemContent();
			GambleItemContentArr[i].ID = i;
			GambleItemContentArr[i].Name = String.Empty;
			GambleItemContentArr[i].Content = String.Empty;
			GambleItemContentArr[i].CostType = -1;
			GambleItemContentArr[i].Cost = -1;
			GambleItemContentArr[i].ItemBackPicID = -1;

			GambleItemContentArr[i].GambleID = -1;
		}


		SetGambleItem();
		CreateDataDict();
	}

	/// <summary>
	/// Fills slots 0–12, each with GambleID equal to its index. Only slots 0–2 set FreeCounter and
	/// FreeCDHour. Slots 6–12 use CostType 2.
	/// </summary>
	public virtual void SetGambleItem()
	{
		GambleItemContentArr[0].Name = "普通抽卡";
		GambleItemContentArr[0].Content = "掉落3星怪物卡";
		GambleItemContentArr[0].CostType = 1;
		GambleItemContentArr[0].Cost = 10000;
		GambleItemContentArr[0].ItemBackPicID = (-1);

		GambleItemContentArr[0].GambleID = 0;
		GambleItemContentArr[0].FreeCounter = 11;
		GambleItemContentArr[0].FreeCDHour = 1;

		GambleItemContentArr[1].Name = "优秀抽卡";
		GambleItemContentArr[1].Content = "掉落3星英雄卡，小概率掉落4星英雄卡";
		GambleItemContentArr[1].CostType = 0;
		GambleItemContentArr[1].Cost = 98;
		GambleItemContentArr[1].ItemBackPicID = (-1);

		GambleItemContentArr[1].GambleID = 1;
		GambleItemContentArr[1].FreeCounter = 12;
		GambleItemContentArr[1].FreeCDHour = 12;

		GambleItemContentArr[2].Name = "传奇抽卡";
		GambleItemContentArr[2].Content = "掉落4星英雄卡，小概率掉落5星英雄卡";
		GambleItemContentArr[2].CostType = 0;
		GambleItemContentArr[2].Cost = 298;
		GambleItemContentArr[2].ItemBackPicID = (-1);

		GambleItemContentArr[2].GambleID = 2;
		GambleItemContentArr[2].FreeCounter = 13;
		GambleItemContentArr[2].FreeCDHour = 24;

		// Each ten-draw entry costs nine times its single draw: 10000 → 90000, 98 → 882, 298 →
		// 2682, and arena 100 → 900.
		GambleItemContentArr[3].Name = "普通十连抽";
		GambleItemContentArr[3].Content = "掉落3星怪物卡";
		GambleItemContentArr[3].CostType = 1;
		GambleItemContentArr[3].Cost = 90000;
		GambleItemContentArr[3].ItemBackPicID = (-1);

		GambleItemContentArr[3].GambleID = 3;

		GambleItemContentArr[4].Name = "优秀十连抽";
		GambleItemContentArr[4].Content = "掉落3星英雄卡，小概率掉落4星英雄卡";
		GambleItemContentArr[4].CostType = 0;
		GambleItemContentArr[4].Cost = 882;
		GambleItemContentArr[4].ItemBackPicID = (-1);

		GambleItemContentArr[4].GambleID = 4;

		GambleItemContentArr[5].Name = "传奇十连抽";
		GambleItemContentArr[5].Content = "掉落4星英雄卡，小概率掉落5星英雄卡";
		GambleItemContentArr[5].CostType = 0;
		GambleItemContentArr[5].Cost = 2682;
		GambleItemContentArr[5].ItemBackPicID = (-1);

		GambleItemContentArr[5].GambleID = 5;

		GambleItemContentArr[6].Name = "竞技场单抽";
		GambleItemContentArr[6].Content = "掉落3星英雄卡，小概率掉落4星英雄卡";
		GambleItemContentArr[6].CostType = 2;
		GambleItemContentArr[6].Cost = 100;
		GambleItemContentArr[6].ItemBackPicID = 5;

		GambleItemContentArr[6].GambleID = 6;

		GambleItemContentArr[7].Name = "竞技场10连抽";
		GambleItemContentArr[7].Content = "掉落3星英雄卡，小概率掉落4星英雄卡";
		GambleItemContentArr[7].CostType = 2;
		GambleItemContentArr[7].Cost = 900;
		GambleItemContentArr[7].ItemBackPicID = 6;

		GambleItemContentArr[7].GambleID = 7;

		GambleItemContentArr[8].Name = "白骨精4星卡";
		GambleItemContentArr[8].Content = "贵的有道理，可以升级为6星哦";
		GambleItemContentArr[8].CostType = 2;
		GambleItemContentArr[8].Cost = 500;
		GambleItemContentArr[8].ItemBackPicID = 0;

		GambleItemContentArr[8].GambleID = 8;

		GambleItemContentArr[9].Name = "响声演员4星卡";
		GambleItemContentArr[9].Content = "笑出你的眼泪来，治疗和攻击样样精通";
		GambleItemContentArr[9].CostType = 2;
		GambleItemContentArr[9].Cost = 500;
		GambleItemContentArr[9].ItemBackPicID = 1;

		GambleItemContentArr[9].GambleID = 9;

		GambleItemContentArr[10].Name = "食神4星卡";
		GambleItemContentArr[10].Content = "让我用拳脚治疗你空虚的心灵吧";
		GambleItemContentArr[10].CostType = 2;
		GambleItemContentArr[10].Cost = 500;
		GambleItemContentArr[10].ItemBackPicID = 2;

		GambleItemContentArr[10].GambleID = 10;

		GambleItemContentArr[11].Name = "棒棒4星卡";
		GambleItemContentArr[11].Content = "承担各种托运业务，不包括打人哦";
		GambleItemContentArr[11].CostType = 2;
		GambleItemContentArr[11].Cost = 500;
		GambleItemContentArr[11].ItemBackPicID = 3;

		GambleItemContentArr[11].GambleID = 11;

		GambleItemContentArr[12].Name = "冰雕4星卡";
		GambleItemContentArr[12].Content = "酱油？你有见过美女打酱油的吗，我可是最强后期";
		GambleItemContentArr[12].CostType = 2;
		GambleItemContentArr[12].Cost = 500;
		GambleItemContentArr[12].ItemBackPicID = 4;

		GambleItemContentArr[12].GambleID = 12;
	}
}
