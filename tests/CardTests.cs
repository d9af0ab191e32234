using System.Linq;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

// Card pictures, the card info widget, the card and skill list and GotoCardBook through the host's scene and the server
// stand-in, then the card rules (crop, frames, act slots, stats, filters, order, formation, records).
public class CardTests
{
	const string Mgr = "\"Data Logic Root\" NL2DBaseUIManager.", List = "\"List UI Logic\" NL2DListUI.";
	const string Ele = "List/List Element 1", Tex = Ele + "/Card Tex";

	static HostSession LoggedOn(out PackData pd, out NL2DBaseUIManager mgr)
	{
		var s = new HostSession();
		s.WaitFor(() => s.Get<PackNet>("data").CardArr != null);
		pd = s.Get<PackData>("data");
		mgr = s.Get<NL2DBaseUIManager>("Data Logic Root");
		return s;
	}

	static bool Active(HostSession s, string path) { return s.Shell.Find(path).activeSelf; }
	static string Pic(HostSession s, string path) { var t = s.Get<UITexture>(path); return t.enabled && t.mainTexture != null ? t.mainTexture.name : "off"; }
	static string[] Pics(HostSession s, params string[] layers) { return layers.Select(l => Pic(s, Tex + l)).ToArray(); }
	static string Label(HostSession s, string name) { return s.Get<UILabel>(Ele + "/" + name).text; }
	static int[] Ids(Array entries) { return entries.Cast<Array>().Select(e => (int)e[2]).ToArray(); }
	static Array Entry(Array entries, int id) { return entries.Cast<Array>().First(e => (int)e[2] == id); }
	static string CardTex(HostSession s, int id, int subtype) { return s.Run("call " + Mgr + "SetUICardTex \"@" + Tex + "\" " + id + " " + subtype + " True"); }

	[Fact]
	public void CardPicturesAndCompValues()
	{
		using var s = LoggedOn(out var pd, out var mgr);
		var ui = s.Get<UITexture>(Tex);
		Assert.Equal("True", CardTex(s, 0, 0));
		Assert.Equal(new[] { "Card 0 Full", "Card 0 Effect Full", "Area 0-0", "Frame 1-0", "Front Frame 1-0", "Class 0", "Act 0-0" },
			Pics(s, "", "/Effect", "/Back", "/Frame", "/Front Frame", "/Class", "/Act 01"));
		Assert.False(Active(s, Tex + "/Front"));
		// Default 512 over card 1024 gives 0.5; zero position (128, 256) over 512 gives -0.25, -0.5.
		Assert.Equal(new Rect(-0.25f, -0.5f, 0.5f, 0.5f), ui.uvRect);
		Assert.Equal(new[] { false, true, false, true, true, false }, new[] { "Frame/Frame 00", "Frame/Frame 01", "Frame/Frame 02", "Act 01", "Act 02", "Act 03" }.Select(n => Active(s, Tex + "/" + n)));
		Assert.Equal("False", CardTex(s, 9, 0));
		s.Run("call " + Mgr + "ClearUICardTex \"@" + Tex + "\"");
		Assert.Equal(new[] { "off", "off", "off" }, Pics(s, "", "/Back", "/Frame"));
		Assert.False(Active(s, Tex + "/Frame/Frame 01"));

		// Show card (unknown: false), then the map's or node's boss card, then the node's object picture.
		Assert.False(mgr.SetUICardShowTex(ui, null, null, 9, 0));
		Assert.True(mgr.SetUICardShowTex(ui, null, null, 2, 1));
		Assert.Equal("Card 2 Board", Pic(s, Tex));
		mgr.SetUIFromMapBossPicID(ui, 0, -1, 0, true);
		Assert.Equal("Card 1 Full", Pic(s, Tex));
		pd.GetMapInfo(0).NodeContentArr[0].BossID = -1;
		mgr.SetUIFromMapBossPicID(ui, 0, 0, 0, true);
		Assert.Equal("MapObj0", Pic(s, Tex));

		// SetCompValue: label (true stringifies, false casts), skipped when unchanged, null target, slider, textures, GameObject.
		var label = s.Get<UILabel>(Ele + "/Card Name Label");
		Assert.Equal(12, mgr.SetCompValue("", 12, true, label, "UILabel", true));
		Assert.Equal("12", label.text);
		mgr.SetCompValue("", 13, false, label, "UILabel", true);
		Assert.Equal("a", mgr.SetCompValue("a", "a", true, label, "UILabel", false));
		Assert.Null(label.text);
		Assert.Equal("old", mgr.SetCompValue("old", "new", true, null, "UILabel", true));
		mgr.SetCompValue(0, 0.25f, true, s.Get<UISlider>(Ele + "/Exp Bar"), "UISlider", true);
		Assert.Equal(0.25f, s.Get<UISlider>(Ele + "/Exp Bar").value);
		foreach (var (src, id, name) in new[] { ("Skill", 1, "Skill 1"), ("CardType", 1, "Card 1 Head"), ("CardInfo", 2, "Card 2 Head"), ("Skill", 9, "Card 2 Head") })
		{
			mgr.SetCompValue(null, id, src, ui, "UITexture", true);
			Assert.Equal(name, Pic(s, Tex));
		}
		var protect = s.Shell.Find(Ele + "/Protect");
		mgr.SetCompValue(null, true, null, protect, "GameObject", true);
		Assert.True(protect.activeSelf);
		mgr.SetCompValue(null, 1, null, protect, "GameObject", true);
		Assert.False(protect.activeSelf);
	}

