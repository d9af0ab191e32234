/*
 * Drives the world map, world area and film screens through the host's command interpreter against
 * a running server and checks what the screens print. LoggedOn waits for the login data, and
 * OpenMap calls SetData before ShowUI so the screen opens on the chosen map. Several tests edit
 * PackNet or PackData state directly and then reopen or refresh a screen to see the effect. Film
 * tests follow the voice through Voice and the frames through the Info Tex labels.
 */
using System;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

// The world map screen and the films through the host, then the map and film rules.
public class MapTests
{
	/// <summary>
	/// Expected labels are built from the same InfoText strings that the screens use, so a text
	/// change does not break the asserts.
	/// </summary>
	static InfoText T = InfoText.GetInfo();

	/// <summary>
	/// The PackNet is copied into the local n because an out parameter cannot be captured by a
	/// lambda; the wait ends once the login reply has filled PersonDataArr.
	/// </summary>
	static HostSession LoggedOn(out PackNet net)
	{
		var s = new HostSession();
		var n = net = s.Get<PackNet>("data");
		s.WaitFor(() => n.PersonDataArr != null);
		return s;
	}

	static void OpenMap(HostSession s, int map)
	{
		s.Run("call \"World Map UI Logic\" NL2DWorldMapUI.SetData 0 " + map);
		s.Run("call \"Data Logic Root\" NL2DBaseUIManager.ShowUI WorldMapUI True");
	}

	static string P(HostSession s, string path) { return s.Run("print \"" + path + "\""); }

	// The film voice id, and the clip its source plays.
	static string Voice(HostSession s)
	{
		// Gives only the voice id when nothing plays, such as "-1", and gives the id, a space and
		// the clip when the source is playing, such as "0 Voice 0".
		return s.Run("call base AudioManager.VoiceID") + (s.Run("call \"base/Voice\" AudioSource.isPlaying") == "True" ? " " + s.Run("call \"base/Voice\" AudioSource.clip") : "");
	}

	[Fact]
	public void WorldMapShowsItsPanelsAndGoesBackToTheArea()
	{
		using var s = LoggedOn(out var net);
		OpenMap(s, 0);
		var content = P(s, "World Map Panel/Content");
		Assert.Contains("Map Name Label: active=True label=\"海边小村\"", content);
		Assert.Contains("Map Level Label: active=True label=\"" + T.INFOTEXT_MAP_NAME_MAPLV + "1\"", content);
		Assert.Contains("Map Action Label: active=True label=\"1\"", content);
		Assert.StartsWith("Content/Map Star/Star 03: active=True", P(s, "Content/Map Star/Star 03"));
		Assert.Contains("Node 03/Label: active=True label=\"(3 / 3)  山洞" + T.INFOTEXT_MAP_NAME_NODEBOSSADD + "\"", P(s, "Node List"));
		// Map 0 opens without a film, unlike map 1 in the next test.
		Assert.StartsWith("Film UI: active=False", P(s, "Film UI"));

		s.Run("click \"Control/Info Btn\"");
		Assert.Contains("Money Label: active=True label=\"" + T.INFOTEXT_MAP_NAME_NODEINFOMONEY + "100\"", P(s, "World Map Panel/Info"));
		// Clicking a node in the list switches the open info panel to that node's boss and
		// rewards.
		s.Run("click \"Node List/Node 03\"");
		var info = P(s, "World Map Panel/Info");
		Assert.Contains("Boss Name Label: active=True label=\"山洞\"", info);
		Assert.Contains("Item Tex 01: active=True tex=Card 1 Head", info);

		s.Run("click \"Control/Boss Btn\"");
		var title = P(s, "World Map Panel/Title");
		Assert.StartsWith("World Map Panel/Title: active=True", title);
		// The expected boss skill name comes from SkillInfoManager, so this checks the lookup
		// rather than a fixed text.
		Assert.Contains("Boss Skill Label: active=True label=\"" + s.Get<PackData>("data").SkillInfoManager.GetSkill(0).Name + "\"", title);
		Assert.Contains("Sweep Btn: active=True button=True", title);
		s.Run("click \"Title/Close Btn\"");
		Assert.StartsWith("World Map Panel/Title: active=False", P(s, "World Map Panel/Title"));

		// The first Back closes only the info panel, and the second leaves the map for the area
		// screen.
		s.Run("click \"Top UI/Back Btn\"");
		Assert.StartsWith("World Map Panel/Info: active=False", P(s, "World Map Panel/Info"));
		Assert.StartsWith("World Map UI: active=True", P(s, "World Map UI"));
		s.Run("click \"Top UI/Back Btn\"");
		Assert.StartsWith("World Map UI: active=False", P(s, "World Map UI"));
		Assert.Contains("Map Btn 01/Label: active=True label=\"海边小村\"", P(s, "World Area UI"));
	}

