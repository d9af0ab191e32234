using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

public class BattleTests
{
	static Array A(params object[] items) { return new Array(items); }
	// [pos, id, maxHP, wave, [area, class, star, [arrange]], [attack, defence]]
	static Array Card(int pos, int id, int hp, int wave) { return A(pos, id, hp, wave, A(0, 1, 2, A((object)0)), A(60, 40)); }
	// [special, src, skill, [[dest, effect, hp change, extra]...], src SP]
	static Array Act(int src, int skill, int sp, params Array[] targets) { return A(null, src, skill, new Array((object[])targets), sp); }

	static bool Until(Func<bool> done, float seconds = 30)
	{
		for (int i = 0; i < seconds * 30 && !done(); i++) PlayerLoop.Frame(1f / 30);
		return done();
	}

	// Battle data in the server's layout, through @base.PrepareData, as the game base starts it after a story reply.
	static BattleCore Start(HostSession s, Array data, Action<Array> back)
	{
		s.Get<PackNet>("data").BattleArr = data;
		var core = s.Get<BattleCore>("Battle");
		core.StartCoroutine(core.StartBattle(back));
		PlayerLoop.Frame(1f / 30);
		core.SetPause(false);
		return core;
	}

	static HostSession LoggedOn()
	{
		var s = new HostSession();
		s.WaitFor(() => s.Get<PackNet>("data").PersonDataArr != null);
		return s;
	}

	// A story fight from the world map, as the host runs it: map screen, Fight Btn, until the battle scene is on.
	static BattleCore Fight(HostSession s)
	{
		s.Run("call \"World Map UI Logic\" NL2DWorldMapUI.SetData 0 0");
		s.Run("call \"Data Logic Root\" NL2DBaseUIManager.ShowUI WorldMapUI True");
		s.Run("click \"Control/Fight Btn\"");
		var mgr = s.Get<NL2DBaseUIManager>("Data Logic Root");
		s.WaitFor(() => mgr.NowScene == 1);
		return s.Get<BattleCore>("Battle");
	}

