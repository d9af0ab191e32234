using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

namespace NL2DHost
{
	// The typed commands (wait, click, key, print, call, quit) over the scene; the host and the tests share it.
	public class HostShell
	{
		public const float FrameTime = 1f / 30f;
		public const int StartFrames = 1;
		public readonly SceneLoader Scene;
		public bool Quit;
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
		readonly Stopwatch clock = Stopwatch.StartNew();

		// Builds the scene from host/scene.txt and runs the start frames.
		public HostShell(string serverUrl)
		{
			Scene = new SceneLoader { ServerUrl = serverUrl };
			Scene.Load(SceneLoader.Locate("scene.txt"));
			Frames(StartFrames);
		}

		// Frames at the fixed frame time, paced in real time (the WWW stand-in downloads for real).
		public void Frames(int n)
		{
			var start = clock.Elapsed;
			for (int i = 1; i <= n; i++)
			{
				PlayerLoop.Frame(FrameTime);
				var left = start + TimeSpan.FromSeconds(i * FrameTime) - clock.Elapsed;
				if (left > TimeSpan.Zero) Thread.Sleep(left);
			}
		}

		public string Execute(string line)
		{
			var a = Split(line);
			if (a.Count == 0) return "";
			var cmd = a[0].ToLowerInvariant();
			if (!"quit wait click key print call".Split(' ').Contains(cmd)) return "error: unknown command " + a[0];
			if (a.Count < (cmd == "call" ? 3 : cmd == "quit" ? 1 : 2)) return "error: usage: wait SECONDS | click PATH | key NAME | print PATH | call PATH Component.Member [args] | quit";
			int errors = PlayerLoop.Errors.Count;
			var r = Run(cmd, a);
			foreach (var g in PlayerLoop.Errors.Skip(errors).GroupBy(e => e.GetType().Name + ": " + e.Message + " (at " + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name))
				r += "\nframe error: " + g.Key + (g.Count() > 1 ? ", " + g.Count() + "x)" : ")");
			return r;
		}