	[Fact]
	public void CardPictureRules()
	{
		using var s = LoggedOn(out var pd, out var mgr);
		var ui = s.Get<UITexture>(Tex);
		// Subtype 2 is never cropped.
		CardTex(s, 2, 2);
		Assert.Equal(new Rect(0, 0, 1, 1), ui.uvRect);
		// The exp card (another use than fighting, no act type): its own front frame, no act picture.
		CardTex(s, 3, 1);
		Assert.Equal(new[] { "Front Frame U1-1", "Frame 1-1", "off" }, Pics(s, "/Front Frame", "/Frame", "/Act Front Frame"));
	}

	[Fact]
	public void PagingRules()
	{
		using var s = LoggedOn(out var pd, out var mgr);
		var list = s.Get<NL2DListUI>("List UI Logic");
		s.Run("call " + Mgr + "ShowUI ListUI True");
		s.Run("call " + List + "SetListUI CARD COSTLIST 0 -1 -1 -1 -1");
		string Page() { return s.Get<UILabel>("Page/Page Label").text + (Active(s, "Page/Prev Btn") ? " <" : "") + (Active(s, "Page/Next Btn") ? " >" : ""); }
		Assert.Equal("1 / 2 >", Page());
		// A swipe on a select button turns the page once it reaches half a page step: up next, down back; none past the ends.
		list.Page.SetPage(new PageSetting { ChangePositionValue = 100 });
		var sel = s.Shell.Find(Ele + "/Stat Group/Select Btn");
		void Swipe(float y) { sel.SendMessage("OnPress", true); sel.SendMessage("OnDrag", new Vector2(0, y)); sel.SendMessage("OnPress", false); }
		Swipe(49);
		Assert.Equal("1 / 2 >", Page());
		Swipe(50);
		Assert.Equal(("2 / 2 <", "青云剑客 +1"), (Page(), Label(s, "Card Name Label")));
		Swipe(80);
		Assert.Equal("2 / 2 <", Page());
		Swipe(-50);
		Assert.Equal("1 / 2 >", Page());

		// A saved list comes back with its depth, its page size and the clip and page step laid out for that size.
		var root = list.ListRootObject.GetComponent<UIPanel>();
		list.SetDepth(10);
		var clip = root.baseClipRegion;
		list.PushParam();
		list.ElementNumMax = 6;
		list.SetDepth(20);
		list.PopParam();
		Assert.Equal((11, 10, 2, clip), (list.PanelObject.GetComponent<UIPanel>().depth, root.depth, list.ElementNumMax, root.baseClipRegion));
	}

