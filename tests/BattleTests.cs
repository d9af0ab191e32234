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

	// HP and SP bars, a death, the second side's wave 2, a final cast, a heal, and the result with its score.
	[Fact]
	public void BattlePlaysHpSpDeathsWavesFinalCastAndResult()
	{
		using var s = new HostSession(false);
		bool back = false;
		var data = A(A(Card(1, 0, 100, 1), Card(2, 1, 50, 1), Card(7, 2, 80, 1), Card(7, 1003, 30, 2)),
			A(A(Act(1, 1, 10, A(7, 0, -80, 0)), A(A(1, 2))),
			  A(Act(7, 2, 0, A(1, 0, -30, 0), A(2, 0, -50, 0)), Act(1, 0, 20, A(1, 0, 20, 0), A(7, 0, -30, 0)))),
			A(1, 1, 30, 1, 2, 3));
		var core = Start(s, data, a => back = true);
		var first = core.GetBattleCardObject(1).GetComponent<BattleCardControl>();
		Assert.Equal(4, core.CardPosDict.Count);
		Assert.False(core.GetBattleCardObject(7, 2).activeSelf);
		Assert.Equal(new[] { 120, 80 }, core.FirstPowerValues.Take(2));
		Assert.Equal(1f, first.HpControl.GetComponent<UISlider>().value);

		Assert.True(Until(() => core.GetBattleCardObject(7, 2).activeSelf));
		Assert.Equal(2, core.GetBattleNum(1));
		Assert.False(core.GetBattleCardObject(7, 1));
		Assert.Equal(0.5f, first.SpControl.GetComponent<UISlider>().value);
		Assert.True(first.CardAnimationControl.GetComponent<Animator>().GetBool("Rage1"));

		Assert.True(Until(() => core.FinalCast));
		Assert.Equal("Final2", core.FinalCastSkillData.GetFinalPic().name);
		Assert.Equal(3, core.FinalCastShowID);
		Assert.Equal(9, s.Get<AudioManager>("base").ShowCardVoiceType);
		Assert.True(Until(() => GameObject.Find("Battle/Effects/Number0")?.GetComponent<UILabel>().text == "+20"));

		Assert.True(Until(() => back));
		Assert.Equal(4, core.GetStat());
		Assert.True(core.ResultWin);
		Assert.Equal(90, first.HpControl.HP);
		Assert.True(core.CardPosDict.Values.All(card => !card));
		Assert.Empty(GameObject.FindGameObjectsWithTag("EffectObj"));
		Assert.Equal(3, s.Get<@base>("base").score);
		Assert.Empty(PlayerLoop.Errors);
	}
}
