// Stand-in for the game's server: computes a battle from the two sides' cards, in turns until one side falls or MaxTurnNum.
using System;
using System.Collections.Generic;
using System.Linq;
using static GameServerStandIn.GameServer;

namespace GameServerStandIn
{
	public class Fighter
	{
		// Per card type: hp, attack, defence at level 1 and their growth per level, area, class, star, skill type (-1 none).
		static readonly int[][] Types = {
			new[] { 300, 60, 40, 30, 6, 4, 0, 0, 1, 0 }, new[] { 220, 80, 30, 22, 8, 3, 0, 1, 2, 1 },
			new[] { 500, 40, 80, 50, 4, 8, 1, 2, 3, -1 }, new[] { 10, 0, 0, 0, 0, 0, 0, 0, 1, -1 } };
		public int Pos, Type, HP, MaxHP, Attack, Defence, SP, Skill;
		public bool Boss;

		public Fighter(int pos, int type, int level, bool boss)
		{
			var t = Types[type];
			Pos = pos; Type = type; Boss = boss; Skill = t[9];
			MaxHP = HP = t[0] + t[3] * (level - 1);
			Attack = t[1] + t[4] * (level - 1);
			Defence = t[2] + t[5] * (level - 1);
		}

		public List<object> Entry()
		{
			var t = Types[Type];
			return L(Pos, Type + (Boss ? 1000 : 0), MaxHP, 1, L(t[6], t[7], t[8], L(0)), L(Attack, Defence));
		}
	}

	public class Battle
	{
		public const int MaxTurnNum = 30, MaxSP = 20, SPGain = 7;
		public bool Win;
		public int Score;
		readonly List<Fighter> first, second;

		public Battle(List<Fighter> first, List<Fighter> second) { this.first = first; this.second = second; }

		// [cards, turns, summary (win, first turn number, max turns, waves, waves, score)]; an action is [null, srcPos, skill (0 plain, type + 1 cast), targets, srcSP].
		public List<object> Run()
		{
			var cards = first.Concat(second).Select(f => (object)f.Entry()).ToList();
			var order = first.Concat(second).OrderBy(f => (f.Pos - 1) % 6).ThenBy(f => f.Pos).ToList();
			var turns = new List<object>();
			while (turns.Count < MaxTurnNum && first.Any(f => f.HP > 0) && second.Any(f => f.HP > 0))
			{
				var turn = new List<object>();
				foreach (var src in order.Where(f => f.HP > 0))
				{
					var foes = (src.Pos < 7 ? second : first).Where(f => f.HP > 0).OrderBy(f => f.Pos).ToList();
					if (foes.Count == 0) break;
					bool cast = src.SP >= MaxSP && src.Skill >= 0;
					// Skill type 1 hits every foe, skill type 0 hits the front foe twice as hard; a plain attack the front foe.
					var dests = cast && src.Skill == 1 ? foes : foes.Take(1).ToList();
					int power = cast && src.Skill == 0 ? 2 * src.Attack : src.Attack;
					var targets = new List<object>();
					foreach (var d in dests)
					{
						int dmg = Math.Min(d.HP, Math.Max(1, power - d.Defence / 2));
						d.HP -= dmg;
						targets.Add(L(d.Pos, 0, -dmg, 0));
					}
					src.SP = cast ? 0 : Math.Min(MaxSP, src.SP + SPGain);
					turn.Add(L(null, src.Pos, cast ? src.Skill + 1 : 0, targets, src.SP));
				}
				turns.Add(turn);
			}
			Win = second.All(f => f.HP <= 0);
			int lost = first.Count(f => f.HP <= 0);
			Score = Win ? Math.Max(1, 3 - lost) : 0;
			return L(cards, turns, L(Win ? 1 : 0, 1, MaxTurnNum, 1, 1, Score));
		}
	}
}
