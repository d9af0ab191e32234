/*
 * Runs ResManager's resource update against the test server. The server serves a version list, the
 * manager records it in AssetVersionDict and downloads each bundle. The stat, GetStat and
 * GetProcess values report progress. Update enables asset use, starts the manager and waits for
 * AssetStat to leave 0. A bad version list, an unreachable server or a missing bundle each leave
 * AssetStat at -1. ProcessJsonToArray is checked on its own.
 */
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

public class ResManagerTests
{
	// Turns UseAsset on and runs ResManager.Start from the host until the update ends.
	static ResManager Update(HostSession s)
	{
		s.Run("call ResMgr ResManager.UseAsset true");
		s.Run("call ResMgr ResManager.Start");
		var res = s.Get<ResManager>("ResMgr");
		// Right after Start, stat already shows the version-check text, before any server reply.
		Assert.Equal("检查版本更新", res.stat);
		// Any non-zero AssetStat ends the wait, so both success and the -1 failure return here.
		s.WaitFor(() => res.AssetStat != 0);
		return res;
	}

	[Fact]
	public void TheUpdateLoadsBothBundlesFromTheServer()
	{
		using var s = new HostSession();
		var res = s.Get<ResManager>("ResMgr");
		Assert.Equal(-1, res.VersionStat);
		Assert.Equal("not inited", s.Run("call ResMgr ResManager.GetStat"));
		// A JSON array of [name, version] pairs: two bundles, b_1 at 3 and i_1 at 4.
		s.Server.VersionText = "[[\"b_1\",3],[\"i_1\",4]]";
		Update(s);
		Assert.Equal("资源更新完毕", res.stat);
		Assert.Equal("ok", s.Run("call ResMgr ResManager.GetStat"));
		Assert.Equal("1", s.Run("call ResMgr ResManager.GetProcess"));
		Assert.Equal("[b_1, 3],[i_1, 4]", string.Join(",", res.AssetVersionDict.OrderBy(v => v.Key)));
		Assert.Equal(new[] { "Info", "base" }, res.ShowObjArr.Cast<GameObject>().Where(g => g.activeSelf).Select(g => g.name));
		Assert.Equal("base", ((GameObject)res.GetAsset("b_1", "base")).name);
		Assert.Null(res.GetAsset("x_1", "base"));
		res.Unload();
		Assert.Empty(res.AssetDict);
	}

	[Fact]
	public void AFailedVersionCheckStopsTheUpdateWithItsCode()
	{
		// Runs a full update on the given session and expects VersionStat to be the code,
		// AssetStat -1 and stat to show the code.
		void Check(HostSession s, int code)
		{
			var res = Update(s);
			Assert.Equal(code, res.VersionStat);
			Assert.Equal(-1, res.AssetStat);
			Assert.Equal("错误代码：" + code, res.stat);
		}
		using var s = new HostSession();
		// Text that is not JSON gives -3, an object instead of an array gives -4, and a stopped
		// server gives -2.
		s.Server.VersionText = "not json";
		Check(s, -3);
		s.Server.VersionText = "{}";
		Check(s, -4);
		s.Server.Stop();
		Check(s, -2);
	}

	[Fact]
	public void AFailedBundleDownloadStopsTheUpdate()
	{
		using var s = new HostSession();
		s.Server.VersionText = "[[\"b_1\",3],[\"i_1\",4]]";
		// The server has no bundle under this path.
		s.Run("call ResMgr ResManager.VersionType missing?");
		var res = Update(s);
		Assert.Equal(-1, res.AssetStat);
		Assert.Equal("not inited", s.Run("call ResMgr ResManager.GetStat"));
		Assert.Empty(res.AssetDict);
	}

	[Fact]
	public void JsonArraysKeepTheirShape()
	{
		// Nested JSON arrays become nested Arrays. 2.5 comes back as a float, 1 and 3 as ints, and
		// null is kept.
		Array a = ResManager.ProcessJsonToArray(JsonMapper.ToObject("[1, [2.5, \"x\", null], [[3]]]"));
		Assert.Equal(1, a[0]);
		var inner = (Array)a[1];
		Assert.Equal(new object[] { 2.5f, "x", null }, inner.Cast<object>());
		Assert.Equal(3, ((Array)((Array)a[2])[0])[0]);
	}
}