	[Fact]
	public void FilmsPageOnNextAndEndOnSkip()
	{
		using var s = LoggedOn(out var net);
		// Opening map 1 starts its film on its own, and the short wait lets the first frame show.
		OpenMap(s, 1);
		s.Run("wait 0.1");
		var film = P(s, "Film UI");
		Assert.Contains("Head Label: active=True label=\"村长\"", film);
		Assert.Contains("Head Tex Left: active=True tex=Card 2 Full", film);
		Assert.Contains("Head Tex Right: active=False", film);
		Assert.Contains("Back Tex: active=True tex=Area0", film);
		Assert.Equal("0 Voice 0", Voice(s));
		// The voice is stopped first, so the Sound button must start it again with the same id and
		// clip.
		s.Run("call base AudioManager.CastTypeVoice -1");
		s.Run("click \"Film Panel/Sound Btn\"");
		Assert.Equal("0 Voice 0", Voice(s));
		s.Run("click \"Film Panel/Next Btn\"");
		Assert.Contains("label=\"村长\"", P(s, "Info Tex/Head Label"));
		// The waits let each frame settle before the next Next click.
		s.Run("wait 0.2");
		s.Run("click \"Film Panel/Next Btn\"");
		Assert.Contains("label=\"妖王\"", P(s, "Info Tex/Head Label"));
		// The title stays closed while the film runs and opens on the boss node only after the
		// last frame.
		Assert.StartsWith("World Map Panel/Title: active=False", P(s, "World Map Panel/Title"));
		s.Run("wait 0.2");
		s.Run("click \"Film Panel/Next Btn\"");
		Assert.StartsWith("Film UI: active=False", P(s, "Film UI"));
		Assert.Contains("Boss Name Label: active=True label=\"妖王洞\"", P(s, "World Map Panel/Title"));

		s.Run("click \"Title/Do Btn\"");
		Assert.StartsWith("Film UI: active=True", P(s, "Film UI"));
		// Skip closes the film at once and clears the voice id to -1.
		s.Run("click \"Film Panel/Skip Btn\"");
		Assert.StartsWith("Film UI: active=False", P(s, "Film UI"));
		Assert.Equal("-1", Voice(s));

		OpenMap(s, 0);
		s.Run("wait 0.2");
		// On map 0 the node action buttons start their own films, each checked by its first line.
		s.Run("click \"Back/Normal/Do Btn 01\"");
		Assert.Contains("label=\"这就是村口的妖怪吗？\"", P(s, "Info Tex/Info Label"));
		s.Run("click \"Film Panel/Skip Btn\"");
		s.Run("wait 0.2");
		s.Run("click \"Back/Normal/Do Btn 01 01\"");
		Assert.Contains("label=\"小妖逃走了，继续前进吧。\"", P(s, "Info Tex/Info Label"));

		// A film whose end starts another: the other film opens on its first frame and keeps it.
		s.Run("click \"Film Panel/Skip Btn\"");
		s.Run("wait 0.2");
		var films = s.Get<NL2DFilmUI>("Film UI Logic");
		// The second film is started from the first film's end callback; after Skip it stays on
		// its first frame with OnShowID 0.
		films.ShowFilm(1, -1, false, () => films.ShowFilm(0, 0, true));
		s.Run("wait 0.2");
		s.Run("click \"Film Panel/Skip Btn\"");
		Assert.Contains("label=\"小妖逃走了，继续前进吧。\"", P(s, "Info Tex/Info Label"));
		Assert.Equal("0", s.Run("call \"Film UI Logic\" NL2DFilmUI.OnShowID"));
	}

	// The node list shows the window from the current node (the one after the saved node); Up/Down wrap around.
	[Fact]
	public void NodeWindowAndWrapAround()
	{
		using var s = LoggedOn(out var net);
		var save = (Array)net.SaveArr[0];
		// SaveArr[0] is edited in place, and OpenMap then builds the list from it. With save[1] at
		// 1, the list starts at the third of four nodes, the two remaining nodes fill the window,
		// and Node 03 is hidden.
		save[0] = 1; save[1] = 1; save[2] = 3;
		OpenMap(s, 1);
		var list = P(s, "Node List");
		Assert.Contains("Node 01/Label: active=True label=\"(3 / 4)  山顶\"", list);
		Assert.Contains("Node 02/Label: active=True label=\"(4 / 4)  妖王洞" + T.INFOTEXT_MAP_NAME_NODEBOSSADD + "\"", list);
		Assert.Contains("Node 03: active=False", list);
		Assert.StartsWith("Film UI: active=False", P(s, "Film UI"));
		s.Run("click \"Control/Info Btn\"");
		Assert.Contains("label=\"" + T.INFOTEXT_MAP_NAME_NOWNODE + "2\"", P(s, "Info/Node Head Label"));
		// Two Down clicks go past the fourth node back to the first, and Up wraps back to the
		// fourth.
		s.Run("click \"Info/Down Btn\"");
		s.Run("click \"Info/Down Btn\"");
		Assert.Contains("label=\"山脚\"", P(s, "Info/Boss Name Label"));
		s.Run("click \"Info/Up Btn\"");
		Assert.Contains("label=\"妖王洞\"", P(s, "Info/Boss Name Label"));
		// A node list button opens the stage it shows.
		s.Run("click \"Node List/Node 01\"");
		Assert.Contains("label=\"山顶\"", P(s, "Info/Boss Name Label"));
		// With the last stage cleared, the last stage stays the current one.
		save[1] = 3;
		OpenMap(s, 1);
		Assert.Contains("Node 01/Label: active=True label=\"(4 / 4)  妖王洞" + T.INFOTEXT_MAP_NAME_NODEBOSSADD + "\"", P(s, "Node List"));
		Assert.Contains("label=\"妖王洞\"", P(s, "Fight Name Label"));
	}