	[Fact]
	public void StoryFightPlaysTheBattleAndReturnsToTheMap()
	{
		using var s = LoggedOn();
		s.Server.Player.Level = 12;
		var core = Fight(s);
		var mgr = s.Get<NL2DBaseUIManager>("Data Logic Root");
		Assert.StartsWith("UI Scene Root: active=False", s.Run("print \"UI Scene Root\""));
		Assert.StartsWith("Fight Scene Root: active=True", s.Run("print \"Fight Scene Root\""));
		Assert.StartsWith("Fight UI: active=True", s.Run("print \"Fight UI\""));
		Assert.Equal("Battle", s.Run("call \"base/Music\" AudioSource.clip"));
		s.Run("click \"Fight UI Panel/Control/Speed Btn\"");
		var board = s.Run("print Battle");
		Assert.Contains("BattleCard1_1/BattleHpRoot1_1/BattleHpBase1_1: active=True slider=1", board);
		Assert.Contains("BattleCard7_1/BattleHpRoot7_1/BattleHpBase7_1: active=True slider=1", board);

		s.Run("call Battle BattleCore.DelayFactor 0.2");
		Assert.True(Until(() => GameObject.Find("Battle/Effects/Number0")));
		Assert.Matches("label=\"-[0-9]+\"", s.Run("print Battle/Effects/Number0"));
		Assert.True(Until(() => core.GetStat() == 2));
		Assert.Contains(core.CardPosDict.Values, card => !card);
		Assert.True(Until(() => s.Get<Transform>("Film UI").gameObject.activeSelf));
		s.Run("click \"Film Panel/Skip Btn\"");
		Assert.True(Until(() => mgr.NowScene == 0, 2));
		Assert.Equal(core.ResultWin, mgr.OnBattleWin);
		Assert.Equal("Menu", s.Run("call \"base/Music\" AudioSource.clip"));
		Assert.StartsWith("World Map UI: active=True", s.Run("print \"World Map UI\""));
		// The fight HUD goes with the battle scene; the speed chosen in the battle is kept for the next one.
		Assert.StartsWith("Fight UI: active=False", s.Run("print \"Fight UI\""));
		Assert.Equal(3, s.Get<NL2DFightUI>("Fight UI Logic").SpeedType);
		Assert.Contains("Level Label: active=True label=\"12\"", s.Run("print \"Top UI\""));
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void FightHudFollowsTheBattle()
	{
		using var s = LoggedOn();
		var core = Fight(s);
		const string P = "\"Fight UI Panel/";
		s.Run("wait 0.4");
		Assert.Contains("label=\"1 / 1\"", s.Run("print " + P + "Content/Fight Enemy Info\""));
		// Without time scaling the speed button cuts the battle delay to a third and, a refresh later, restores it.
		var hud = s.Get<NL2DFightUI>("Fight UI Logic");
		hud.TimeScaleMode = false;
		s.Run("click " + P + "Control/Speed Btn\"");
		Assert.Equal(0.2f, core.DelayFactor, 3);
		s.Run("wait 0.4");
		s.Run("click " + P + "Control/Speed Btn\"");
		Assert.Equal(0.6f, core.DelayFactor, 3);
		hud.TimeScaleMode = true;
		Assert.Contains("label=\"" + core.GetTurnNum() + " / 30\"", s.Run("print " + P + "Content/Turn Info\""));
		s.Run("click " + P + "Control/Speed Btn\"");
		Assert.Equal(3f, Time.timeScale);
		Assert.Contains("label=\"X 3\"", s.Run("print " + P + "Control/Speed Label\""));
		s.Run("click " + P + "Control/Help Btn\"");
		int turn = core.GetTurnNum();
		s.Run("wait 0.5");
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("Help: active=True", s.Run("print " + P + "Help\""));
		Assert.Equal(turn, core.GetTurnNum());
		s.Run("click " + P + "Control/Help Btn\"");
		Assert.Equal(3f, Time.timeScale);

		var name = s.Get<UITexture>("Fight UI Panel/Final/Name Tex");
		var fall = s.Get<Transform>("Fight UI Panel/Content/Fight Info 02/Circle/Effects/Back 02").gameObject;
		bool pulse = false;
		Assert.True(Until(() => (pulse |= fall.activeSelf) && name.gameObject.activeSelf && name.mainTexture.name == "Final2"));
		Assert.Contains("Back 04: active=True tex=FinalPanel1", s.Run("print " + P + "Final\""));
		s.Run("click " + P + "Control/Speed Btn\"");
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("label=\"X 1\"", s.Run("print " + P + "Control/Speed Label\""));
		Assert.True(Until(() => core.GetStat() == 2));
		Until(() => false, 3); // the end effect starts 2 s after the end: a second one would show by now
		var strip = s.Get<UISlider>("Fight UI Panel/Content/Fight Info 01/Strip");
		Assert.Equal(1f * core.FirstPowerValues[0] / core.MaxFirstPowerValues[0], strip.value, 3);
		Assert.Single(GameObject.FindGameObjectsWithTag("EffectObj"), e => e.name == (core.ResultWin ? "win" : "lose"));
		var bonus = s.Get<Transform>("Fight UI Panel/Bonus").gameObject;
		Assert.True(Until(() => bonus.activeSelf));
		Assert.True(Until(() => s.Get<Transform>("Film UI").gameObject.activeSelf));
		Assert.False(bonus.activeSelf);
		Assert.Equal("True", s.Run("call base @base.CheckBattleStat"));
		Assert.Empty(PlayerLoop.Errors);
	}

	// HP and SP bars, a death, the second side's wave 2, a final cast, a heal, and the result with its score.
	[Fact]
	public void BattlePlaysHpSpDeathsWavesFinalCastAndResult()
	{
		using var s = new HostSession(false);
		bool back = false;
		var data = A(A(Card(1, 0, 100, 1), Card(2, 1, 50, 1), Card(7, 2, 80, 1), Card(8, 1003, 30, 2)),
			A(A(Act(1, 1, 10, A(7, 0, -80, 0)), A(A(1, 2))),
			  A(Act(8, 2, 0, A(1, 0, -30, 0), A(2, 0, -50, 0)), Act(1, 0, 20, A(1, 0, 20, 0), A(8, 0, -30, 0)))),
			A(1, 1, 30, 1, 2, 3));
		var core = Start(s, data, a => back = true);
		var first = core.GetBattleCardObject(1).GetComponent<BattleCardControl>();
		Assert.Equal(4, core.CardPosDict.Count);
		Assert.False(core.GetBattleCardObject(8, 2).activeSelf);
		Assert.Equal(new[] { 120, 80 }, core.FirstPowerValues.Take(2));
		Assert.Equal(1f, first.HpControl.GetComponent<UISlider>().value);

		Assert.True(Until(() => core.GetBattleCardObject(8, 2).activeSelf));
		Assert.Equal(2, core.GetBattleNum(1));
		Assert.False(core.GetBattleCardObject(7, 1));
		Assert.Equal(0.5f, first.SpControl.GetComponent<UISlider>().value);

		Assert.True(Until(() => core.FinalCast));
		Assert.Equal("Final2", core.FinalCastSkillData.GetFinalPic().name);
		Assert.Equal(3, core.FinalCastShowID);
		Assert.Equal("Card 3 Voice 9", s.Run("call \"base/Card Voice\" AudioSource.clip"));
		Assert.True(Until(() => GameObject.Find("Battle/Effects/Number0")?.GetComponent<UILabel>().text == "+20"));

		Assert.True(Until(() => back));
		Assert.Equal(4, core.GetStat());
		Assert.True(core.ResultWin);
		Assert.Equal(90, first.HpControl.HP);
		Assert.True(core.CardPosDict.Values.All(card => !card));
		Assert.Empty(GameObject.FindGameObjectsWithTag("EffectObj"));
		Assert.Equal(3, s.Get<@base>("base").score);
		Assert.Equal(110, core.BonusScore);
		Assert.Empty(PlayerLoop.Errors);
	}

	// Without a summary the shown wave counts come from the cards; a title info of three fields has no arrangement; a wave
	// switch that keeps the card on the board sends the hits to it; a second hit on a fallen card takes nothing more from
	// its side.
	[Fact]
	public void WavesWithoutSummaryKeptCardsAndFallenCards()
	{
		using var s = new HostSession(false);
		bool back = false;
		var data = A(A(Card(1, 0, 100, 1), A(7, 2, 80, 1, A(1, 2, 3), A(60, 40)), Card(7, 1, 50, 2)),
			A(A(A(A(1, 2, 2))), A(Act(1, 0, 5, A(7, 0, -80, 0), A(7, 0, -10, 0)))));
		var core = Start(s, data, a => back = true);
		Assert.Equal((1, 2), (core.FirstBattleNumMaxShow, core.SecondBattleNumMaxShow));
		var foe = core.GetBattleCardObject(7).GetComponent<BattleCardControl>();
		Assert.Equal((1, 2, 3, null), (foe.CardArea, foe.CardClass, foe.CardStar, foe.CardArrange));
		Assert.True(Until(() => back));
		Assert.Equal((0, 0), (foe.HpControl.HP, core.SecondPowerValues[0]));
		Assert.Empty(PlayerLoop.Errors);
	}

	// Pause holds the turns; past MaxTurnNum the battle ends with turns left, and the next battle plays none of them.
	[Fact]
	public void PauseHoldsTurnsAndMaxTurnEndsTheBattle()
	{
		using var s = new HostSession(false);
		var turn = A(Act(1, 0, 5, A(7, 0, -1, 0)), Act(1, 0, 5, A(7, 0, -1, 0)));
		var core = Start(s, A(A(Card(1, 0, 100, 1), Card(7, 2, 80, 1)), A(turn, turn, turn), A(0, 1, 30, 1, 1, 0)), a => { });
		var foe = core.GetBattleCardObject(7).GetComponent<BattleCardControl>().HpControl;
		core.SetPause(true);
		Assert.False(Until(() => core.GetTurnNum() > 0, 5));
		core.SetPause(false);
		core.MaxTurnNum = 1;
		Assert.True(Until(() => core.GetStat() == 4));
		Assert.Equal(2, core.GetTurnNum());
		Assert.Equal(77, foe.HP);
		Assert.False(core.ResultWin);
		// The next battle starts with none of the cut turn's actions left.
		Start(s, A(A(Card(1, 0, 100, 1), Card(7, 2, 80, 1)), A(), A(0, 1, 30, 1, 1, 0)), a => { });
		foe = core.GetBattleCardObject(7).GetComponent<BattleCardControl>().HpControl;
		Assert.True(Until(() => core.GetStat() == 4));
		Assert.Equal(80, foe.HP);
	}
}
