/*
 * Builds a table of CounterInfo counter definitions and groups the used slots by TypeName into
 * cinfo.CounterTypeDict. SetData(bool, cinfo) either reuses an existing array (usexml true or
 * already initialized) or first creates the array and fills slots 1–5 and 51 through the
 * parameterless SetData. In both cases CreateDataDict then rebuilds the groups. Last, cinfo
 * receives the slot count and a reference to the array.
 */
using System;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

//  Counter
[Serializable]
public class CounterDataInfoInner
{
	/// <summary>
	/// Both loops rely on CounterInfoArr holding at least this many entries.
	/// </summary>
	public int MaxCounterInfoNum;
	public CounterInfo[] CounterInfoArr;

	public bool Inited;

	public CounterDataInfoInner()
	{
		MaxCounterInfoNum = 100;
	}

	public virtual void SetData(bool usexml, CounterDataInfo cinfo)
	{
		if (usexml || Inited)
		{
			CreateDataDict(cinfo);
		}
		else
		{
			InitCounterDataInfo(cinfo);
			Inited = true;
		}

		cinfo.MaxCounterInfoNum = MaxCounterInfoNum;
		cinfo.CounterInfoArr = CounterInfoArr;
	}

	public virtual void CreateDataDict(CounterDataInfo cinfo)
	{
		int i;

		// Cleared first, so a rebuild does not push the same indices again.
		cinfo.CounterTypeDict.Clear();

		for(i = 0 ; i <MaxCounterInfoNum ; i++)
		{
			// A negative ID marks an unused slot and keeps it out of every group.
			if(CounterInfoArr[i].ID < 0)
			{
				continue;
			}

			// The lists hold array indices, not IDs, though the two match for the entries set
			// here. Those entries give SHOP → [1, 2, 3, 4, 5] and BATTLE → [51], in ascending
			// index order.
			Array slotList = null;
			string key = CounterInfoArr[i].TypeName;
			if(!cinfo.CounterTypeDict.ContainsKey(key))
			{
				slotList = new Array();
				slotList.push(i);
				cinfo.CounterTypeDict.Add(key,slotList);
			}
			else
			{
				// The stored list is changed in place, so it need not be added to the dictionary
				// again.
				slotList = cinfo.CounterTypeDict[key];
				slotList.push(i);
			}
		}
	}

	public virtual void InitCounterDataInfo(CounterDataInfo cinfo)
	{
		int i;

		CounterInfoArr = new CounterInfo[MaxCounterInfoNum];
		for ( i= 0 ; i< MaxCounterInfoNum ; ++i )
		{
			CounterInfoArr[i] = new CounterInfo();
		}
		// The table values must be in place before grouping, since ID and TypeName decide the
		// groups.
		SetData();
		CreateDataDict(cinfo);
	}

