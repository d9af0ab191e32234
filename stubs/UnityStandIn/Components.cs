// Stand-in for UnityEngine's Camera, AudioListener, Animator, Renderer, Material, LayerMask and Debug (the Unity engine cannot be had here):
// values are kept, nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public int cullingMask = -1;
	}

	public class AudioListener : Behaviour { }

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		internal override void Reset(GameObject go) { base.Reset(go); bools = new Dictionary<string, bool>(bools); }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>(), offsets = new Dictionary<string, Vector2>();
		public Material() { }
		public Material(Material source) { mainTexture = source.mainTexture; name = source.name; scales = new Dictionary<string, Vector2>(source.scales); offsets = new Dictionary<string, Vector2>(source.offsets); }
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat = new Material();
		public Material material { get { return mat; } set { mat = value; } }
		internal override void Reset(GameObject go) { base.Reset(go); mat = new Material(mat); }
	}

	public static class LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
		public static void DefineLayer(int layer, string name) { layers[name] = layer; }
		public static int NameToLayer(string layerName) { return layers.TryGetValue(layerName, out int l) ? l : -1; }
		internal static void Clear() { layers.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}
}
