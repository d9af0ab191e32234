// Stand-in for UnityEngine.WWW and AssetBundle (the Unity engine cannot be had here): a real HTTP GET on a background thread.
// AssetBundle format of this stand-in (UTF-8 text), one prefab GameObject per line:
//   Name            or   Name: Component1, Component2     (component type names from any loaded assembly)
// Blank lines and lines starting with '#' are skipped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient http = new HttpClient();
		/// <summary>
		/// The cache lives in memory for this process only and keeps only successful downloads,
		/// whereas Unity's download cache is stored on disk and lasts between runs.
		/// </summary>
		static readonly Dictionary<string, byte[]> cache = new Dictionary<string, byte[]>();
		volatile bool done;
		byte[] data;
		string err;
		float prog;
		AssetBundle bundle;

		public WWW(string url) : this(url, null) { }

		WWW(string url, string cacheKey)
		{
			Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage r = await http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
					{
						long total = r.Content.Headers.ContentLength ?? 0;
						var ms = new MemoryStream();
						using (Stream s = await r.Content.ReadAsStreamAsync())
						{
							var buf = new byte[8192];
							for (int n; (n = await s.ReadAsync(buf, 0, buf.Length)) > 0;)
							{
								ms.Write(buf, 0, n);
								if (total > 0) prog = (float)ms.Length / total;
							}
						}
						data = ms.ToArray();
						if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
						else if (cacheKey != null) lock (cache) cache[cacheKey] = data;
					}
				}
				catch (Exception e) { err = e.Message; }
				finally { done = true; }
			});
		}

		WWW(byte[] cached) { data = cached; done = true; }

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			string key = url + "\n" + version;
			lock (cache) if (cache.TryGetValue(key, out byte[] b)) return new WWW(b);
			return new WWW(url, key);
		}

		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : prog; } }
		public string error { get { return done ? err : null; } }
		public string text { get { return done && data != null ? Encoding.UTF8.GetString(data) : ""; } }
		public AssetBundle assetBundle { get { return bundle ?? (bundle = done && err == null ? new AssetBundle(data) : null); } }
	}

	public class AssetBundle : Object
	{
		Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		internal AssetBundle(byte[] data)
		{
			foreach (string raw in Encoding.UTF8.GetString(data).Split('\n'))
			{
				string line = raw.Trim();
				if (line == "" || line.StartsWith("#")) continue;
				string[] part = line.Split(new[] { ':' }, 2);
				var go = new GameObject(part[0].Trim(), true, false);
				if (part.Length > 1)
					foreach (string c in part[1].Split(','))
						if (c.Trim() != "") go.AddComponent(FindType(c.Trim()));
				prefabs[go.name] = go;
			}
		}

		internal static Type FindType(string name)
		{
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
				if (!asm.IsDynamic)
				foreach (Type t in asm.GetExportedTypes())
					if (t.Name == name || t.FullName == name) return t;
			throw new ArgumentException("no type " + name);
		}

		public Object Load(string name) { return Load(name, typeof(Object)); }
		public Object Load(string name, Type type)
		{
			return prefabs != null && prefabs.TryGetValue(name, out GameObject go) && type.IsInstanceOfType(go) ? go : null;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects && prefabs != null) foreach (GameObject go in prefabs.Values) Destroy(go);
			prefabs = null;
		}
	}
}
