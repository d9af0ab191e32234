/*
 * Checks the data table components of the host scene, which is built here without a game server.
 * The first test reads the defaults each table starts with. The second shows that
 * RightDataInfo.CheckRight returns a refusal text below a level threshold and null at it. The
 * third serializes the CInner objects of two tables with Xml, wraps them in TextAssets on a new
 * GameObject and calls StartInfo, then reads the rebuilt lookups.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

public class DataTablesTests
{
	/// <summary>
	/// Serializes by the declared type T, so that a table can load its text through InfoText the
	/// same way it loads a file.
	/// </summary>
	static string Xml<T>(T inner)
	{
		var w = new StringWriter();
		new XmlSerializer(typeof(T)).Serialize(w, inner);
		return w.ToString();
	}

	[Fact]
	public void TheSceneStartsEveryTableWithItsDefaults()
	{
		using var s = new HostSession(false);
		var combine = s.Get<CombineDataInfo>("data");
		Assert.Equal(Enumerable.Range(0, 11), combine.CombineDataList.Cast<CombineInfo>().Select(c => c.ID));
		var counter = s.Get<CounterDataInfo>("data");
		Assert.Equal("1,2,3,4,5", string.Join(",", counter.CounterTypeDict["SHOP"].Cast<object>()));
		Assert.Equal("51", string.Join(",", counter.CounterTypeDict["BATTLE"].Cast<object>()));
		var gamble = s.Get<GambleDataInfo>("data").GambleItemIDDict;
		// The first 13 slots hold IDs 0 to 12, and every later slot is the -1 filler.
		Assert.Equal(Enumerable.Range(0, 13), gamble.Take(13));
		Assert.All(gamble.Skip(13), id => Assert.Equal(-1, id));
		Assert.Equal("21,23,24,25,26,27,28,29", string.Join(",", s.Get<RightDataInfo>("data").RightTypeDict["Story"].Cast<object>()));
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, s.Get<ShopItemInfo>("data").ShopItemNumArr);
		var story = s.Get<StoryMapSet>("data");
		// Each area entry prints its map numbers comma-joined, so this reads as area 0 holding
		// maps 0 and 1 and five empty areas.
		Assert.Equal("0,1;;;;;", string.Join(";", story.AreaMapNumArr.Cast<object>()));
		Assert.True(story.GetMapContainData(0).Level < story.GetMapContainData(1).Level);
	}

	[Fact]
	public void CheckRightRefusesAStorySubBelowItsLevel()
	{
		using var s = new HostSession(false);
		var right = s.Get<RightDataInfo>("data");
		// Level 14 gets the refusal text and level 15 gets null, so the threshold is inclusive.
		Assert.Equal("等级15开放镇妖塔", right.CheckRight("Story", 0, 0, 14));
		Assert.Null(right.CheckRight("Story", 0, 0, 15));
		Assert.Equal("等级3开放卡牌强化", right.CheckRight("QualityUpCard", 7, 0, 2));
	}

	[Fact]
	public void AnInnerReadFromXmlRebuildsTheSameLookups()
	{
		using var s = new HostSession(false);
		var go = new GameObject("xml tables");
		var story = go.AddComponent<StoryMapSet>();
		// Saved out of level order, the maps of an area come back sorted by level.
		s.Get<StoryMapSet>("data").CInner.SaveMapContentArr.Single(m => m.ID == 1).Level = 0;
		// The level change goes in before serializing, so the XML carries map 1 at level 0.
		story.InfoText = new TextAsset(Xml(s.Get<StoryMapSet>("data").CInner));
		var right = go.AddComponent<RightDataInfo>();
		right.InfoText = new TextAsset(Xml(s.Get<RightDataInfo>("data").CInner));
		// InfoText must be set before StartInfo, which builds the lookups from it.
		story.StartInfo();
		right.StartInfo();
		// With map 1 now at level 0, sorting by level puts it ahead of map 0, giving "1,0".
		Assert.Equal("1,0;;;;;", string.Join(";", story.AreaMapNumArr.Cast<object>()));
		Assert.Equal("妖王洞", story.GetMapContainData(1).NodeContentArr[3].Name);
		Assert.Equal("21,23,24,25,26,27,28,29", string.Join(",", right.RightTypeDict["Story"].Cast<object>()));
	}
}
