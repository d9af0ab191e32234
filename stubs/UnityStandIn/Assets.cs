// Stand-in for UnityEngine's Texture, Texture2D, TextAsset and Resources (the Unity engine cannot be had here): blank named placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { name = ""; }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; name = ""; }
		public string text { get; private set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Texture2D> art = new Dictionary<string, Texture2D>();
		// No art ships with the project: a texture path loads as a blank placeholder named after its last segment.
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!systemTypeInstance.IsAssignableFrom(typeof(Texture2D))) return null;
			if (!art.TryGetValue(path, out Texture2D t)) art[path] = t = new Texture2D(2, 2) { name = path.Substring(path.LastIndexOf('/') + 1) };
			return t;
		}
		public static void UnloadUnusedAssets() { }
	}
}
