/*
 * Each test drives a HostSession through text commands ("call", "print", "click", "key", "wait")
 * and sets the test server's Player fields to pick which reply comes back. Tests start from
 * LoggedOn, which treats a filled PersonDataArr as the end of logon. Screen state is read from
 * printed "name: active=… label=…" text. Replies arrive asynchronously, so checks after a request
 * go through WaitFor.
 */
using System;
using UnityEngine;
using Xunit;

// The network side: logon, frame update, server replies, checks, story fight and sweep requests, through the host.
public class NetTests
{
	/// <summary>
	/// Quoted because the object name has spaces and must stay one argument in a command string.
	/// </summary>
	const string Mgr = "\"Data Logic Root\"";

	/// <summary>
	/// Copies net into n because a C# lambda cannot capture an out parameter. The WaitFor result is
	/// not asserted here, so a logon that never finishes only shows up in later checks.
	/// </summary>
	static HostSession LoggedOn(out PackNet net)
	{
		var s = new HostSession();
		var n = net = s.Get<PackNet>("data");
		s.WaitFor(() => n.PersonDataArr != null);
		return s;
	}

	static NL2DBaseUIManager Manager(HostSession s) { return s.Get<NL2DBaseUIManager>("Data Logic Root"); }

	/// <summary>
	/// Reads the info popup's label, where server error texts land.
	/// </summary>
	static string Info(HostSession s) { return s.Run("print \"Info UI Panel/Stat Label\""); }

	// The logon opens the main screens and the notes; the title intro only for a player without flags 0 and 1.
	[Fact]
	public void LogonFillsTheMainScreensTheNotesAndTheDueIntro()
	{
		using var s = LoggedOn(out _);
		Assert.Contains("active=False", s.Run("print \"Logon UI\""));
		foreach (var ui in new[] { "Top UI", "Down UI", "MainPage UI" })
			Assert.StartsWith(ui + ": active=True", s.Run("print \"" + ui + "\""));
		Assert.Contains("Level Label: active=True label=\"10\"", s.Run("print \"Top UI\""));
		// The last argument is precision: the volume must match 0.7 to three decimal places.
		Assert.Equal(0.7f, s.Get<AudioManager>("base").MusicVolume, 3);
		Assert.True(Manager(s).UICamera.enabled);
		Assert.Equal("False", s.Run("call base @base.GUIInit"));
		Assert.Contains("Note Label: active=True label=\"公告：欢迎来到东海之滨！\"", s.Run("print \"Note UI\""));
		Assert.StartsWith("Guide UI/Guide Panel/Content: active=False", s.Run("print \"Guide UI/Guide Panel/Content\""));

		// Clearing both flags and logging on again makes the intro due on the second logon.
		s.Server.Player.Flags[0] = s.Server.Player.Flags[1] = 0;
		s.Run("call data PackNet.DoLogon");
		Assert.True(s.WaitFor(() => s.Run("print \"Guide UI/Guide Panel/Content\"").Contains("Content: active=True")));
		Assert.Equal("Intro", s.Run("call \"base/Music\" AudioSource.clip"));
	}

	[Fact]
	public void WaitingStatesAndEscape()
	{
		using var s = LoggedOn(out var net);
		var waiting = s.Get<NL2DWaitingUI>("Waiting UI Logic");
		s.Run("key Escape");
		Assert.Contains("active=True", s.Run("print \"Exit UI\""));
		s.Run("call data PackNet.SaveFlag");
		// The short wait catches state 1 while the save request is still in flight, before the
		// reply sets it back to 0.
		s.Run("wait 0.03");
		Assert.Equal(1, waiting.NowStat);
		Assert.True(s.WaitFor(() => waiting.NowStat == 0));
		// With the server stopped, the request ends in waiting state 2 and last error 2.
		s.Server.Stop();
		s.Run("call data PackNet.SaveFlag");
		Assert.True(s.WaitFor(() => waiting.NowStat == 2));
		Assert.Equal("2", s.Run("call base @base.CheckLastError"));
		// Start returns the new address, which must go into ServerURL before the next request can
		// reach the server.
		net.ServerURL = s.Server.Start();
		s.Run("call data PackNet.SaveFlag");
		Assert.True(s.WaitFor(() => waiting.NowStat == 0));
		Assert.Equal("-1", s.Run("call base @base.CheckLastError"));
	}

	static void OpenMap0(HostSession s)
	{
		s.Run("call \"World Map UI Logic\" NL2DWorldMapUI.SetData 0 0");
		s.Run("call " + Mgr + " NL2DBaseUIManager.ShowUI WorldMapUI True");
	}