	// Sweep shows at three stars, or at one star when the player's point-add level reaches three; a formation over the
	// leadership sends no fight.
	[Fact]
	public void SweepAvailabilityAndLeadership()
	{
		using var s = LoggedOn(out var net);
		// The pushed record's second entry is read with PersonDataArr[10]: at 1 it enables Sweep
		// only while that index is 3, and at 0 it disables Sweep even then.
		var rec = new Array(new object[] { 1, 1 });
		net.RecordArr.push(rec);
		net.PersonDataArr[10] = 3;
		OpenMap(s, 1);
		s.Run("click \"Control/Boss Btn\"");
		Assert.Contains("button=True", P(s, "Title/Sweep Btn"));
		net.PersonDataArr[10] = 2;
		s.Run("click \"Control/Boss Btn\"");
		Assert.Contains("button=False", P(s, "Title/Sweep Btn"));
		net.PersonDataArr[10] = 3;
		rec[1] = 0;
		// The screen is refreshed after the record change, and the title is then reopened to show
		// it.
		s.Run("call \"World Map UI Logic\" NL2DWorldMapUI.Refresh");
		s.Run("click \"Control/Boss Btn\"");
		Assert.Contains("button=False", P(s, "Title/Sweep Btn"));

		// With PersonDataArr[9] at zero the fight is refused with the leadership text, and the
		// server player's Action still reads 20.
		net.PersonDataArr[9] = 0;
		s.Run("click \"Control/Fight Btn\"");
		s.Run("wait 0.3");
		Assert.Contains(T.INFOTEXT_DEFAULT_ERROR_LEADERSHIP, P(s, "Info UI Panel/Stat Label"));
		Assert.Equal(20, s.Server.Player.Action);
	}

	// A map or node with no film runs the callback at once; a film's end runs it once.
	[Fact]
	public void FilmFallbacks()
	{
		using var s = LoggedOn(out var net);
		var film = s.Get<NL2DFilmUI>("Film UI Logic");
		int n = 0;
		// Map 9 and node 0 of map 1 have no film here, so both callbacks run at once and n is
		// already 2 before any frame is waited for.
		film.ShowFilm(9, -1, false, () => n++);
		film.ShowFilm(1, 0, false, () => n++);
		Assert.Equal(2, n);
		Assert.StartsWith("Film UI: active=False", P(s, "Film UI"));
		film.ShowFilm(0, 0, true, () => n++);
		s.Run("wait 0.3");
		// Two OnNext calls page through this film and end it, so its callback runs once more and n
		// becomes 3.
		s.Run("call \"Film UI Logic\" NL2DFilmUI.OnNext null");
		s.Run("call \"Film UI Logic\" NL2DFilmUI.OnNext null");
		s.Run("wait 0.1");
		Assert.Equal(3, n);
	}

	// A map of a type the rights refuse shows the message and the area screen stays.
	[Fact]
	public void RefusedMapStaysOnArea()
	{
		using var s = LoggedOn(out var net);
		// Map 1 gets type 0, which the rights table refuses below level 15; this is the same text
		// CheckRight gives in the data tables test.
		s.Get<PackData>("data").GetMapInfo(1).TypeID = 0;
		s.Run("call \"World Area UI Logic\" NL2DWorldAreaUI.SetData 0 0");
		s.Run("call \"Data Logic Root\" NL2DBaseUIManager.ShowUI WorldAreaUI True");
		s.Run("click \"World Area UI/Map Btn 01\"");
		Assert.Contains("等级15开放镇妖塔", P(s, "Info UI Panel/Stat Label"));
		Assert.StartsWith("World Area UI: active=True", P(s, "World Area UI"));
		Assert.StartsWith("World Map UI: active=False", P(s, "World Map UI"));
		Assert.StartsWith("Film UI: active=False", P(s, "Film UI"));
	}
}
