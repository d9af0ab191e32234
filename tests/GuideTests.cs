using UnityEngine;
using Xunit;

// The guide through the host's scene and the server stand-in, then its rules.
public class GuideTests
{
	const string Focus = "\"Guide Panel/Focus\"";

	static HostSession LoggedOn(out Guide guide, out PackNet net)
	{
		var s = new HostSession();
		guide = s.Get<Guide>("Guide");
		net = s.Get<PackNet>("data");
		var n = net;
		s.WaitFor(() => n.FlagArr != null);
		s.Get<NL2DGuideUI>("Guide UI Logic").FadeTime = 0.05f;
		s.Run("wait 0.5");
		return s;
	}

	static Vector3 FocusPos(HostSession s) { return s.Get<UITexture>("Guide Panel/Focus/Focus Tex").transform.localPosition; }

	[Fact]
	public void GuideHelpIntroTutorialSettingsAndFresh()
	{
		using var s = LoggedOn(out var guide, out var net);
		var ui = s.Get<NL2DGuideUI>("Guide UI Logic");
		// Help once: the main page (UseUIArr[0]) opened help page 0 and saved flag 500.
		Assert.Contains("active=True", s.Run("print \"Help UI 00\""));
		Assert.Equal(1, guide.GetUserServerFlag(500));
		Assert.Equal("ok", s.Run("click \"Help Panel/Close Btn\""));
		s.Run("call \"Guide UI Logic\" NL2DGuideUI.FreshFlagShow true");
		s.Run("wait 0.5");
		Assert.Contains("active=False", s.Run("print \"Help UI 00\""));

		// Intro: due with flags 0 and 1 unset; pages on clicks (page 4 by an option); the end marks flag 0 and plays music 1.
		guide.SetUserServerFlag(0, 0);
		Assert.Equal("False", s.Run("call \"Guide UI Logic\" NL2DGuideUI.CheckTitle"));
		s.Run("call \"Guide UI Logic\" NL2DGuideUI.ShowPreface");
		for (int page = 0; page < guide.OnUseTitleDataNum; page++)
		{
			s.Run("wait 0.2");
			Assert.Contains(guide.TitleDataArr[page].Info.Replace("\n", "\\n"), s.Run("print \"Guide Panel/Content/Info Label\""));
			Assert.Equal(0, guide.GetUserServerFlag(0));
			Assert.Equal("ok", s.Run(page == 4 ? "click \"Guide Panel/Content/Option Label 01\"" : "click \"Guide Panel/Content/Back Tex\""));
			// A second click while the page fades out is dropped.
			if (page == 1) s.Run("click \"Guide Panel/Content/Back Tex\"");
		}
		s.Run("wait 0.2");
		Assert.Contains("active=False", s.Run("print \"Guide Panel/Content\""));
		Assert.Equal(1, guide.GetUserServerFlag(0));
		Assert.Equal(1, s.Get<AudioManager>("base").MusicType);

		// Tutorial focus at level 1: flag 1's first step on the main page; reaching its TargetUI (4) moves to flag 2's step there.
		guide.SetUserServerFlag(1, 0);
		net.PersonDataArr[7] = 1;
		s.Run("wait 0.5");
		Assert.Contains("active=True", s.Run("print " + Focus));
		Assert.Contains(guide.FlagDataArr[1].Setting.InfoArr[0], s.Run("print \"Focus/Info Tex/Info Label\""));
		Assert.Equal(new Vector3(-44, -445, 0), FocusPos(s));
		Assert.Contains("active=True", s.Run("print \"Focus/Head Tex\""));
		s.Run("call \"Data Logic Root\" NL2DBaseUIManager.ShowUI PositionUI true");
		s.Run("wait 0.5");
		Assert.True(guide.CheckUserServerFlag(1));
		Assert.Contains(guide.FlagDataArr[2].Setting.InfoArr[1], s.Run("print \"Focus/Info Tex/Info Label\""));
		Assert.Equal(new Vector3(0, 195, 0), FocusPos(s));
		// A level change re-evaluates: flag 2 is for level 1 only.
		net.PersonDataArr[7] = 2;
		s.Run("wait 0.5");
		Assert.Contains("active=False", s.Run("print " + Focus));
		s.Run("call \"Data Logic Root\" NL2DBaseUIManager.ShowUI PositionUI false");

		// Settings: flags 700-703 in (the server keeps 700 = 3), the volumes (10 - value) / 10 applied, written back with one save.
		guide.SetUserServerFlag(702, 10);
		s.Run("call \"Guide UI Logic\" NL2DGuideUI.GetAllSet");
		s.Run("call \"Guide UI Logic\" NL2DGuideUI.ApplyAllSet");
		var sound = s.Get<AudioManager>("base");
		Assert.Equal(0.7f, sound.MusicVolume, 3);
		Assert.Equal(1f, sound.EffectVolume, 3);
		Assert.Equal(0f, sound.VoiceVolume, 3);
		ui.SetEffectVolume = 5;
		int saves = s.Server.SaveFlagCount;
		s.Run("call \"Guide UI Logic\" NL2DGuideUI.SaveAllSet");
		Assert.True(s.WaitFor(() => s.Server.SaveFlagCount > saves && !net.OnRequest));
		Assert.Equal(saves + 1, s.Server.SaveFlagCount);
		Assert.Equal(5, s.Server.GetFlag(701));
		Assert.Equal(3, s.Server.GetFlag(700));

		// Fresh Btn: every flag cleared and saved; the intro is due and the help page plays again.
		Assert.Equal("ok", s.Run("click \"Guide Panel/Fresh Btn\""));
		Assert.True(s.WaitFor(() => s.Server.GetFlag(700) == 0));
		Assert.Equal("False", s.Run("call \"Guide UI Logic\" NL2DGuideUI.CheckTitle"));
		Assert.True(s.WaitFor(() => s.Run("print \"Help UI 00\"").Contains("active=True")));
	}

