using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace NL2DHost
{
	// Builds the scene from host/scene.txt: "Path | Comp, Comp | Comp.Field=value ; ..." or "Path < Source" (a copy).
	public class SceneLoader
	{
		public readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();
		public readonly List<GameObject> Roots = new List<GameObject>();
		public string ServerUrl;
		static Dictionary<string, Type> types;

		public static string Locate(string file)
		{
			for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
				foreach (var p in new[] { Path.Combine(dir.FullName, file), Path.Combine(dir.FullName, "host", file) })
					if (File.Exists(p)) return p;
			throw new FileNotFoundException(file);
		}

		public static Type FindType(string name)
		{
			if (types == null)
			{
				types = new Dictionary<string, Type>();
				foreach (var a in new[] { "NL2D", "UnityStandIn" })
					foreach (var t in Assembly.Load(a).GetTypes())
						if (typeof(Component).IsAssignableFrom(t) && !types.ContainsKey(t.Name)) types[t.Name] = t;
			}
			return types.TryGetValue(name.TrimStart('@'), out var r) ? r : throw new Exception("unknown component " + name);
		}

		public void Load(string file)
		{
			LayerMask.DefineLayer(12, "NGUI");
			LayerMask.DefineLayer(13, "Fade");
			var lines = File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l != "" && !l.StartsWith("#")).ToList();
			// "Path < Source": Path gets a copy of the lines above of Source and the objects under it.
			for (int i = 0; i < lines.Count; i++)
			{
				var copy = lines[i].Split(" < ");
				if (copy.Length != 2) continue;
				string to = copy[0].Trim(), from = copy[1].Trim();
				lines.RemoveAt(i);
				lines.InsertRange(i, lines.Take(i).Where(l => (l.TrimStart('-').Split('|')[0].Trim() + "/").StartsWith(from + "/"))
					.Select(l => (l.StartsWith("-") ? "-" : "") + to + l.TrimStart('-').Substring(from.Length)).ToList());
			}
			var sets = new List<(GameObject, string)>();
			foreach (var line in lines)
			{
				var parts = line.Split('|');
				var path = parts[0].Trim();
				var go = Create(path.TrimStart('-'));
				if (parts.Length > 1)
					foreach (var c in parts[1].Split(',').Select(s => s.Trim()).Where(s => s != ""))
					{
						var t = FindType(c);
						if (go.GetComponent(t) == null) Fill(go.AddComponent(t));
					}
				if (parts.Length > 2) sets.Add((go, string.Join("|", parts.Skip(2))));
				if (path.StartsWith("-")) go.SetActive(false);
			}
			foreach (var (go, s) in sets)
				foreach (var a in s.Split(';').Select(x => x.Trim()).Where(x => x != ""))
				{
					int eq = a.IndexOf('=');
					var keys = a.Substring(0, eq).Trim().Split('.');
					var comp = go.GetComponent(FindType(keys[0]));
					try { SetPath(comp, keys, 1, a.Substring(eq + 1).Trim().Replace("$SERVER", ServerUrl ?? "")); }
					catch (Exception e) { throw new Exception(go.name + ": " + a + ": " + e.Message, e); }
				}
		}

		// As Unity loads a scene: a script's public serialized strings and arrays are never null ("" and empty).
		static void Fill(Component c)
		{
			if (c.GetType().Assembly.GetName().Name != "NL2D") return;
			foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				var t = f.FieldType;
				if (f.IsInitOnly || f.IsNotSerialized || f.GetValue(c) != null) continue;
				if (t == typeof(string)) f.SetValue(c, "");
				else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
			}
		}

		GameObject Create(string path)
		{
			if (Objects.TryGetValue(path, out var go)) return go;
			int cut = path.LastIndexOf('/');
			go = new GameObject(path.Substring(cut + 1));
			if (cut < 0) Roots.Add(go);
			else go.transform.parent = Create(path.Substring(0, cut)).transform;
			return Objects[path] = go;
		}

		void SetPath(object target, string[] keys, int i, string value)
		{
			var t = target.GetType();
			var f = t.GetField(keys[i], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			var p = f == null ? t.GetProperty(keys[i]) ?? throw new Exception("no member " + keys[i]) : null;
			var type = f?.FieldType ?? p.PropertyType;
			object v;
			if (i < keys.Length - 1)
			{
				v = (f != null ? f.GetValue(target) : p.GetValue(target)) ?? Activator.CreateInstance(type);
				SetPath(v, keys, i + 1, value);
			}
			else v = Convert(value, type, Find);
			if (f != null) f.SetValue(target, v); else p.SetValue(target, v);
		}

		GameObject Find(string path) { return Objects.TryGetValue(path, out var go) ? go : null; }

		// Text to a value of type t: literals, enums by name, null, @path, tex:Name, clip:Name, [a, b] arrays/lists.
		public static object Convert(string v, Type t, Func<string, GameObject> find)
		{
			v = v.Trim();
			if (v.StartsWith("[") && v.EndsWith("]"))
			{
				var items = v.Substring(1, v.Length - 2).Split(',').Select(s => s.Trim()).Where(s => s != "").ToArray();
				var et = t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : typeof(object);
				var arr = Array.CreateInstance(et, items.Length);
				for (int i = 0; i < items.Length; i++) arr.SetValue(Convert(items[i], et, find), i);
				if (t.IsArray) return arr;
				var list = (IList)Activator.CreateInstance(t);
				foreach (var x in arr) list.Add(x);
				return list;
			}
			if (v.Length > 1 && v[0] == '"' && v[v.Length - 1] == '"') return Convert(v.Substring(1, v.Length - 2), t, find, true);
			return Convert(v, t, find, false);
		}

		static object Convert(string v, Type t, Func<string, GameObject> find, bool quoted)
		{
			if (!quoted && v == "null") return null;
			if (t == typeof(string) || (quoted && t == typeof(object))) return v;
			if (v.StartsWith("tex:")) return new Texture2D(2, 2) { name = v.Substring(4) };
			if (v.StartsWith("clip:")) return new AudioClip { name = v.Substring(5) };
			if (v.StartsWith("@"))
			{
				var go = find(v.Substring(1)) ?? throw new Exception("no object " + v);
				if (t.IsAssignableFrom(typeof(GameObject))) return go;
				if (t == typeof(Transform)) return go.transform;
				return go.GetComponent(t) ?? throw new Exception(v + " has no " + t.Name);
			}
			if (t.IsEnum) return Enum.Parse(t, v, true);
			if (t == typeof(bool)) return bool.Parse(v);
			if (t == typeof(object)) return v;
			return System.Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
		}
	}
}