	[Fact]
	public void CardInfoWidgetShowsCardsAndSkills()
	{
		using var s = LoggedOn(out var pd, out var mgr);
		var text = InfoText.GetInfo();
		var list = s.Get<NL2DListUI>("List UI Logic");
		s.Run("call " + Mgr + "ShowUI ListUI True");
		s.Run("call " + List + "SetListUI CARD PACKLIST 0 -1 -1 -1 -1");
		var info = list.EleShowList[0];
		info.ShowType = 0;
		int head = 0, select = 0;
		list.SetUICallBackFunc(a => head++, a => select++);
		var cards = pd.GetTypeCardArr(false, true, false, -1, false, -1, false, false, true, -1, -1, false, -1, -1, null, null, false);
		// Card 1: type 0 level 5, add count 2, total exp 2500 (level 5 at star 1 needs 2000, level 6 needs 3000), in the formation.
		info.SetData(Entry(cards, 1), mgr, "CARD", false);
		// HP (300 + 4 x 30) x 1.1 for the add count, ATTACK (60 + 4 x 6) x 1.1.
		Assert.Equal(new[] { "青云剑客 +1", "5 / 30", text.INFOTEXT_CARDINFO_NAME_FINALLV + 1, "462", "92", "500 / 1000",
			text.INFOTEXT_CARDINFO_NAME_LEADERSHIP + 2, "东海之滨", "剑士", "1", text.INFOTEXT_CARDINFO_NAME_POWERFUL + pd.CardInfoManager.CountPower((Array)Entry(cards, 1)[0]) },
			new[] { "Card Name Label", "LV Label", "Content Label", "HP Label", "AT Label", "Exp Bar/Exp Label", "Leadership Label", "Area Label", "Class Label", "P1 Label", "Power Label" }.Select(n => Label(s, n)));
		Assert.Equal(0.5f, s.Get<UISlider>(Ele + "/Exp Bar").value);
		Assert.Equal("Class Icon 0", Pic(s, Ele + "/ClassIcon Tex"));
		Assert.Equal(new[] { true, false }, new[] { 1, 2 }.Select(n => Active(s, Ele + "/Star/Star 0" + n)));
		// Card 3: type 2 at its max level 40, total exp 312000: the bar measures the last level and shows full.
		info.SetData(Entry(cards, 3), mgr, "CARD", false);
		Assert.Equal(("15600 / 15600", 1f), (Label(s, "Exp Bar/Exp Label"), s.Get<UISlider>(Ele + "/Exp Bar").value));

		// With stats shown the card in the formation gets the in-use mark and no select button; with protection on the
		// protected card 4 has none either.
		info.SetShowSelect(true);
		info.SetShowStat(true);
		info.SetData(Entry(cards, 1), mgr, "CARD", false);
		Assert.True(Active(s, Ele + "/Stat Group/OnUse Tex"));
		Assert.False(Active(s, Ele + "/Stat Group/Select Btn"));
		info.SetShowProtect(true);
		info.SetData(Entry(cards, 4), mgr, "CARD", false);
		Assert.True(Active(s, Ele + "/Protect"));
		Assert.False(Active(s, Ele + "/Stat Group/Select Btn"));
		info.SetShowProtect(false);
		info.SetData(Entry(cards, 4), mgr, "CARD", false);
		info.SetShowMore(false);
		Assert.Equal((true, false), (Active(s, Ele + "/Stat Group/Select Btn"), Active(s, Ele + "/Head Btn")));
		info.SetShowMore(true);
		s.Run("click \"" + Ele + "/Head Btn\"");
		s.Run("click \"" + Ele + "/Stat Group/Select Btn\"");
		Assert.Equal((1, 1), (head, select));

		// Skill 2: type 1 at its max level 5, equipped.
		info.SetData(Entry(pd.GetTypeSkillArr(true, false, -1, false, false, false, false, true, -1), 2), mgr, "SKILL", true);
		Assert.Equal(new[] { "玄冰护体", "5 / 5", text.INFOTEXT_CARDINFO_NAME_SKILLPOWER + 400, text.INFOTEXT_CARDINFO_NAME_SKILLTYPE_02, "西域荒原", text.INFOTEXT_CARDINFO_NAME_SKILLAT + "减伤 200%" },
			new[] { "Card Name Label", "LV Label", "Power Label", "Class Label", "Leadership Label", "AT Info Label" }.Select(n => Label(s, n)));
		Assert.Equal("Skill 1", Pic(s, Tex));
		Assert.True(Active(s, Ele + "/Stat Group/Equip Tex"));
	}

