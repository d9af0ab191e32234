// Stand-in for UnityEngine.GameObject (the Unity engine cannot be had here): a named node holding components, found by Find.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> comps = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; internal set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool withTransform, bool inScene = true)
		{
			this.name = name;
			if (withTransform) { transform = new Transform(); transform.Reset(this); comps.Add(transform); }
			if (inScene) scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was && !activeInHierarchy) StopAll(this);
		}

		static void StopAll(GameObject go)
		{
			foreach (Component c in go.comps) if (c is MonoBehaviour mb) mb.StopAllCoroutines();
			foreach (Transform t in go.transform.children) StopAll(t.gameObject);
		}

		public Component GetComponent(Type type) { return comps.Find(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			return comps.Find(c => { for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return !c.destroyed; return false; });
		}
		public T[] GetComponents<T>()
		{
			var r = new List<T>();
			foreach (Component c in comps) if (c is T t && !c.destroyed) r.Add(t);
			return r.ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.Reset(this);
			comps.Add(c);
			return c;
		}

		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] seg = name.Trim('/').Split('/');
			foreach (GameObject go in scene)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = seg.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == seg[i]) { t = t.parentT; i--; }
				if (i < 0 && (!rooted || t == null)) return go;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return scene.FindAll(g => !g.destroyed && g.activeInHierarchy && g.tag == tag).ToArray();
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in comps.ToArray())
			{
				if (c.destroyed) continue;
				MethodInfo m = PlayerLoop.FindMethod(c.GetType(), methodName, value);
				if (m == null) continue;
				received = true;
				try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }); }
				catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal override void DestroyNow()
		{
			base.DestroyNow();
			foreach (Component c in comps.ToArray()) c.DestroyNow();
			foreach (Transform ch in transform.children.ToArray()) ch.gameObject.DestroyNow();
			transform.parentT?.children.Remove(transform);
			scene.Remove(this);
		}
	}
}
