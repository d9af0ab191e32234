// Stand-in for UnityEngine.Transform (the Unity engine cannot be had here): parent/children tree and positions (scale and rotation not applied to children).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		internal override void Reset(GameObject go) { base.Reset(go); parentT = null; children = new List<Transform>(); }

		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 world = position;
				parentT?.children.Remove(this);
				parentT = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}
		/// <summary>
		/// Unlike Unity, whose world rotation combines the parents' rotations, this stub gives back
		/// localRotation unchanged.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string s in name.Split('/'))
			{
				t = t.children.Find(c => c.gameObject.name == s);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
	}
}