	[Fact]
	public void CardListOrdersFiltersPagesAndSelects()
	{
		using var s = LoggedOn(out var pd, out var mgr);
		var list = s.Get<NL2DListUI>("List UI Logic");
		s.Run("call " + Mgr + "ShowUI ListUI True");
		int[] Show(string args) { Assert.Equal("True", s.Run("call " + List + "SetListUI " + args + " 0 -1 -1 -1 -1")); return Ids(list.OnShowDataArr); }
		// Fighting cards by power, then the exp card; the cost list the other way round; full-level cards; cards with a skill; skills.
		Assert.Equal(new[] { 3, 1, 2, 4 }, Show("CARD PACKLIST"));
		Assert.Equal("玄武卫士", Label(s, "Card Name Label"));
		Assert.Equal(new[] { 4, 2, 1, 3 }, Show("CARD COSTLIST"));
		Assert.Equal(new[] { 3 }, Show("CARD FULLTARGET"));
		Assert.Equal(new[] { 1, 2 }, Show("CARD CARDSKILLTARGET"));
		Assert.Equal(new[] { 2, 1 }, Show("SKILL PACKLIST"));
		Assert.Equal("True", s.Run("call " + List + "SetListUI CARD POSITION 0 -1 1 -1 -1"));
		Assert.Equal(new[] { 2 }, Ids(list.OnShowDataArr));
		Assert.Equal("False", s.Run("call " + List + "SetListUI ITEM PACKLIST 0 -1 -1 -1 -1"));
		Assert.Equal("False", s.Run("call " + List + "SetListUI CARD \"\" 0 -1 -1 -1 -1"));

		// Area and type buttons filter, a second press clears; pages of ElementNumMax (2).
		Show("CARD PACKLIST");
		s.Run("click \"Area Btn 02\"");
		Assert.Equal(new[] { 3 }, Ids(list.OnShowDataArr));
		s.Run("click \"Area Btn 02\"");
		s.Run("click \"Type Btn 02\"");
		Assert.Equal(new[] { 2 }, Ids(list.OnShowDataArr));
		s.Run("click \"Type Btn 02\"");
		Assert.Equal(4, list.OnShowDataArr.length);
		Show("CARD COMMONTARGET");
		Assert.False(Active(s, "List/List Element 3"));
		s.Run("click \"Page/Next Btn\"");
		Assert.Equal("紫霞术士", Label(s, "Card Name Label"));

		// Select one (a second choice replaces the first; the callback gets the entry), select all; head press and drag.
		Array got = null;
		list.SetUICallBackFunc(null, a => got = a);
		s.Run("click \"" + Ele + "/Stat Group/Select Btn\"");
		s.Run("click \"List/List Element 2/Stat Group/Select Btn\"");
		Assert.Equal((4, 4), (list.SelectedDataDict.Keys.Single(), (int)((Array)got[0])[2]));
		// On the cost list's first page (cards 4 and 2) card 2, in the formation, is marked in use and is not selected.
		Show("CARD COSTLIST");
		Assert.Equal((true, false), (Active(s, "List/List Element 2/Stat Group/OnUse Tex"), Active(s, "List/List Element 2/Stat Group/Select Btn")));
		s.Run("click \"Page/All Btn\"");
		Assert.Equal(4, list.SelectedDataDict.Keys.Single());
		int pressed = 0, dragged = 0;
		list.UseDrag = true;
		list.SetHeadDrag((a, n, i, b, o, p) => pressed += n, (a, n, i, b, o, d) => dragged += i + 1);
		s.Shell.Find(Ele + "/Head Btn").SendMessage("OnPress", true);
		s.Shell.Find("List/List Element 2/Head Btn").SendMessage("OnDrag", new Vector2(1, 1));
		Assert.Equal((1, 2), (pressed, dragged));

		// PushParam, another list, PopParam: the card list is back.
		s.Run("call " + List + "PushParam");
		Show("SKILL PACKLIST");
		s.Run("call " + List + "PopParam");
		Assert.Equal("CARD", list.DataType);
		Assert.Equal(new[] { 4, 2 }, Ids(list.ProcArr));
	}

	[Fact]
	public void GotoCardBookFindsOwnCardsAndCombineCardsWithMore()
	{
		using var s = LoggedOn(out var pd, out var mgr);
		Assert.Equal("True", s.Run("call " + Mgr + "GotoCardBook 2 False"));
		Assert.Contains("label=\"玄武卫士\"", s.Run("print \"CardBook UI/Card Info\""));
		// Combine card 3101 is none of the player's: only with more does the combine screen find it.
		Assert.Equal("False", s.Run("call " + Mgr + "GotoCardBook 3101 False"));
		Assert.Equal("True", s.Run("call " + Mgr + "GotoCardBook 3101 True"));
	}

