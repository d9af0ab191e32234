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
	
	private MapContent[] MapContentArr;
	
	
	public int MaxNodeNum;
	
	
	public int MaxMapNum;
	
	
	public bool Inited;
	
	public StoryDataInfoInner()
	{
		MaxAreaNum = 6;
		MaxNodeNum = 10;
		MaxMapNum = 6000;
	}
	
	public virtual  void SetData( bool usexml ,  StoryMapSet cinfo )
	{
		// Builds the defaults only once, and only when the data is not taken from XML; otherwise
		// it rebuilds the lookup from the saved maps.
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
		MapDataDict.Clear();
		// Each area gets its own list of map IDs; with MaxAreaNum 6 that is lists 0 to 5.
		cinfo.AreaMapNumArr = new UnityScript.Lang.Array(MaxAreaNum);
		{
			for ( int i = 0 ; i < MaxAreaNum; i++ )
			{
				cinfo.AreaMapNumArr[i] =  new UnityScript.Lang.Array() ;
			}
		}
		int n = SaveMapContentArr.Length;
		{
			for ( int i = 0 ; i < n; i++ )
			{
				int id = SaveMapContentArr[i].ID;
				int areaid = SaveMapContentArr[i].AreaID;
				// Dictionary.Add throws on a repeated ID, and the area index below is not
				// range-checked, so saved maps need unique IDs and an AreaID from 0 to
				// MaxAreaNum-1.
				MapDataDict.Add( id ,  SaveMapContentArr[i] );
				((cinfo.AreaMapNumArr[areaid]) as UnityScript.Lang.Array).push( id );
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
		// SetMap runs after the defaults are written, so it fills in the maps that are in use over
		// them.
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
				// Only maps with a MaxID above zero are kept; the rest are dropped so that only
				// used maps reach the lookup and the saved list.
				if ( MapContentArr[i].MaxID > 0 )
				{
					MapContentArr[i].FreshData();
					int areaid = MapContentArr[i].AreaID;
					// An area id outside 0 to MaxAreaNum-1 keeps the map in the lookup but leaves
					// it out of every area list.
					if ( ( areaid > -1 ) && ( areaid < MaxAreaNum ) )
					{
						((cinfo.AreaMapNumArr[areaid]) as UnityScript.Lang.Array).push( i );
					}
					// The key is the array index, which equals the map ID, so a duplicate key
					// cannot arise here.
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
				object __temp0 =  cinfo.AreaMapNumArr[i] ;
				if(!( __temp0 is UnityScript.Lang.Array ))
				{
					__temp0 =  Boo.Lang.Runtime.RuntimeServices.Coerce( __temp0, typeof( UnityScript.Lang.Array ) ) ;
				}
				UnityScript.Lang.Array tempArr = ( UnityScript.Lang.Array )__temp0;
				// Each area's map IDs are sorted with the level comparison from the map set.
				tempArr.sort( new UnityScript.Lang.Array.Comparison( cinfo.CompMapLevel ));
				cinfo.AreaMapNumArr[i] = tempArr;
			}
		}
		MapContentArr = null;
		{
			// Keeps the used maps so a later SetData call can rebuild the lookup without the
			// defaults.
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
	
}
