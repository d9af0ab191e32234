/*
 * Builds and hands out a fixed table of level-gated unlock entries. SetData is the entry point: on
 * first use without XML it allocates the array, fills fixed slots through the parameterless
 * SetData, and groups slot indices by TypeName; otherwise it only rebuilds that grouping from the
 * array already held. Either way the caller's RightDataInfo ends up holding the same array
 * reference and size, plus a freshly rebuilt RightTypeDict.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class RightDataInfoInner
{
	public int MaxRightInfoNum;
	public RightInfo[] RightInfoArr;
	public bool Inited;
	public RightDataInfoInner()
	{
		MaxRightInfoNum = 100;
	}

	/// <summary>
	/// When usexml is true or Inited is set, RightInfoArr is taken as already populated and only
	/// the lookup is rebuilt. Inited is set after the first fill, so later calls never rebuild the
	/// array.
	/// </summary>
	public virtual void SetData(bool usexml, RightDataInfo cinfo)
	{
		if (usexml || this.Inited)
		{
			this.CreateDataDict(cinfo);
		}
		else
		{
			this.InitRightDataInfo(cinfo);
			this.Inited = true;
		}
		cinfo.MaxRightInfoNum = this.MaxRightInfoNum;
		cinfo.RightInfoArr = this.RightInfoArr;
	}
	
	/// <summary>
	/// Clears RightTypeDict, then maps each TypeName to the ascending list of slot indices that
	/// carry it. For example, all the Story entries filled below land in one list: 21, 23, 24, 25,
	/// 26, 27, 28, 29. A repeated name appends to the existing list rather than replacing it.
	/// </summary>
	public virtual void CreateDataDict(RightDataInfo cinfo)
	{
		int j = 0;
		cinfo.RightTypeDict.Clear();
		for (j = 0; j < this.MaxRightInfoNum; j++)
		{
			// Slots with a negative TypeID are left out of the lookup entirely.
			if (this.RightInfoArr[j].TypeID < 0)
			{
				continue;
			}
			UnityScript.Lang.Array slotList = null;
			string key = this.RightInfoArr[j].TypeName;
			if (!cinfo.RightTypeDict.ContainsKey(key))
			{
				slotList = new UnityScript.Lang.Array();
				slotList.push(j);
				cinfo.RightTypeDict.Add(key, slotList);
			}
			else
			{
				slotList = cinfo.RightTypeDict[key];
				slotList.push(j);
			}
		}
	}
	
	/// <summary>
	/// Every slot must hold an object before the parameterless SetData writes into fixed indices.
	/// Those indices go up to 71, so MaxRightInfoNum must stay above 71, which the constructor's
	/// 100 satisfies.
	/// </summary>
	public virtual void InitRightDataInfo(RightDataInfo cinfo)
	{
		int i = 0;
		RightInfoArr = new RightInfo[MaxRightInfoNum];
		for (i = 0; i < MaxRightInfoNum; i++)
		{
			RightInfoArr[i] = new RightInfo();
		}
		SetData();
		CreateDataDict(cinfo);
	}
	
	/// <summary>
	/// Each filled entry sits at the slot equal to its TypeID, so slot index and TypeID can be used
	/// interchangeably for these entries.
	/// </summary>
	public virtual void SetData()
	{
		RightInfoArr[11].TypeName = "ChangePosCard";
		RightInfoArr[11].Content = "等级10开放后排";
		RightInfoArr[11].TypeID = 11;
		RightInfoArr[11].AddSub(4);
		RightInfoArr[11].AddSub(5);
		RightInfoArr[11].AddSub(6);
		RightInfoArr[11].Level = 10;
		RightInfoArr[11].Vip = 0;
		RightInfoArr[21].TypeName = "Story";
		RightInfoArr[21].Content = "等级10开放精英副本";
		RightInfoArr[21].TypeID = 21;
		RightInfoArr[21].AddSub(-2);
		RightInfoArr[21].Level = 10;
		RightInfoArr[21].Vip = 0;
		RightInfoArr[23].TypeName = "Story";
		RightInfoArr[23].Content = "等级15开放镇妖塔";
		RightInfoArr[23].TypeID = 23;
		RightInfoArr[23].AddSub(0);
		RightInfoArr[23].Level = 15;
		RightInfoArr[23].Vip = 0;
		RightInfoArr[24].TypeName = "Story";
		RightInfoArr[24].Content = "等级10开放坐地收钱";
		RightInfoArr[24].TypeID = 24;
		RightInfoArr[24].AddSub(3);
		RightInfoArr[24].AddSub(4);
		RightInfoArr[24].AddSub(5);
		RightInfoArr[24].Level = 10;
		RightInfoArr[24].Vip = 0;
		RightInfoArr[25].TypeName = "Story";
		RightInfoArr[25].Content = "等级10开放寻灵炼化";
		RightInfoArr[25].TypeID = 25;
		RightInfoArr[25].AddSub(6);
		RightInfoArr[25].AddSub(7);
		RightInfoArr[25].AddSub(8);
		RightInfoArr[25].Level = 10;
		RightInfoArr[25].Vip = 0;
		RightInfoArr[26].TypeName = "Story";
		RightInfoArr[26].Content = "等级25开放汉子的证明";
		RightInfoArr[26].TypeID = 26;
		RightInfoArr[26].AddSub(1);
		RightInfoArr[26].Level = 25;
		RightInfoArr[26].Vip = 0;
		RightInfoArr[27].TypeName = "Story";
		RightInfoArr[27].Content = "等级28开放神兵吃货";
		RightInfoArr[27].TypeID = 27;
		RightInfoArr[27].AddSub(2);
		RightInfoArr[27].Level = 28;
		RightInfoArr[27].Vip = 0;
		RightInfoArr[28].TypeName = "Story";
		RightInfoArr[28].Content = "等级32开放敢死队";
		RightInfoArr[28].TypeID = 28;
		RightInfoArr[28].AddSub(9);
		RightInfoArr[28].Level = 32;
		RightInfoArr[28].Vip = 0;
		RightInfoArr[29].TypeName = "Story";
		RightInfoArr[29].Content = "等级35开放误伤人质";
		RightInfoArr[29].TypeID = 29;
		RightInfoArr[29].AddSub(10);
		RightInfoArr[29].Level = 35;
		RightInfoArr[29].Vip = 0;
		RightInfoArr[51].TypeName = "QualityUpCard";
		RightInfoArr[51].Content = "等级3开放卡牌强化";
		RightInfoArr[51].TypeID = 51;
		RightInfoArr[51].Level = 3;
		RightInfoArr[51].Vip = 0;
		RightInfoArr[52].TypeName = "RebornCard";
		RightInfoArr[52].Content = "等级18开放卡牌进阶";
		RightInfoArr[52].TypeID = 52;
		RightInfoArr[52].Level = 18;
		RightInfoArr[52].Vip = 0;
		RightInfoArr[53].TypeName = "SkillUpCard";
		RightInfoArr[53].Content = "等级15开放奥义修炼";
		RightInfoArr[53].TypeID = 53;
		RightInfoArr[53].Level = 15;
		RightInfoArr[53].Vip = 0;
		RightInfoArr[54].TypeName = "LevelUpSkill";
		RightInfoArr[54].Content = "等级21开放技能增强";
		RightInfoArr[54].TypeID = 54;
		RightInfoArr[54].Level = 21;
		RightInfoArr[54].Vip = 0;
		RightInfoArr[71].TypeName = "Battle";
		RightInfoArr[71].Content = "等级17开放竞技场";
		RightInfoArr[71].TypeID = 71;
		RightInfoArr[71].AddSub(4);
		RightInfoArr[71].Level = 17;
		RightInfoArr[71].Vip = 0;
	}
}