	[Fact]
	public void CardFiltersAndOrder()
	{
		using var s = LoggedOn(out var pd, out var mgr);
		int[] Q(bool skillCard = false, bool areaCheck = false, int areaID = -1, bool typeCheck = false, int typeID = -1, bool fullLVCheck = false,
			bool showUsed = true, int selID = -1, int selType = -1, bool reborn = false, Array addType = null, Array subID = null, bool auto = false)
		{
			return Ids(pd.GetTypeCardArr(skillCard, true, areaCheck, areaID, typeCheck, typeID, fullLVCheck, false, showUsed, selID, selType, reborn, -1, -1, addType, subID, auto));
		}
		// Cards: 1 type 0 lv 5 and 2 type 1 lv 3 (placed), 3 type 2 lv 40 = max (area 1, class 2), 4 the exp card (class 0, protected).
		Assert.Equal(new[] { 3 }, Q(areaCheck: true, areaID: 1));
		Assert.Equal(new[] { 1, 4 }, Q(typeCheck: true, typeID: 0));
		Assert.Equal(new[] { 1, 2, 4 }, Q(fullLVCheck: true));
		Assert.Equal(new[] { 3, 4 }, Q(showUsed: false));
		Assert.Equal(new[] { 2, 3, 4 }, Q(selID: 1));
		Assert.Equal(new[] { 1, 4 }, Q(selType: 0, addType: new Array(new object[] { 3 })));
		Assert.Equal(new[] { 1, 4 }, Q(subID: new Array(2, 3)));
		Assert.Equal(new[] { 3 }, Q(auto: true));
		Assert.Equal(new[] { 3 }, Q(reborn: true));
		Assert.Equal(new[] { 1, 2 }, Q(skillCard: true));

		// Skills: 1 type 0 (active, area 0) lv 2; 2 type 1 (passive, area 1) lv 5 = max, equipped.
		int[] K(bool activeCheck = false, bool areaCheck = false, bool fullCheck = false, bool showUsed = true, int selID = -1)
		{
			return Ids(pd.GetTypeSkillArr(true, areaCheck, 1, activeCheck, true, fullCheck, true, showUsed, selID));
		}
		Assert.Equal(new[] { 1 }, K(activeCheck: true));
		Assert.Equal(new[] { 2 }, K(areaCheck: true));
		Assert.Equal(new[] { 2 }, K(fullCheck: true));
		Assert.Equal(new[] { 1 }, K(showUsed: false));
		Assert.Equal(new[] { 2 }, K(selID: 1));
		// Power: attack x level (80 x 5 against 120 x 2), none without a state; weaker first when not useful-up.
		Assert.Equal(new[] { 1, 2 }, Ids(pd.SortSkillArr(pd.GetTypeSkillArr(true, false, -1, false, false, false, false, true, -1), false)));
		Assert.Equal(0, pd.SkillInfoManager.CountPower(null));
	}

	[Fact]
	public void StatsFormationAndRecords()
	{
		using var s = LoggedOn(out var pd, out var mgr);
		var card0 = pd.CardInfoManager.GetCardTypeIDData(0);
		// ((60 + 4 x 6) x 1.1 for add count 2 + attack bonus 10) x 1.1 for equip level 1, + the state's own 5.
		Assert.Equal(117, card0.GetTypeLevelBaseData(5, "ATTACK", 10, 1, 2, new Array(0, 5)));
		Assert.Equal(0, card0.GetTypeLevelBaseData(5, "SPEED", 0, 0, 1, null));
		Assert.Null(pd.CardInfoManager.GetCardTypeIDData(4));

		// Formation leadership by star (cards 1 and 2: 2 + 3) against the player's.
		var net = s.Get<PackNet>("data");
		net.PersonDataArr[9] = 5;
		Assert.True(pd.CheckLeadrship(false));
		net.PersonDataArr[9] = 4;
		Assert.False(pd.CheckLeadrship(false));

		// Records: map 0 has three stars, so the area's next map (1) is open; without a star only map 0 is.
		Assert.Null(pd.GetRecordData(1));
		pd.FreshAreaMapArr();
		Assert.Equal("0,1", pd.AreaMapArr[0].ToString());
		pd.GetRecordData(0)[1] = 0;
		pd.FreshAreaMapArr();
		Assert.Equal("0", pd.AreaMapArr[0].ToString());
	}
}