	/// <summary>
	/// This overload differs from SetData(bool, CounterDataInfo). It writes only slots 1–5 and 51
	/// and sets each ID equal to its slot index. Every other slot stays as the CounterInfo
	/// constructor made it.
	/// </summary>
	public virtual void SetData()
	{
		CounterInfoArr[1].ID = 1;
		CounterInfoArr[1].Name = "购买行动力";
		CounterInfoArr[1].TypeName = "SHOP";
		CounterInfoArr[1].SubCheck = true;
		CounterInfoArr[1].SubType = 0;
		CounterInfoArr[1].TimerSave = true;
		CounterInfoArr[1].TimerFresh = true;
		CounterInfoArr[1].Block = true;
		CounterInfoArr[1].CheckNum = 3;
		CounterInfoArr[1].VIPCheck = true;
		CounterInfoArr[1].CDHour = (-1);
		CounterInfoArr[1].FreeCDHour = (-1);
		CounterInfoArr[1].ActionNum = (-1);
		CounterInfoArr[1].ActionType = 0;
		CounterInfoArr[1].ActionID = 0;

		CounterInfoArr[2].ID = 2;
		CounterInfoArr[2].Name = "购买游戏币";
		CounterInfoArr[2].TypeName = "SHOP";
		CounterInfoArr[2].SubCheck = true;
		CounterInfoArr[2].SubType = 1;
		CounterInfoArr[2].TimerSave = true;
		CounterInfoArr[2].TimerFresh = true;
		CounterInfoArr[2].Block = true;
		CounterInfoArr[2].CheckNum = 3;
		CounterInfoArr[2].VIPCheck = true;
		CounterInfoArr[2].CDHour = (-1);
		CounterInfoArr[2].FreeCDHour = (-1);
		CounterInfoArr[2].ActionNum = (-1);
		CounterInfoArr[2].ActionType = 0;
		CounterInfoArr[2].ActionID = 0;

		CounterInfoArr[3].ID =3;
		CounterInfoArr[3].Name ="购买2星经验卡";
		CounterInfoArr[3].TypeName = "SHOP";
		CounterInfoArr[3].SubCheck = true;
		CounterInfoArr[3].SubType = 2;
		CounterInfoArr[3].TimerSave = true;
		CounterInfoArr[3].TimerFresh = true;
		CounterInfoArr[3].Block = true;
		CounterInfoArr[3].CheckNum = 2;
		CounterInfoArr[3].VIPCheck = false;
		CounterInfoArr[3].CDHour = (-1);
		CounterInfoArr[3].FreeCDHour = (-1);
		CounterInfoArr[3].ActionNum = (-1);
		CounterInfoArr[3].ActionType = 0;
		CounterInfoArr[3].ActionID = 0;

		CounterInfoArr[4].ID = 4;
		CounterInfoArr[4].Name = "购买3星经验卡";
		CounterInfoArr[4].TypeName = "SHOP";
		CounterInfoArr[4].SubCheck = true;
		CounterInfoArr[4].SubType = 3;
		CounterInfoArr[4].TimerSave = true;
		CounterInfoArr[4].TimerFresh = true;
		CounterInfoArr[4].Block = true;
		CounterInfoArr[4].CheckNum = 2;
		CounterInfoArr[4].VIPCheck = true;
		CounterInfoArr[4].CDHour = (-1);
		CounterInfoArr[4].FreeCDHour = (-1);
		CounterInfoArr[4].ActionNum = (-1);
		CounterInfoArr[4].ActionType = 0;
		CounterInfoArr[4].ActionID = 0;

		CounterInfoArr[5].ID = 5;
		CounterInfoArr[5].Name = "购买4星经验卡";
		CounterInfoArr[5].TypeName = "SHOP";
		CounterInfoArr[5].SubCheck = true;
		CounterInfoArr[5].SubType = 4;
		CounterInfoArr[5].TimerSave = true;
		CounterInfoArr[5].TimerFresh = true;
		CounterInfoArr[5].Block = true;
		CounterInfoArr[5].CheckNum = 2;
		CounterInfoArr[5].VIPCheck = true;
		CounterInfoArr[5].CDHour = (-1);
		CounterInfoArr[5].FreeCDHour = (-1);
		CounterInfoArr[5].ActionNum = (-1);
		CounterInfoArr[5].ActionType = 0;
		CounterInfoArr[5].ActionID = 0;

		CounterInfoArr[51].ID = 51;
		CounterInfoArr[51].Name = "竞技场次数";
		CounterInfoArr[51].TypeName = "BATTLE";
		CounterInfoArr[51].SubCheck = true;
		CounterInfoArr[51].SubType = 3;
		CounterInfoArr[51].TimerSave = true;
		CounterInfoArr[51].TimerFresh = true;
		CounterInfoArr[51].Block = true;
		CounterInfoArr[51].CheckNum = 5;
		CounterInfoArr[51].VIPCheck = true;
		CounterInfoArr[51].CDHour = (-1);
		CounterInfoArr[51].FreeCDHour = (-1);
		// Only this entry has a non-negative ActionNum and sets BuyCost. The SHOP entries use -1
		// for ActionNum and leave BuyCost unset.
		CounterInfoArr[51].ActionNum = 5;
		CounterInfoArr[51].ActionType = 0;
		CounterInfoArr[51].ActionID = 0;
		CounterInfoArr[51].BuyCost = 20;
	}
}
