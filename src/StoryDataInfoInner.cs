/*
 * Builds the story map data (areas, maps, stages and their dialogue) and hands it to a
 * StoryMapSet. On the first call with usexml false, SetData runs InitMap. InitMap creates blank
 * areas and MaxMapNum blank maps and fills the authored ones through SetMap, SetNode and NewTalk.
 * It keeps only the maps with MaxID > 0 and groups their IDs by area. It then copies them into
 * SaveMapContentArr. Every other call rebuilds the dictionary and area lists from
 * SaveMapContentArr with CreateDataDict. Both paths then copy the area array and the size limits
 * onto cinfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public partial class StoryDataInfoInner
{
	
	
	public AreaContent[] AreaContentArr;
	
	
	public int MaxAreaNum;
	
	
	public MapContent[] SaveMapContentArr;
	
	/// <summary>
	/// Working array that exists only while InitMap runs; InitMap sets it to null at the end, so
	/// SetMap and SetNode work only inside InitMap.
	/// </summary>
	private MapContent[] MapContentArr;
	
	
	public int MaxNodeNum;
	
	
	public int MaxMapNum;
	
	
	public bool Inited;
	
	public StoryDataInfoInner()
	{
		MaxAreaNum = 6;
		MaxNodeNum = 10;
		// With these defaults InitMap builds 6000 maps of 10 nodes each (60000 NodeContent
		// objects) and then drops the ones that were never filled.
		MaxMapNum = 6000;
	}
	
	public virtual  void SetData( bool usexml ,  StoryMapSet cinfo )
	{
		// InitMap runs only when usexml is false and Inited is still false. With usexml false, the
		// first call builds the data and the second call rebuilds it from SaveMapContentArr. With
		// usexml true, SaveMapContentArr and AreaContentArr must already hold data.
		if ( !(usexml || Inited) )
		{
			cinfo.MapDataDict = InitMap( cinfo.MapDataDict , cinfo );
			Inited = true;
		}
		else
		{
			cinfo.MapDataDict = CreateDataDict( cinfo , cinfo.MapDataDict );
		}
		cinfo.AreaContentArr = AreaContentArr;
		cinfo.MaxAreaNum = MaxAreaNum;
		cinfo.MaxNodeNum = MaxNodeNum;
		cinfo.MaxMapNum = MaxMapNum;
	}
	
	public virtual  Dictionary<int,MapContent> CreateDataDict( StoryMapSet cinfo ,  Dictionary<int,MapContent> MapDataDict )
	{
		// The caller's dictionary is cleared and refilled in place, and the same instance is
		// returned.
		MapDataDict.Clear();
		cinfo.AreaMapNumArr = new UnityScript.Lang.Array(MaxAreaNum);
		{
			for ( int i = 0 ; i < MaxAreaNum; i++ )
			{
				cinfo.AreaMapNumArr[i] =  new UnityScript.Lang.Array() ;
			}
		}
		// SaveMapContentArr must not be null. Dictionary.Add throws on a duplicate ID. There is no
		// area range check here, so each saved AreaID must be between 0 and MaxAreaNum-1.
		int n = SaveMapContentArr.Length;
		{
			for ( int i = 0 ; i < n; i++ )
			{
				int id = SaveMapContentArr[i].ID;
				int areaid = SaveMapContentArr[i].AreaID;
				MapDataDict.Add( id ,  SaveMapContentArr[i] );
				((cinfo.AreaMapNumArr[areaid]) as UnityScript.Lang.Array).push( id );
			}
		}
		{
			// Each area's map IDs are sorted by level, as InitMap sorts them.
			for ( int i = 0 ; i < MaxAreaNum; i++ )
			{
				((cinfo.AreaMapNumArr[i]) as UnityScript.Lang.Array).sort( new UnityScript.Lang.Array.Comparison( cinfo.CompMapLevel ));
			}
		}
		return MapDataDict;
	}
	
	public virtual  Dictionary<int,MapContent> InitMap( Dictionary<int,MapContent> MapDataDict ,  StoryMapSet cinfo )
	{
		MapDataDict.Clear();
		AreaContentArr = new AreaContent[MaxAreaNum];
		{
			for ( int i = 0 ; i < MaxAreaNum; i++ )
			{
				AreaContentArr[i] =  new AreaContent() ;
				AreaContentArr[i].ID = i;
				AreaContentArr[i].Name = "";
				AreaContentArr[i].PicID = -1;
				AreaContentArr[i].Describe = "";
			}
		}
		MapContentArr = new MapContent[MaxMapNum];
		{
			for ( int i = 0 ; i < MaxMapNum; i++ )
			{
				MapContentArr[i] =  new MapContent() ;
				MapContentArr[i].ID = i;
				MapContentArr[i].Name = "";
				MapContentArr[i].Level = 1;
				MapContentArr[i].Describe = "";
				MapContentArr[i].Position = "";
				MapContentArr[i].PicID = -1;
				MapContentArr[i].BossID = -1;
				MapContentArr[i].Size = new Vector2(5000, 5000);
				// MaxID 0 marks a map as unused; InitMap drops any map whose MaxID is still 0
				// after SetMap.
				MapContentArr[i].MaxID = 0;
				MapContentArr[i].NodeContentArr = new NodeContent[MaxNodeNum];
				{
					for ( int j = 0 ; j < MaxNodeNum; j++ )
					{
						MapContentArr[i].NodeContentArr[j] =  new NodeContent() ;
						MapContentArr[i].NodeContentArr[j].ID = j;
						MapContentArr[i].NodeContentArr[j].Name = "";
						MapContentArr[i].NodeContentArr[j].Describe = "";
						MapContentArr[i].NodeContentArr[j].Pos = new Vector2(0, 0);
						MapContentArr[i].NodeContentArr[j].PicID = -1;
						MapContentArr[i].NodeContentArr[j].BossID = -1;
						MapContentArr[i].NodeContentArr[j].ScreenRect = new Rect(0,0, 100, 100);
						MapContentArr[i].NodeContentArr[j].UseScreen = false;
					}
				}
				
			}
		}
		SetMap();
		cinfo.AreaMapNumArr = new UnityScript.Lang.Array(MaxAreaNum);
		{
			for ( int i = 0 ; i < MaxAreaNum; i++ )
			{
				cinfo.AreaMapNumArr[i] =  new UnityScript.Lang.Array() ;
			}
		}
		{
			for ( int i = 0 ; i < MaxMapNum; i++ )
			{
				// With the current SetMap, only maps 0 (MaxID 3) and 1 (MaxID 4) pass; the other
				// 5998 entries become null. A kept map whose AreaID is out of range still goes
				// into the dictionary but into no area list.
				if ( MapContentArr[i].MaxID > 0 )
				{
					MapContentArr[i].FreshData();
					int areaid = MapContentArr[i].AreaID;
					if ( ( areaid > -1 ) && ( areaid < MaxAreaNum ) )
					{
						((cinfo.AreaMapNumArr[areaid]) as UnityScript.Lang.Array).push( i );
					}
					MapDataDict.Add( i ,  MapContentArr[i] );
				}
				else
				{
					MapContentArr[i] = null;
				}
			}
		}
		MapContentArr = null;
		{
			for ( int i = 0 ; i < MaxAreaNum; i++ )
			{
				UnityScript.Lang.Array areaMaps = ( UnityScript.Lang.Array )cinfo.AreaMapNumArr[i];
				areaMaps.sort( new UnityScript.Lang.Array.Comparison( cinfo.CompMapLevel ));
			}
		}
		{
			// This snapshot follows the dictionary's enumeration order, and it is the array
			// CreateDataDict reads on later calls.
			SaveMapContentArr = new MapContent[MapDataDict.Count];
			int m = 0;
			System.Collections.Generic.KeyValuePair<int,MapContent> kv;
			System.Collections.IEnumerator iter = UnityScript.Lang.UnityRuntimeServices.GetEnumerator( MapDataDict );
			while ( iter.MoveNext() )
			{
				kv = ( System.Collections.Generic.KeyValuePair<int,MapContent> ) iter.Current;
				SaveMapContentArr[m] = kv.Value;
				UnityScript.Lang.UnityRuntimeServices.Update( iter , kv );
				m++;
			}
		}
		return MapDataDict;
	}

	public virtual void SetMap()
	{
		// Only areas 0 and 1 are authored; areas 2 to 5 keep their blank defaults.
		AreaContentArr[0].Name = "东海之滨";
		AreaContentArr[0].PicID = 0;
		AreaContentArr[0].Describe = "妖怪出没的海边";
		AreaContentArr[1].Name = "西域荒原";
		AreaContentArr[1].PicID = 1;
		AreaContentArr[1].Describe = "风沙之中藏着古老的守卫";

		MapContentArr[0].AreaID = 0;
		MapContentArr[0].Name = "海边小村";
		MapContentArr[0].Level = 1;
		MapContentArr[0].Describe = "村外出现了妖怪，去看看吧";
		MapContentArr[0].PicID = 0;
		MapContentArr[0].BossID = 1;
		// MaxID must be set before the SetNode calls, because SetNode compares nodeid with MaxID -
		// 1 to find the last stage. Here MaxID 3 makes node 2 the last one.
		MapContentArr[0].MaxID = 3;
		SetNode(0, 0, "村口", "在村口游荡的小妖", "小妖", 0, 1, -1, 100, 10, 1);
		SetNode(0, 1, "树林", "树林里藏着更多的小妖", "小妖", 0, 2, -1, 120, 12, 1);
		SetNode(0, 2, "山洞", "妖王的手下守在山洞里", "妖将", 1, 3, 0, 200, 20, 1);
		MapContentArr[0].NodeContentArr[0].Film = new FilmContent();
		MapContentArr[0].NodeContentArr[0].Film.TalkDataArr = new FilmTalkContent[] {
			NewTalk(0, 2, -1, "少年", "这就是村口的妖怪吗？"),
			NewTalk(0, -1, 0, "小妖", "哪里来的小子，快走开！") };
		MapContentArr[0].NodeContentArr[0].FilmHide = new FilmContent();
		MapContentArr[0].NodeContentArr[0].FilmHide.TalkDataArr = new FilmTalkContent[] {
			NewTalk(0, 2, -1, "少年", "小妖逃走了，继续前进吧。") };

		MapContentArr[1].AreaID = 0;
		MapContentArr[1].Name = "妖王山";
		MapContentArr[1].Level = 5;
		MapContentArr[1].Describe = "妖王就住在山顶的洞里";
		MapContentArr[1].PicID = 1;
		MapContentArr[1].BossID = 3;
		MapContentArr[1].MaxID = 4;
		MapContentArr[1].Film = new FilmContent();
		MapContentArr[1].Film.TalkDataArr = new FilmTalkContent[] {
			NewTalk(0, 2, -1, "村长", "妖王就住在这座山上，千万小心。"),
			NewTalk(0, -1, 3, "妖王", "想要上山，先打赢我的手下吧！") };
		// NewTalk leaves VoiceID unset, so it is assigned after the array is built.
		MapContentArr[1].Film.TalkDataArr[0].VoiceID = 0;
		SetNode(1, 0, "山脚", "山脚下有妖怪把守", "妖将", 2, 5, -1, 300, 30, 2);
		SetNode(1, 1, "山腰", "山路越来越难走", "妖将", 2, 6, -1, 320, 32, 2);
		SetNode(1, 2, "山顶", "山顶的风很大", "妖帅", 3, 7, 0, 350, 35, 2);
		SetNode(1, 3, "妖王洞", "妖王就在洞里等着你", "妖王", 3, 8, 1, 500, 50, 2);
	}

	// One stage: its boss card drops, and the last stage of a map has the boss look (type 1).
	public virtual void SetNode(int mapid, int nodeid, string name, string describe, string bossinfo, int bossid, int bosslevel, int skillid, int money, int exp, int action)
	{
		// mapid must index a map created by InitMap, and nodeid must be below MaxNodeNum (10).
		NodeContent node = MapContentArr[mapid].NodeContentArr[nodeid];
		node.Name = name;
		node.Describe = describe;
		// BossContent gets the same text as Describe.
		node.BossContent = describe;
		node.BossInfo = bossinfo;
		node.BossID = bossid;
		node.BossLevel = bosslevel;
		node.SkillID = skillid;
		node.Money = money;
		node.Exp = exp;
		node.Action = action;
		// For example, on map 1 (MaxID 4), only nodeid 3 gets TypeID 1, and PicID copies that
		// value.
		node.TypeID = (nodeid == MapContentArr[mapid].MaxID - 1) ? 1 : 0;
		node.PicID = node.TypeID;
		// This relies on node.Drop already holding an entry at DropList[0]; nothing here creates
		// it.
		node.Drop.DropList[0].DropID = bossid;
		node.Drop.DropList[0].DropType = (int) NL2DEnumInfo.REWRADTYPE.REWRADTYPE_CARD;
	}

	/// <summary>
	/// Sets only these five fields; any other field, such as VoiceID, keeps its default until the
	/// caller sets it.
	/// </summary>
	public virtual FilmTalkContent NewTalk(int backid, int leftid, int rightid, string headname, string content)
	{
		FilmTalkContent talk = new FilmTalkContent();
		talk.BackID = backid;
		talk.ShowLeftID = leftid;
		talk.ShowRightID = rightid;
		talk.HeadName = headname;
		talk.Content = content;
		return talk;
	}
}
