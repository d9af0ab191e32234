using UnityEngine;
using Xunit;

public class UITests
{
	static string M(HostSession s, string call) { return s.Run("call \"Data Logic Root\" NL2DBaseUIManager." + call); }

	// The manager finds base, data, the UI camera and every screen, all 43 panels initialise, Main turned the main camera
	// off, and the coded screens found their objects and hid again.
	[Fact]
	public void StartUp()
	{
		using var s = new HostSession(false);
		Assert.Equal("True", M(s, "CheckInited"));
		Assert.Equal("43", M(s, "InitNum"));
		Assert.Equal("base", M(s, "BaseClass"));
		Assert.Equal("data", M(s, "PlayerNet"));
		Assert.Equal("Camera", M(s, "UICamera"));
		Assert.Equal("False", s.Run("call \"Main Camera\" Camera.enabled"));
		Assert.Equal("False", s.Run("call \"Main Camera\" AudioListener.enabled"));
		Assert.Equal("Stat Label", s.Run("call \"Info UI Logic\" NL2DInfoUI.StatLabel"));
		foreach (var ui in new[] { "Info UI", "Film UI", "Fight UI", "World Map UI", "List UI", "Help UI 00" })
			Assert.StartsWith(ui + ": active=False", s.Run("print \"" + ui + "\""));
	}

	// A card screen goes on the card stack, a common screen into the active set, the back button runs its handler and
	// ShowEffect shows the effect for its time.
	[Fact]
	public void ScreenNavigation()
	{
		using var s = new HostSession(false);
		M(s, "ShowUI TopUI True");
		M(s, "ShowUI MainPageUI True");
		M(s, "ShowUI CardBookUI True");
		Assert.StartsWith("MainPage UI: active=True", s.Run("print \"MainPage UI\""));
		Assert.Equal("1", M(s, "GetCardStackNum"));
		Assert.Equal("CardBook UI Logic", M(s, "GetActiveUI"));
		var mgr = s.Get<NL2DBaseUIManager>("Data Logic Root");
		GameObject clicked = null;
		mgr.BindBackBtn(mgr.MainPageUI, b => clicked = b);
		s.Run("click \"Top UI/Back Btn\"");
		Assert.Equal("Back Btn", clicked.name);
		M(s, "ShowEffect 1");
		Assert.StartsWith("Lose Effect: active=True", s.Run("print \"Lose Effect\""));
		s.Run("wait 1.6");
		Assert.StartsWith("Lose Effect: active=False", s.Run("print \"Lose Effect\""));
	}

	// Hiding pops only the card screen on top; unknown names change nothing; CloseAllCardUI empties the stack.
	[Fact]
	public void CardStack()
	{
		using var s = new HostSession(false);
		M(s, "ShowUI CardBookUI True");
		M(s, "ShowUI CardInfoUI True");
		M(s, "ShowUI CardBookUI False");
		M(s, "ShowUI NoSuchUI False");
		Assert.Equal("2", M(s, "GetCardStackNum"));
		Assert.Equal("2", M(s, "NowAllCardUINum"));
		M(s, "ShowUI CardInfoUI False");
		Assert.Equal("1", M(s, "NowAllCardUINum"));
		M(s, "ShowUI SkillInfoUI True");
		M(s, "CloseAllCardUI");
		Assert.Equal("0", M(s, "GetCardStackNum"));
		Assert.Equal("0", M(s, "NowAllCardUINum"));
	}

	// GetActiveUI and GetUpUI pick the deepest panel; closing the front screen leaves the next one; CloseAllMainUI empties the set.
	[Fact]
	public void DeepestScreen()
	{
		using var s = new HostSession(false);
		M(s, "ShowUI MainPageUI True");
		M(s, "ShowUI MailUI True");
		M(s, "ShowUI TaskUI True");
		Assert.Equal("Mail UI Logic", M(s, "GetActiveUI"));
		Assert.Equal("Mail UI Logic", M(s, "GetUpUI"));
		M(s, "ShowUI MailUI False");
		Assert.Equal("Task UI Logic", M(s, "GetActiveUI"));
		Assert.Equal("Task UI Logic", M(s, "GetUpUI"));
		M(s, "CloseAllMainUI");
		Assert.Equal("null", M(s, "GetActiveUI"));
		Assert.Equal("null", M(s, "GetUpUI"));
	}

	// In toggle mode a hide waits ToggleTime (0.5 s), and a show in between cancels it.
	[Fact]
	public void ToggleModeHide()
	{
		using var s = new HostSession(false);
		M(s, "ShowUI ShopUI True");
		M(s, "ShowUI ShopUI False");
		Assert.StartsWith("Shop UI: active=True", s.Run("print \"Shop UI\""));
		s.Run("wait 0.6");
		Assert.StartsWith("Shop UI: active=False", s.Run("print \"Shop UI\""));
		M(s, "ShowUI ShopUI True");
		M(s, "ShowUI ShopUI False");
		s.Run("wait 0.2");
		M(s, "ShowUI ShopUI True");
		s.Run("wait 0.6");
		Assert.StartsWith("Shop UI: active=True", s.Run("print \"Shop UI\""));
	}

