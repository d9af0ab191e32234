// Stand-in for Unity's player loop, Time, Input, coroutines and WaitForSeconds (the Unity engine cannot be had here).
// PlayerLoop is stand-in-only: the host and tests drive frames with Frame(dt) and clear the scene with Reset().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		public static readonly List<Exception> Errors = new List<Exception>();
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static void Frame(float deltaTime)
		{
			Time.frameCount++;
			// Unity clamps deltaTime to Time.maximumDeltaTime, while this stub uses the host's
			// step uncapped and only scales it by timeScale.
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.NextFrame();
			foreach (MonoBehaviour mb in Live())
				if (!mb.loaded && Alive(mb)) { mb.loaded = true; Call(mb, "Main", true); }
			foreach (MonoBehaviour mb in Live())
				if (mb.loaded && !mb.started && mb.enabled && Alive(mb)) { mb.started = true; Call(mb, "Start", false); }
			foreach (MonoBehaviour mb in Live())
				if (mb.started && mb.enabled && Alive(mb)) Call(mb, "Update", false);
			foreach (Coroutine r in routines.ToArray())
				if (!r.done && r.Ready()) r.Step();
			routines.RemoveAll(r => r.done);
			foreach (var d in doomed.ToArray())
				if (Time.time >= d.Value) { doomed.Remove(d); Object.Destroy(d.Key); }
		}

		public static void Reset()
		{
			foreach (GameObject g in GameObject.scene.ToArray()) Object.Destroy(g);
			routines.Clear(); doomed.Clear(); Errors.Clear();
			Time.time = Time.deltaTime = 0f; Time.frameCount = 0; Time.timeScale = 1f;
			Input.Clear(); LayerMask.Clear();
		}

		static List<MonoBehaviour> Live()
		{
			var r = new List<MonoBehaviour>();
			foreach (GameObject g in GameObject.scene.ToArray())
				if (g.activeInHierarchy) foreach (Component c in g.comps) if (c is MonoBehaviour mb) r.Add(mb);
			return r;
		}

		static bool Alive(Component c) { return !c.destroyed && c.gameObject.activeInHierarchy; }

		internal static MethodInfo FindMethod(Type type, string name, object arg)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Any))
				{
					var ps = m.GetParameters();
					if (m.Name == name && (ps.Length == 0 ||
						ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))))
						return m;
				}
			return null;
		}

		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		static void Call(MonoBehaviour mb, string name, bool publicOnly)
		{
			string key = mb.GetType().AssemblyQualifiedName + "." + name;
			if (!messages.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(name, Any, null, Type.EmptyTypes, null);
				messages[key] = m;
			}
			if (m == null || publicOnly && !m.IsPublic) return;
			try
			{
				if (m.Invoke(mb, null) is IEnumerator e) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Fail(e.InnerException); }
		}

		internal static void Fail(Exception e)
		{
			Errors.Add(e);
			Debug.LogError(e);
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator e)
		{
			var c = new Coroutine { owner = owner, routine = e };
			if (!owner.gameObject.activeInHierarchy)
			{
				c.done = true;
				Fail(new InvalidOperationException("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"));
				return c;
			}
			owner.routines.Add(c);
			c.Step();
			if (!c.done) routines.Add(c);
			return c;
		}

		internal static void DestroyLater(Object o, float when) { doomed.Add(new KeyValuePair<Object, float>(o, when)); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal bool done;
		int frame;
		float until;

		internal bool Ready()
		{
			if (!owner || !owner.gameObject.activeInHierarchy) { done = true; return false; }
			if (wait is Coroutine c) return c.done;
			if (wait is WWW w) return w.isDone;
			if (wait is WaitForSeconds) return Time.time >= until - 1e-4f;
			return Time.frameCount > frame;
		}

		internal void Step()
		{
			frame = Time.frameCount;
			try
			{
				if (!routine.MoveNext()) { Finish(); return; }
			}
			catch (Exception e) { Finish(); PlayerLoop.Fail(e); return; }
			wait = routine.Current;
			if (wait is IEnumerator nested) wait = owner.StartCoroutine(nested);
			if (wait is WaitForSeconds s) until = Time.time + s.seconds;
			if (wait is Coroutine c && c.done) Step();
		}

		void Finish()
		{
			done = true;
			owner.routines.Remove(this);
			foreach (Coroutine r in PlayerLoop.routines.ToArray())
				if (r.wait == this && !r.done) r.Step();
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();

		/// <summary>
		/// A pressed key reads as held during the next frame only, because NextFrame clears the
		/// held set each frame. Unity's GetKey stays true for as long as the key is down.
		/// </summary>
		public static void Press(KeyCode key) { pending.Add(key); }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }

		internal static void NextFrame()
		{
			held.Clear(); held.UnionWith(pending);
			pending.Clear();
		}
		internal static void Clear() { pending.Clear(); held.Clear(); }
	}

	public enum KeyCode { Escape = 27 }
}
