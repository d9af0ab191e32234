/*
 * Downloads two asset bundles, "b_1" and "i_1", after fetching a JSON version list that picks each
 * bundle's cache version, then instantiates one GameObject from each bundle and shows or hides
 * them. Start launches PrepareAsset, which runs GetVersion, then RequestAsset for each bundle in
 * turn, then PrepareObject and ShowObj. Progress is shared through AssetStat, VersionStat, stat
 * and NowReqWWW, which GetStat and GetProcess read while the coroutines run. GetRes finds the
 * single instance on the "ResMgr" GameObject and caches it in Inst.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using LitJson;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class ResManager : MonoBehaviour
{

		[NonSerialized]
		public static ResManager Inst;

		[NonSerialized]
		public static MonoBehaviour OnUse;
	
		public Dictionary<string, AssetBundle> AssetDict = new Dictionary<string, AssetBundle>();
	
		public Dictionary<string, int> AssetVersionDict = new Dictionary<string, int>();
	
		public string WWWURL = "http://203.0.113.10/update/";
	
		public string VersionType = "asset/";
	
		/// <summary>
		/// -1 means not started or failed, 0 means loading and 1 means done; PrepareAsset and Start
		/// do nothing while it is above -1.
		/// </summary>
		public int AssetStat = -1;
	
		public string stat = string.Empty;
	
		public bool UseAsset;
	
		public bool LoadLogicMode;
	
		public bool AssetLoaded;
	
		[NonSerialized]
		public bool ShowStat = true;
	
		public Array ShowObjArr = new UnityScript.Lang.Array();
	
		/// <summary>
		/// 0 means requesting, 1 means received, 2 means parsed and 3 means the dictionary is
		/// filled; -2 is a request error, -3 is unparsable JSON, -4 is a non-array root and -5 is
		/// no data.
		/// </summary>
		public int VersionStat = -1;
	
		public WWW NowReqWWW;

	public static ResManager GetRes()
	{
		return GetRes(OnUse);
	}
	
	/// <summary>
	/// Every call replaces OnUse with the given caller; the parameterless overload passes the
	/// current OnUse, so it leaves it unchanged.
	/// </summary>
	public static ResManager GetRes(MonoBehaviour use)
	{
		if (Inst == null)
		{
			Inst = GameObject.Find("ResMgr").GetComponent<ResManager>();
		}
		//end if
		OnUse = use;
		return Inst;
	}
	
		[Boo.Lang.DuckTyped]
		virtual public object GetAsset(string aname, string tname)
	{
		// Returns null until RequestAsset has stored the named bundle.
		if ((AssetDict != null && AssetDict.ContainsKey(aname)))
		{
			return AssetDict[aname].Load(tname);
		}
		//end if
		return null;
	}
	
		/// <summary>
		/// Expects a JSON array of [name, version] pairs, for example [["b_1",3],["i_1",2]], which
		/// yields b_1→3 and i_1→2; a duplicate name makes Dictionary.Add throw.
		/// </summary>
		virtual public IEnumerator GetVersion()
	{
		VersionStat = 0;
		WWW www = new WWW(WWWURL + "version.txt");
		yield return www;
		
		VersionStat = 1;
		Array vData = null;
		if (string.IsNullOrEmpty(www.error))
		{
			JsonData json = null;
			try
			{
				json = JsonMapper.ToObject(www.text);
			}
			catch (Exception)
			{
				VersionStat = -3;
				yield break;
			}
			//end try-catch
			if (json.IsArray)
			{
				vData = ProcessJsonToArray(json);
			}
			else
			{
				VersionStat = -4;
				yield break;
			}
			//end if
		}
		else
		{
			VersionStat = -2;
			yield break;
		}
		//end if
		if (vData == null)
		{
			VersionStat = -5;
			yield break;
		}
		//end if
		VersionStat = 2;
		int i = 0;
		int imax = vData.length;
		// Clearing first makes a repeat call replace the old versions instead of failing on
		// existing keys.
		AssetVersionDict.Clear();
		for (i = 0; i < imax; i++)
		{
			Array entry = (Array) vData[i];
			string assetName = (string) entry[0];
			int version = RuntimeServices.UnboxInt32(entry[1]);
			AssetVersionDict.Add(assetName, version);
		}
		//end for
		VersionStat = 3;
	}
	
		virtual public void Unload()
	{
		// Unload(true) also unloads every object already loaded from each bundle, not only the
		// bundle data.
		AssetDict["b_1"].Unload(true);
		AssetDict["i_1"].Unload(true);
		Resources.UnloadUnusedAssets();
		AssetDict.Clear();
		AssetLoaded = false;
	}
	
		virtual public IEnumerator PrepareAsset()
	{
		// The AssetStat check stops a second run from starting while one is in progress or has
		// finished.
		if ((!UseAsset || AssetLoaded))
		{
			yield break;
		}
		//end if
		if (AssetStat > -1)
		{
			yield break;
		}
		//end if
		AssetStat = 0;
		stat = "检查版本更新";
		yield return StartCoroutine(GetVersion());
		if (VersionStat < 0)
		{
			stat = "错误代码：" + VersionStat;
			// Resetting to -1 lets a later Start or PrepareAsset call try again.
			AssetStat = -1;
			yield break;
		}
		//end if
		
		
		
		
		stat = "准备加载base 1";
		// The version 1 passed here is used only when the version list has no entry for the name;
		// base is fetched before info.
		yield return StartCoroutine(RequestAsset(WWWURL + VersionType + "b_1.assetbundle", "b_1", 1));
		// RequestAsset sets AssetStat to -1 on a download error, which ends the sequence here.
		if (AssetStat < 0)
		{
			yield break;
		}
		//end if
		
		stat = "准备加载info 1";
		yield return StartCoroutine(RequestAsset(WWWURL + VersionType + "i_1.assetbundle", "i_1", 1));
		if (AssetStat < 0)
		{
			yield break;
		}
		//end if
		
		
		stat = "准备资源初始化";
		// Needs both bundles in AssetDict, because it loads "Info" from i_1 and "base" from b_1.
		PrepareObject();
		stat = "更新资源";
		ShowObj(ShowStat);
		AssetStat = 1;
		AssetLoaded = true;
		stat = "资源更新完毕";
	}
	
		virtual public void PrepareObject()
	{
		GameObject obj = null;
		ShowObjArr = new UnityScript.Lang.Array();
		stat = "初始化info";
		obj = (GameObject) UnityEngine.Object.Instantiate(AssetDict["i_1"].Load("Info"));
		obj.name = "Info";
		ShowObjArr.push(obj);
		stat = "初始化base";
		obj = (GameObject) UnityEngine.Object.Instantiate((GameObject) AssetDict["b_1"].Load("base", typeof(GameObject)));
		obj.name = "base";
		ShowObjArr.push(obj);
		stat = "初始化结束";
	}
	
		virtual public void ShowObj(bool show)
	{
		int i = 0;
		// Holds what PrepareObject pushed, info first and then base.
		int imax = ShowObjArr.length;
		for (i = 0; i < imax; i++)
		{
			GameObject obj = (GameObject) ShowObjArr[i];
			obj.SetActive(show);
		}
		//end for
	}
	
		virtual public string GetStat()
	{
		return GetStat(true);
	}
	
		/// <summary>
		/// A finished state returns "ok" and -1 returns "not inited"; otherwise the step text is
		/// returned, followed by the download progress while a request is active and showProc is
		/// true.
		/// </summary>
		virtual public string GetStat(bool showProc)
	{
		if (AssetStat >= 1)
		{
			return "ok";
		}
		//end if
		if (AssetStat == -1)
		{
			return "not inited";
		}
		//end if
		if (NowReqWWW != null)
		{
			if (!showProc)
			{
				return stat;
			}
			else
			{
				return stat + " " + NowReqWWW.progress;
			}
		}
		else
		{
			return stat;
		}
		//end if
	}
	
		/// <summary>
		/// Gives a 0 to 1 fraction; between downloads NowReqWWW is null, so it drops back to 0.
		/// </summary>
		virtual public float GetProcess()
	{
		if (AssetStat >= 1)
		{
			return 1f;
		}
		//end if
		if (AssetStat == -1)
		{
			return 0;
		}
		//end if
		if (NowReqWWW != null)
		{
			return NowReqWWW.progress;
		}
		else
		{
			return 0;
		}
		//end if
	}
	
		/// <summary>
		/// A version from AssetVersionDict overrides ver, and LoadFromCacheOrDownload reuses a
		/// cached copy of the same url and version. NowReqWWW stays set during the wait so that
		/// GetStat and GetProcess can read its progress.
		/// </summary>
		virtual public IEnumerator RequestAsset(string url, string name, int ver)
	{
		if (AssetVersionDict.ContainsKey(name))
		{
			ver = AssetVersionDict[name];
		}
		//end if
		NowReqWWW = WWW.LoadFromCacheOrDownload(url, ver);
		yield return NowReqWWW;
		
		if (!string.IsNullOrEmpty(NowReqWWW.error))
		{
			print(NowReqWWW.error);
			AssetStat = -1;
			yield break;
		}
		//end if
		if (AssetDict.ContainsKey(name))
		{
			// Assigning over an existing name avoids the exception that Add would throw on a
			// repeat load.
			AssetDict[name] = NowReqWWW.assetBundle;
		}
		else
		{
			AssetDict.Add(name, NowReqWWW.assetBundle);
		}
		//end if
		NowReqWWW = null;
	}
	
		virtual public void Start()
	{
		if (AssetStat > -1)
		{
			return ;
		}
		//end if
		StartCoroutine_Auto(PrepareAsset());
	}
	
		/// <summary>
		/// Converts a JSON array recursively: ints and longs become ints, doubles become floats,
		/// strings stay strings, and nested arrays recurse. Other kinds, such as booleans or
		/// objects, are not assigned a slot. For example, [["b_1",3]] becomes an Array holding
		/// Array("b_1",3).
		/// </summary>
		public static Array ProcessJsonToArray(JsonData jsonData)
	{
		if (!jsonData.IsArray)
		{
			return null;
		}
		//end if
		Array retArr = new UnityScript.Lang.Array();
		int vlen = jsonData.Count;
		for (int i = 0; i < vlen; i++)
		{
			JsonData item = jsonData[i];
			if (item == null)
			{
				retArr[i] = null;
			}
			else if (item.IsArray)
			{
				retArr[i] = ProcessJsonToArray(item);
			}
			else if (item.IsInt)
			{
				retArr[i] = UnityBuiltins.parseInt(item.ToString());
			}
			else if (item.IsLong)
			{
				retArr[i] = UnityBuiltins.parseInt(item.ToString());
			}
			else if (item.IsDouble)
			{
				retArr[i] = UnityBuiltins.parseFloat(item.ToString());
			}
			else if (item.IsString)
			{
				retArr[i] = item.ToString();
			}
			//end if
		}
		//end for
		return retArr;
	}
	
		virtual public void Main()
	{
	}

}