	// BindBackBtnToLast walks the back button's history back, a level for each screen with its handler and whether it
	// showed; a handler set without a screen is the first level's; a null handler hides the button on its level.
	[Fact]
	public void BackButtonHistory()
	{
		using var s = new HostSession(false);
		M(s, "ShowUI TopUI True");
		var mgr = s.Get<NL2DBaseUIManager>("Data Logic Root");
		string last = null;
		string Click() { last = null; s.Run("click \"Top UI/Back Btn\""); return last; }
		mgr.TopUI.BackButton.InitButton(b => last = "top");
		mgr.BindBackBtn(mgr.ShopUI, b => last = "shop");
		mgr.BindBackBtn(mgr.TaskUI, b => last = "task");
		Assert.Equal("task", Click());
		mgr.BindBackBtn(mgr.TaskUI, null);
		Assert.StartsWith("skipped", s.Run("click \"Top UI/Back Btn\""));
		mgr.BindBackBtnToLast();
		Assert.Equal("shop", Click());
		mgr.BindBackBtnToLast();
		Assert.Equal("top", Click());
	}

	// The children keep their place when the parent moves; without moving it, only the children shift.
	[Fact]
	public void SetTopObjectPosition()
	{
		using var s = new HostSession(false);
		var mgr = s.Get<NL2DBaseUIManager>("Data Logic Root");
		var top = s.Shell.Find("Top UI").transform;
		var child = top.Find("Back Btn");
		child.localPosition = new Vector3(1, 1, 0);
		mgr.SetTopObjectPosition(top.gameObject, new Vector3(10, 5, 0), true);
		Assert.Equal(new Vector3(10, 5, 0), top.localPosition);
		Assert.Equal(new Vector3(-9, -4, 0), child.localPosition);
		mgr.SetTopObjectPosition(top.gameObject, new Vector3(20, 5, 0), false);
		Assert.Equal(new Vector3(10, 5, 0), top.localPosition);
		Assert.Equal(new Vector3(-19, -4, 0), child.localPosition);
	}

	// FindUIComponent gives the named object's component of the named type (null for another type), FindTopObject the object.
	[Fact]
	public void LookupsFindTheNamedComponentAndObject()
	{
		using var s = new HostSession(false);
		Assert.Equal("Help Panel", M(s, "FindUIComponent null \"Help Panel\" UIPanel"));
		Assert.Equal("null", M(s, "FindUIComponent null \"Help Panel\" UILabel"));
		Assert.Equal("Effect UI", M(s, "FindTopObject \"Effect UI\""));
	}

	// ShowInfo shows the text, a click on Back Tex hides it, ShowInfo(null) shows an empty label.
	[Fact]
	public void InfoPopup()
	{
		using var s = new HostSession(false);
		s.Run("call \"Info UI Logic\" NL2DInfoUI.ShowInfo \"行动力不足\"");
		Assert.StartsWith("Info UI: active=True\n  Info UI Panel/Stat Label: active=True label=\"行动力不足\"", s.Run("print \"Info UI\""));
		s.Run("click \"Info UI Panel/Back Tex\"");
		Assert.StartsWith("Info UI: active=False", s.Run("print \"Info UI\""));
		s.Run("call \"Info UI Logic\" NL2DInfoUI.ShowInfo null");
		Assert.StartsWith("Info UI: active=True\n  Info UI Panel/Stat Label: active=True label=\"\"", s.Run("print \"Info UI\""));
	}

	// ShowHelp(i) opens page i, hides the guide layer and shows Close Btn, whose click closes it all; an index out of
	// range or without a page returns False and changes nothing.
	[Fact]
	public void HelpPages()
	{
		using var s = new HostSession(false);
		Assert.Equal("True", s.Run("call \"Help UI Logic\" NL2DHelpUI.ShowHelp 1"));
		Assert.StartsWith("Help UI 01: active=True", s.Run("print \"Help UI 01\""));
		Assert.StartsWith("Guide UI: active=False", s.Run("print \"Guide UI\""));
		Assert.Contains("Close Btn: active=True", s.Run("print \"Help UI\""));
		s.Run("click \"Help Panel/Close Btn\"");
		Assert.StartsWith("Help UI 01: active=False", s.Run("print \"Help UI 01\""));
		Assert.StartsWith("Guide UI: active=True", s.Run("print \"Guide UI\""));
		Assert.Contains("Close Btn: active=False", s.Run("print \"Help UI\""));
		foreach (var i in new[] { "-1", "5" })
			Assert.Equal("False", s.Run("call \"Help UI Logic\" NL2DHelpUI.ShowHelp " + i));
		Assert.StartsWith("Guide UI: active=True", s.Run("print \"Guide UI\""));
	}
}
