using Xunit;
public class R7TmpTests {
	[Fact] public void T() {
		using var s = new HostSession();
		s.Run("wait 1"); s.Run("call \"Data Logic Root\" NL2DBaseUIManager.ShowUI ListUI True"); s.Run("wait 0.1");
		var mgr = s.Get<NL2DBaseUIManager>("Data Logic Root");
		var go = s.Shell.Find("List/List Element 1/Protect");
		try { mgr.SetCompValue(null, "1", null, go, "GameObject", true); } catch (System.Exception e) { Assert.Fail(e.ToString()); }
	}
}
