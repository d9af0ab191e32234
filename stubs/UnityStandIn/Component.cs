// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (the Unity engine cannot be had here): scripts on a GameObject.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		internal bool loaded, started;

		internal virtual void Reset(GameObject go) { gameObject = go; destroyed = loaded = started = false; }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }

		internal override void DestroyNow()
		{
			base.DestroyNow();
			(this as MonoBehaviour)?.StopAllCoroutines();
			gameObject.comps.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> routines = new List<Coroutine>();

		internal override void Reset(GameObject go) { base.Reset(go); routines = new List<Coroutine>(); }

		public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.Start(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public void StopAllCoroutines() { foreach (Coroutine c in routines) c.done = true; routines.Clear(); }
		public static void print(object message) { Debug.Log(message); }
	}
}
