// Stand-in for the game's server: an HTTP server on 127.0.0.1 (free port) holding one player in memory; every reply is a JSON
// array computed from the request and that player. It also serves the resource update files.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServerStandIn
{
	public class GameServer
	{
		public Player Player = new Player();
		public int SaveFlagCount;
		public string VersionText = "[[\"b_1\",1],[\"i_1\",1]]";
		HttpListener listener;

		public string Start()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			string url = "http://127.0.0.1:" + port + "/";
			listener = new HttpListener();
			listener.Prefixes.Add(url);
			listener.Start();
			new Thread(Loop) { IsBackground = true }.Start(listener);
			return url;
		}

		public void Stop()
		{
			if (listener == null) return;
			listener.Close();
			listener = null;
		}

		public int GetFlag(int id) { lock (Player) return Player.Flags[id]; }

		void Loop(object o)
		{
			var l = (HttpListener)o;
			while (true)
			{
				HttpListenerContext ctx;
				try { ctx = l.GetContext(); } catch { return; }
				string path = ctx.Request.Url.AbsolutePath, body;
				if (path.EndsWith("version.txt")) body = VersionText;
				else if (path.EndsWith("b_1.assetbundle")) body = "base\n";
				else if (path.EndsWith("i_1.assetbundle")) body = "Info\n";
				else if (path == "/") lock (Player) body = Json(Handle(ctx.Request.QueryString));
				else { ctx.Response.StatusCode = 404; body = ""; }
				var bytes = Encoding.UTF8.GetBytes(body);
				try { ctx.Response.OutputStream.Write(bytes, 0, bytes.Length); ctx.Response.Close(); } catch { }
			}
		}

		object Handle(System.Collections.Specialized.NameValueCollection q)
		{
			var p = Player;
			switch (q["method"])
			{
				case "logon":
					return L(0, p.PersonData(), p.SaveData(), p.Notes.Cast<object>().ToList(), p.CardData(), p.SkillData(), p.RecordData(),
						p.Flags.Cast<object>().ToList());
				case "story":
					return Story(int.Parse(q["target"]), int.Parse(q["map"]), q["sweep"] == "1");
				case "saveflag":
					Array.Clear(p.Flags, 0, p.Flags.Length);
					var pairs = q["flags"].Split(',', StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split(':')).ToList();
					foreach (var kv in pairs) p.Flags[int.Parse(kv[0])] = int.Parse(kv[1]);
					SaveFlagCount++;
					return L(0, pairs.Count);
			}
			return L(1);
		}

		object Story(int target, int map, bool sweep)
		{
			var p = Player;
			int err = 0, sub = 0, node = 0, cost = 0;
			var m = Maps.FirstOrDefault(x => x.ID == map);
			var battle = L();
			var reward = L(0, 0, L());
			if (m == null || target < 0 || target >= m.Nodes.Length) err = 1;
			else if (p.Level < m.Level) err = 4;
			else if (!p.Cards.Any(c => c.Pos > 0)) { err = 4; sub = 2; }
			else if (sweep && p.Record(map) < 3) err = 2;
			else
			{
				node = sweep ? target : (p.SaveMap == map && p.SaveNode >= 0 ? Math.Min(p.SaveNode + 1, target) : 0);
				var nodes = sweep ? m.Nodes.Take(target + 1).ToArray() : new[] { m.Nodes[node] };
				cost = nodes.Sum(n => n.Action);
				if (p.Action < cost) { err = 3; sub = 0; }
				else
				{
					p.Action -= cost;
					bool win = true;
					if (!sweep)
					{
						var fight = new Battle(p.Cards.Where(c => c.Pos > 0).Select(c => new Fighter(c.Pos, c.Type, c.Level, false)).ToList(),
							new List<Fighter> { new Fighter(7, m.Nodes[node].Boss, m.Nodes[node].BossLevel, node == m.Nodes.Length - 1),
								new Fighter(8, m.Nodes[node].Boss, Math.Max(1, m.Nodes[node].BossLevel - 1), false) });
						battle = fight.Run();
						win = fight.Win;
						if (win) p.Won(map, node, fight.Score, node == m.Nodes.Length - 1);
					}
					if (win)
					{
						// Each won node drops its boss card, which joins the player's cards.
						var drops = nodes.Select(n => (object)n.Boss).ToList();
						reward = L(nodes.Sum(n => n.Money), nodes.Sum(n => n.Exp), drops);
						p.Money += nodes.Sum(n => n.Money);
						p.Exp += nodes.Sum(n => n.Exp);
						foreach (int t in drops) p.Cards.Add(new Player.Card { ID = p.Cards.Max(c => c.ID) + 1, Type = t, Level = 1 });
					}
				}
			}
			var stat = err == 0 ? L(node, 0, 0, map, cost, sweep ? 0 : -1) : L(-1, err, sub, map, -1, 0);
			return L(0, stat, p.PersonData(), p.SaveData(), p.RecordData(), battle, reward, p.CardData());
		}

		// Map needs, as the client's story table has them: id, level, and per node boss card, boss level, action, money, exp.
		public class Node { public int Boss, BossLevel, Action, Money, Exp; }
		public class Map { public int ID, Level; public Node[] Nodes; }
		static Node N(int boss, int lv, int act, int money, int exp) { return new Node { Boss = boss, BossLevel = lv, Action = act, Money = money, Exp = exp }; }
		public static readonly Map[] Maps = {
			new Map { ID = 0, Level = 1, Nodes = new[] { N(0, 1, 1, 100, 10), N(0, 2, 1, 120, 12), N(1, 3, 1, 200, 20) } },
			new Map { ID = 1, Level = 5, Nodes = new[] { N(2, 5, 2, 300, 30), N(2, 6, 2, 320, 32), N(3, 7, 2, 350, 35), N(3, 8, 2, 500, 50) } } };

		public static List<object> L(params object[] items) { return new List<object>(items); }

		static string Json(object o)
		{
			if (o == null) return "null";
			if (o is string s) return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
			if (o is System.Collections.IEnumerable e) return "[" + string.Join(",", e.Cast<object>().Select(Json)) + "]";
			return Convert.ToString(o, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