		string Run(string cmd, List<string> a)
		{
			try
			{
				switch (cmd)
				{
					case "wait": Frames((int)Math.Ceiling(float.Parse(Unq(a[1]), Inv) / FrameTime - 1e-3)); return "ok";
					case "click":
						var go = Need(a[1]);
						if (!go.activeInHierarchy) return "skipped: " + Unq(a[1]) + " is not active";
						var b = go.GetComponent<UIButton>();
						if (b != null && !b.isEnabled) return "skipped: button disabled";
						go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
						Frames(1);
						return "ok";
					case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), Unq(a[1]), true)); Frames(1); return "ok";
					case "print": return Print(Need(a[1]), Unq(a[1]));
					case "call": return Call(Need(a[1]), Unq(a[2]), a.Skip(3).ToList());
				}
				Quit = true;
				return "bye";
			}
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				return "error: " + e.GetType().Name + ": " + e.Message;
			}
		}

		// Any object, active or not: Unity's Find first, else a path ending in these names under the scene's roots.
		public GameObject Find(string path)
		{
			var go = GameObject.Find(path);
			if (go != null) return go;
			var parts = path.Trim('/').Split('/');
			foreach (var r in Scene.Roots)
				if (r != null && (go = Search(r.transform, parts)) != null) return go;
			return null;
		}

		static GameObject Search(Transform t, string[] parts)
		{
			var u = t;
			for (int i = parts.Length - 1; i >= 0 && u != null && u.name == parts[i]; i--, u = u.parent)
				if (i == 0) return t.gameObject;
			foreach (Transform c in t)
			{
				var f = Search(c, parts);
				if (f != null) return f;
			}
			return null;
		}

		GameObject Need(string path) { return Find(Unq(path)) ?? throw new Exception("no object " + Unq(path)); }

		string Print(GameObject go, string path)
		{
			var sb = new StringBuilder(path + ": active=" + go.activeSelf + Widgets(go));
			Walk(go.transform, "", sb);
			return sb.ToString();
		}

		static void Walk(Transform t, string rel, StringBuilder sb)
		{
			foreach (Transform c in t)
			{
				var w = Widgets(c.gameObject);
				if (w != "") sb.Append("\n  " + rel + c.name + ": active=" + c.gameObject.activeSelf + w);
				Walk(c, rel + c.name + "/", sb);
			}
		}

		static string Widgets(GameObject go)
		{
			var s = "";
			var l = go.GetComponent<UILabel>();
			if (l != null) s += " label=\"" + (l.text ?? "").Replace("\n", "\\n") + "\"";
			var x = go.GetComponent<UITexture>();
			if (x != null) s += " tex=" + (x.mainTexture != null ? x.mainTexture.name : "null") + (x.enabled ? "" : " enabled=False");
			var sl = go.GetComponent<UISlider>();
			if (sl != null) s += " slider=" + sl.value.ToString(Inv);
			var tg = go.GetComponent<UIToggle>();
			if (tg != null) s += " toggle=" + tg.value;
			var b = go.GetComponent<UIButton>();
			if (b != null) s += " button=" + b.isEnabled;
			return s;
		}

		string Call(GameObject go, string cm, List<string> args)
		{
			int dot = cm.IndexOf('.');
			var cname = dot < 0 ? throw new Exception("expected Component.Member") : cm.Substring(0, dot).TrimStart('@');
			var name = cm.Substring(dot + 1);
			var comp = go.GetComponents<Component>().FirstOrDefault(c => Is(c.GetType(), cname)) ?? throw new Exception(go.name + " has no " + cname);
			var t = comp.GetType();
			const BindingFlags bf = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
			foreach (var m in t.GetMethods(bf).Where(m => m.Name == name).OrderBy(m => m.GetParameters().Length))
			{
				var ps = m.GetParameters();
				if (ps.Length < args.Count || ps.Skip(args.Count).Any(p => !p.IsOptional)) continue;
				object[] vals;
				try { vals = ps.Select((p, i) => i < args.Count ? SceneLoader.Convert(args[i], p.ParameterType, Find) : p.DefaultValue).ToArray(); }
				catch { continue; }
				var r = m.Invoke(m.IsStatic ? null : comp, vals);
				if (r is IEnumerator e) { ((MonoBehaviour)comp).StartCoroutine(e); return "coroutine started"; }
				return m.ReturnType == typeof(void) ? "ok" : Fmt(r);
			}
			var f = t.GetField(name, bf);
			var pr = f == null ? t.GetProperty(name, bf) : null;
			if (f == null && pr == null) throw new Exception("no " + t.Name + "." + name + " taking " + args.Count + " args");
			if (args.Count == 1)
			{
				var v = SceneLoader.Convert(args[0], f?.FieldType ?? pr.PropertyType, Find);
				if (f != null) f.SetValue(comp, v); else pr.SetValue(comp, v);
			}
			return Fmt(f != null ? f.GetValue(comp) : pr.GetValue(comp));
		}

		static bool Is(Type t, string name)
		{
			for (; t != null; t = t.BaseType) if (t.Name == name) return true;
			return false;
		}

		public static string Fmt(object o)
		{
			if (o == null) return "null";
			if (o is string s) return s;
			if (o is UnityEngine.Object u) return u ? u.name : "null";
			if (o is IFormattable f) return f.ToString(null, Inv);
			if (o is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Fmt)) + "]";
			return o.ToString();
		}

		// Splits on blanks outside double quotes; quotes stay on the token (Convert reads "x" as the string x).
		static List<string> Split(string line)
		{
			var r = new List<string>();
			var sb = new StringBuilder();
			bool q = false;
			foreach (var ch in line + " ")
			{
				if (ch == '"') q = !q;
				if (char.IsWhiteSpace(ch) && !q) { if (sb.Length > 0) r.Add(sb.ToString()); sb.Clear(); }
				else sb.Append(ch);
			}
			return r;
		}

		static string Unq(string s) { return s.Length > 1 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s; }
	}
}
