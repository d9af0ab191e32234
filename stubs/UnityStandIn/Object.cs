// Stand-in for UnityEngine.Object (the Unity engine cannot be had here): name, null/destroyed test, Instantiate, Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objName;
		internal bool destroyed;
		public virtual string name { get { return objName; } set { objName = value; } }
		public override string ToString() { return name; }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool da = Dead(a), db = Dead(b);
			return da || db ? da && db : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && Dead(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform t = clone is GameObject g ? g.transform : (clone as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return clone;
		}

		public static Object Instantiate(Object original)
		{
			if (original is GameObject || original is Component)
			{
				GameObject srcGo = original as GameObject ?? ((Component)original).gameObject;
				var map = new Dictionary<Object, Object>();
				GameObject go = CloneTree(srcGo, null, map);
				go.transform.localPosition = srcGo.transform.position;
				go.transform.localRotation = srcGo.transform.rotation;
				foreach (Object o in map.Values)
					if (o is Component c && !(o is Transform)) Remap(c, map);
				go.name = srcGo.name + "(Clone)";
				return map[original];
			}
			Object copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, false);
			go.tag = src.tag; go.layer = src.layer; go.active = src.active;
			map[src] = go;
			foreach (Component c in src.comps)
			{
				var cc = (Component)c.MemberwiseClone();
				cc.Reset(go);
				go.comps.Add(cc);
				map[c] = cc;
				if (cc is Transform t) go.transform = t;
			}
			go.transform.parentT = parent;
			if (parent != null) parent.children.Add(go.transform);
			foreach (Transform ch in src.transform.children) CloneTree(ch.gameObject, go.transform, map);
			return go;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
					else if (v is System.Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						var na = (System.Array)a.Clone();
						for (int i = 0; i < na.Length; i++)
							if (na.GetValue(i) is Object e && e && map.TryGetValue(e, out Object m)) na.SetValue(m, i);
						f.SetValue(c, na);
					}
				}
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			if (!obj) return;
			if (t > 0f) { PlayerLoop.DestroyLater(obj, Time.time + t); return; }
			// Destroys at once, unlike Unity, which delays destruction of the object until after
			// the current Update loop.
			obj.DestroyNow();
		}

		internal virtual void DestroyNow() { destroyed = true; }
	}
}