	// Flag rules: the open flag is the first one not done whose level range holds the level and whose StartID flag is done;
	// its step binding the screen and state is focused; a CMD 0 flag is done at its TargetUI, other flags are not.
	[Fact]
	public void GuideRules_OpenFlagAndSteps()
	{
		using var s = LoggedOn(out var guide, out var net);
		net.PersonDataArr[7] = 1;
		guide.SetUserServerFlag(0, 1);
		guide.SetUserServerFlag(1, 0);
		Assert.True(guide.ProcFlag(0, 0, true));
		Assert.False(guide.ProcFlag(5, 0, false));
		for (int i = 1; i <= 4; i++) guide.SetUserServerFlag(i, 1);
		Assert.True(guide.ProcFlag(3, 2, true));
		Assert.Equal(new Vector3(233, 319.5f, 0), FocusPos(s));
		Assert.True(guide.ProcFlag(3, 0, false));
		Assert.Equal(new Vector3(7, 25, 0), FocusPos(s));
		Assert.True(guide.ProcFlag(3, 1, false));
		Assert.Equal(new Vector3(152, -290, 0), FocusPos(s));
		guide.CheckFlagDone(3, 0, -3, null);
		Assert.False(guide.CheckUserServerFlag(5));

		net.PersonDataArr[7] = 2;
		Assert.False(guide.ProcFlag(3, 0, true));
		for (int i = 5; i <= 7; i++) guide.SetUserServerFlag(i, 1);
		Assert.True(guide.ProcFlag(2, 0, true));
		net.PersonDataArr[7] = 3;
		Assert.False(guide.ProcFlag(2, 0, true));
	}

	// Help flags: screen UseUIArr[i] uses flag 500 + i; a screen whose help page is missing keeps its flag unset.
	[Fact]
	public void GuideRules_HelpFlagPerScreen()
	{
		using var s = LoggedOn(out var guide, out var net);
		s.Run("call \"Data Logic Root\" NL2DBaseUIManager.ShowUI PositionUI true");
		s.Run("wait 0.5");
		Assert.Equal("Position UI Logic", s.Run("call \"Guide UI Logic\" NL2DGuideUI.OnFocusUI"));
		Assert.Equal(0, guide.GetUserServerFlag(504));
	}

	// The picture intro: the pictures are loaded for the intro's pages, shown one a click, and released at the end.
	[Fact]
	public void GuideRules_PictureIntro()
	{
		using var s = LoggedOn(out var guide, out var net);
		s.Run("click \"Help Panel/Close Btn\"");
		guide.UseTitlePic = true;
		guide.SetUserServerFlag(0, 0);
		s.Run("call \"Guide UI Logic\" NL2DGuideUI.ShowPreface");
		for (int page = 0; page < guide.OnUseTitleDataNum; page++)
		{
			s.Run("wait 0.2");
			Assert.Contains("tex=Title " + page, s.Run("print \"Guide Panel/Content/Back Tex\""));
			Assert.Equal("ok", s.Run("click \"Guide Panel/Content/Back Tex\""));
		}
		s.Run("wait 0.2");
		Assert.Null(guide.TitlePicArr);
		Assert.Equal(1, guide.GetUserServerFlag(0));
	}
}