	[Fact]
	public void StoryRepliesAndNotes()
	{
		using var s = LoggedOn(out var net);
		var mgr = Manager(s);
		// Zero action makes the first fight fail on action before level or map are checked.
		s.Server.Player.Action = 0;
		s.Run("call data PackNet.DoStoryFight 2 0 false false");
		Assert.True(s.WaitFor(() => Info(s).Contains(InfoText.GetInfo().INFOTEXT_FIGHT_ERROR_ACTION)));
		s.Server.Player.Level = 4;
		s.Run("call data PackNet.DoStoryFight 3 1 false false");
		Assert.True(s.WaitFor(() => Info(s).Contains(InfoText.GetInfo().INFOTEXT_FIGHT_ERROR_LV)));
		// After the level failure, the test expects SaveCmdStat to start with -1, the player's
		// level 4 and 0.
		Assert.Equal(new object[] { -1, 4, 0 }, new[] { net.SaveCmdStat[0], net.SaveCmdStat[1], net.SaveCmdStat[2] });

		s.Run("call data PackNet.DoStoryFight 3 0 false false");
		Assert.True(s.WaitFor(() => Info(s).Contains(InfoText.GetInfo().INFOTEXT_FIGHT_ERROR_MAP)));
		Assert.Equal(new object[] { -1, 1 }, new[] { net.SaveCmdStat[0], net.SaveCmdStat[1] });

		s.Run("call \"Note UI Logic\" NL2DNoteUI.ShowUI false");
		// An empty InfoArr leaves CheckNote nothing to show, so Note UI stays hidden.
		net.InfoArr = new UnityScript.Lang.Array();
		s.Run("call " + Mgr + " NL2DBaseUIManager.CheckNote");
		Assert.Contains("active=False", s.Run("print \"Note UI\""));

		s.Server.Player.Action = 20;
		s.Server.Player.Level = 10;
		s.Run("call data PackNet.DoStoryFight 2 0 false false");
		// Either the battle-enter waiting flag or scene 1 counts as entering the fight.
		Assert.True(s.WaitFor(() => mgr.OnBattleEnterWaiting || mgr.NowScene == 1));
		Assert.True(s.WaitFor(() => s.Run("call base @base.CheckBattleStat") == "True"));
	}

	// CheckUINew("ALL") sets the world and gamble markers from their screens (the world's goes once every open map has a
	// record); the changeposskill reply refreshes the card and skill packs, which fill the list screen.
	[Fact]
	public void NewMarkersAndPackRefresh()
	{
		using var s = LoggedOn(out var net);
		Assert.StartsWith("World Btn/New: active=True", s.Run("print \"World Btn/New\""));
		Assert.StartsWith("Gamble Btn/New: active=True", s.Run("print \"Gamble Btn/New\""));
		Assert.StartsWith("Mail Btn/New: active=False", s.Run("print \"Mail Btn/New\""));
		// Adds one record entry so the next ALL check finds the open map recorded and clears the
		// world marker.
		net.RecordArr.push(new UnityScript.Lang.Array(1, 0));
		s.Run("call " + Mgr + " NL2DBaseUIManager.CheckUINew ALL");
		Assert.StartsWith("World Btn/New: active=False", s.Run("print \"World Btn/New\""));
		Assert.Contains("Page Label: active=True label=\"\"", s.Run("print \"List UI\""));
		s.Run("call " + Mgr + " NL2DBaseUIManager.ProcNet changeposskill");
		Assert.Contains("Page Label: active=True label=\"1 / 2\"", s.Run("print \"List UI\""));
	}

	[Fact]
	public void RightsAndEmptyFormation()
	{
		using var s = LoggedOn(out var net);
		// Index 7 holds the level. Story opens at 15, so 14 is refused with the level message and
		// 15 passes.
		net.PersonDataArr[7] = 14;
		Assert.Equal("False", s.Run("call " + Mgr + " NL2DBaseUIManager.CheckAction Story 0"));
		Assert.Contains("等级15开放镇妖塔", Info(s));
		net.PersonDataArr[7] = 15;
		Assert.Equal("True", s.Run("call " + Mgr + " NL2DBaseUIManager.CheckAction Story 0"));
		// Zeroing field 6 of every card empties the formation, so CheckBattleEmpty reports True
		// and shows the empty-fight text.
		foreach (UnityScript.Lang.Array card in net.CardArr) card[6] = 0;
		Assert.Equal("True", s.Run("call " + Mgr + " NL2DBaseUIManager.CheckBattleEmpty true"));
		Assert.Contains(InfoText.GetInfo().INFOTEXT_DEFAULT_ERROR_FIGHTEMPTY, Info(s));
	}

	[Fact]
	public void FightAndSweepRequests()
	{
		using var s = LoggedOn(out _);
		OpenMap0(s);
		s.Run("click \"Control/Boss Btn\"");
		s.Run("click \"Title/Sweep Btn\"");
		Assert.True(s.WaitFor(() => s.Run("print \"Reward UI\"").StartsWith("Reward UI: active=True")));
		// Action reads 17 after the sweep and 16 after the fight, so the fight costs one more.
		Assert.Equal(17, s.Server.Player.Action);

		s.Run("click \"Control/Fight Btn\"");
		Assert.True(s.WaitFor(() => s.Run("call base @base.CheckBattleStat") == "True"));
		Assert.Equal(16, s.Server.Player.Action);
	}
}
