/*
 * Runs the UI layer of the game: it finds its manager and panel references by scene object name,
 * initialises every panel, and switches each frame between a menu scene and a fight scene
 * according to the battle state reported by BaseClass. Server replies come in through ProcNet,
 * which refreshes the affected panels and turns story-request result codes into info messages.
 * ShowUI is the single name-keyed entry point for opening and closing panels. It keeps a stack of
 * card panels and a set of open common panels, and GetActiveUI picks the deepest of those to
 * refresh when one closes. The remaining helpers push values, textures and tween playback into UI
 * widgets, chosen by string type tags. Start must resolve references before InitUI, because
 * initialisation calls into every resolved panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Boo.Lang;

[Serializable()]
public class NL2DBaseUIManager : MonoBehaviour
{

    /// <summary>
    /// When true, FindUIComponent prints the target name and component tag for any object it cannot
    /// find.
    /// </summary>
    public bool DebugStat;

    public bool UseToggleMode = true;
    public bool UseDynamicMapObj = false;
    public float ToggleTime = 0.5f;
    public bool ShowAllMapDebugMode = false;

    public bool UsePositionInfoShowMode = true;

    public PageSetting PageSet;

    /// <summary>
    /// Camera that renders the fight scene. SetScene, Update, BattleEnd and Main switch it and
    /// MainAudioListener on for battles and off otherwise.
    /// </summary>
    public Camera MainCamera;
    public AudioListener MainAudioListener;
    /// <summary>
    /// Supplies the battle state, last error code, GUI-init flag and game mode. Update does nothing
    /// unless BaseMode is PLAYER2DALL.
    /// </summary>
    public @base BaseClass;
    /// <summary>
    /// Holds the server reply fields read here by position (SaveCmdStat, PersonDataArr, InfoArr),
    /// each converted with Convert.ToInt32 where a number is needed.
    /// </summary>
    public PackNet PlayerNet;
    public PackData PlayerPackData;
    public AudioManager Sound;

    /// <summary>
    /// Set by CheckManager together with UICamera and UIListener. Those two come from the root's
    /// "Camera" child and are looked up only when the root itself is unset.
    /// </summary>
    public GameObject UIRootObject;
    public GameObject UISceneObject;
    public GameObject FightSceneObject;
    public Camera UICamera;
    public AudioListener UIListener;

    /// <summary>
    /// Panels that make TopUI fade while they are shown. CheckUI matches them by UIObject rather
    /// than by component reference.
    /// </summary>
    public NL2DBaseUI[] FadeUIArr;

    /// <summary>
    /// Stack of card panels opened through ShowUI. Show pushes, and hide pops only when the top
    /// entry matches; NowAllCardUINum counts in step with it.
    /// </summary>
    public UnityScript.Lang.Array CardUIStack = new UnityScript.Lang.Array();
    public int NowAllCardUINum = 0;
    public int MaxShowControlUINum = 3;
    public bool ShowControl = true;

    /// <summary>
    /// 0 while the menu scene is up, 1 after SetScene(1). Update compares it with
    /// BaseClass.CheckBattleStat to detect entering and leaving a battle.
    /// </summary>
    public int NowScene;
    /// <summary>
    /// Node id taken from a successful story reply whose fight status is negative, or -1 when there
    /// is none. ProcBattleEndUI uses it to choose the map panel to return to and then resets it;
    /// the value 3 takes its own branch.
    /// </summary>
    public int OnBattleCheck = -1;
    /// <summary>
    /// ProcBattleEndUI plays world-map effect 1 after a win and effect 2 otherwise.
    /// </summary>
    public bool OnBattleWin = true;
    public int OnBattleMapID = -1;
    public int OnBattleNodeID = -1;
    /// <summary>
    /// When negative, ProcBattleEndUI closes the world map's info view and usually its title as
    /// well.
    /// </summary>
    public int OnBattleMapType;
    /// <summary>
    /// True while a story or battle request waits for the fight scene. Update skips error and
    /// waiting-panel handling while it is set, and ProcNet or SetScene(1) clears it.
    /// </summary>
    public bool OnBattleEnterWaiting;
    public bool OnBattleFilm;
    public delegate void BattleEndFreshHandler();
    /// <summary>
    /// One-shot callback that BattleEnd invokes and then sets to null, so it must be registered
    /// again before each battle.
    /// </summary>
    public BattleEndFreshHandler OnBattleEndFreshFunc;

    /// <summary>
    /// Scanned by GetUpUI, which casts every element to NL2DBaseUI, so only panels of that type may
    /// be stored here.
    /// </summary>
    public UnityScript.Lang.Array CommonUIList = new UnityScript.Lang.Array();
    /// <summary>
    /// Used as a set of open panels that have CommonUI set. ShowUI stores the value 1 on every add,
    /// and only the keys are ever read.
    /// </summary>
    public Dictionary<NL2DBaseUI, int> ActiveCommonUIDict = new Dictionary<NL2DBaseUI, int>();

    public NL2DEffectUI EffectUI;
    public NL2DGuideUI GuideUI;
    public NL2DHelpUI HelpUI;
    public NL2DFilmUI FilmUI;
    public NL2DFightUI FightUI;
    public NL2DTopUI TopUI;
    public NL2DDownUI DownUI;
    public NL2DLogonUI LogonUI;
    public NL2DWaitingUI WaitingUI;
    public NL2DInfoUI InfoUI;
    public NL2DSetUI SetUI;
    public NL2DExitUI ExitUI;
    public NL2DRewardUI RewardUI;
    public NL2DNoteUI NoteUI;
    public NL2DLevelupUI LevelupUI;
    public NL2DMainPageUI MainPageUI;
    public NL2DCombineUI CombineUI;
    public NL2DArenaUI ArenaUI;
    public NL2DWorldGlobalUI WorldGlobalUI;
    public NL2DWorldAreaUI WorldAreaUI;
    public NL2DWorldMapUI WorldMapUI;
    public NL2DShopUI ShopUI;
    public NL2DGambleUI GambleUI;
    public NL2DTDUI TDUI;
    public NL2DTaskUI TaskUI;
    public NL2DTDMainUI TDMainUI;
    public NL2DTDListUI TDMoneyListUI;
    public NL2DTDListUI TDExpListUI;
    public NL2DFriendListUI FriendListUI;
    public NL2DMailUI MailUI;
    public NL2DListUI ListUI;
    public NL2DAreaFuncTabUI AreaFuncTabUI;
    public NL2DCardBookUI CardBookUI;
    public NL2DCardInfoUI CardInfoUI;
    public NL2DSkillInfoUI SkillInfoUI;
    public NL2DCardPackUI CardPackUI;
    public NL2DSkillPackUI SkillPackUI;
    public NL2DPositionUI PositionUI;
    public NL2DPositionSelectUI PositionSelectUI;
    public NL2DCardUpdateUI CardUpdateUI;
    public NL2DSkillUpdateUI SkillUpdateUI;
    public NL2DCardQualityUI CardQualityUI;
    public NL2DCardSkillUI CardSkillUI;
    public NL2DCardRebornUI CardRebornUI;

	/// <summary>
	/// NonSerialized, so values saved in the inspector cannot override these counters.
	/// </summary>
	[NonSerialized]
	public int InitNum = 0;
	[NonSerialized]
	public int AllUINum = 43;

	/// <summary>
	/// Order matters: manager references first, then panel references, then initialisation.
	/// InitAllUI dereferences every panel field, so an unresolved one would throw there.
	/// </summary>
	public void Start ()
    {
        CheckManager();
        CheckAllUI();

		InitUI();
	}

	public bool CheckInited()
	{
		// Returns true only once InitNum has reached AllUINum.
		return InitNum >= AllUINum;
	}

	/// <summary>
	/// Initialises the panels at most once. After InitNum has gone above zero, further calls return
	/// immediately.
	/// </summary>
	public void InitUI()
	{
		if(InitNum > 0)
			return;

        // In preset mode with asset loading and logic-load mode both on, the UI camera and its
        // listener start disabled. ProcLogonData turns them back on after logon.
        if(core.Preset
                && ResManager.GetRes().UseAsset && ResManager.GetRes().LoadLogicMode)
        {
            UICamera.enabled = false;
            UIListener.enabled = false;
        }

		InitAllUI();
	}

    /// <summary>
    /// Calls InitUI on each panel without null checks, so CheckAllUI must have filled every field
    /// first. EffectUI is resolved but not initialised in this list.
    /// </summary>
    public void InitAllUI()
    {
		GuideUI.InitUI();
		HelpUI.InitUI();
		FilmUI.InitUI();
		FightUI.InitUI();
		TopUI.InitUI();
		DownUI.InitUI();
		LogonUI.InitUI();
        WaitingUI.InitUI();
		InfoUI.InitUI();
		SetUI.InitUI();
		ExitUI.InitUI();
		RewardUI.InitUI();
		NoteUI.InitUI();
        LevelupUI.InitUI();
		MainPageUI.InitUI();
		CombineUI.InitUI();
        WorldGlobalUI.InitUI();
		WorldAreaUI.InitUI();
		WorldMapUI.InitUI();
		ShopUI.InitUI();
		GambleUI.InitUI();
		TDUI.InitUI();
        TaskUI.InitUI();
		TDMainUI.InitUI();
		TDMoneyListUI.InitUI();
		TDExpListUI.InitUI();
		FriendListUI.InitUI();
		MailUI.InitUI();
		ListUI.InitUI();
		AreaFuncTabUI.InitUI();
		CardBookUI.InitUI();
		CardInfoUI.InitUI();
		SkillInfoUI.InitUI();
		CardPackUI.InitUI();
		SkillPackUI.InitUI();
		PositionUI.InitUI();
		PositionSelectUI.InitUI();
		CardUpdateUI.InitUI();
		SkillUpdateUI.InitUI();
		CardQualityUI.InitUI();
		CardSkillUI.InitUI();
		CardRebornUI.InitUI();
		ArenaUI.InitUI();
    }

    /// <summary>
    /// Runs every frame, but only outside preset mode, with both BaseClass and the UI root present,
    /// and with the game in PLAYER2DALL mode.
    /// </summary>
    public void Update ()
    {
        if(core.Preset)
            return;

        if(BaseClass && UIRootObject
                && BaseClass.BaseMode == GameMode.PLAYER2DALL)
        {
            // A culling mask of zero is replaced with the same fixed mask that ProcLogonData
            // assigns.
            if(UICamera.cullingMask == 0)
                UICamera.cullingMask = 4096;

            // GetKey stays true for every frame the key is held, so the exit panel is asked to
            // show on each of those frames.
            if(Input.GetKey(KeyCode.Escape))
                ExitUI.ShowUI(true);

            if(!OnBattleEnterWaiting)
            {
                // Error 0 puts the waiting panel in stat 1, and errors 1 or 2 put it in stat 2.
                // With any other value, a waiting panel showing at stat 1 or below is hidden
                // through stat 0. Example: errorID 2 runs ShowStat(2).
                int errorID = BaseClass.CheckLastError();
                if(errorID > -1 && errorID < 3)
                {
                    if(errorID == 0)
                        StartCoroutine(WaitingUI.ShowStat(1));
                    else
                        StartCoroutine(WaitingUI.ShowStat(2));
                }
                else if(WaitingUI.CheckShow() && WaitingUI.NowStat <= 1)
                    StartCoroutine(WaitingUI.ShowStat(0));
            }

            // Turns the fight camera off outside battle. This sits before the GUIInit return
            // below, so it still runs while the GUI is initialising.
            if(!BaseClass.CheckBattleStat() && MainCamera && MainCamera.enabled)
            {
                MainCamera.enabled = false;
                MainAudioListener.enabled = false;
            }

            // While BaseClass reports GUIInit, the scene switching below is skipped for this
            // frame.
            if(BaseClass && BaseClass.GUIInit)
                return;

            // A running battle while NowScene is 0 opens the fight scene once. SetScene(1) sets
            // NowScene to 1, so the switch does not repeat.
            if(BaseClass.CheckBattleStat())
            {
                if(MainCamera && !MainCamera.enabled)
                {
                    MainCamera.enabled = true;
                    MainAudioListener.enabled = true;
                }

                if(NowScene == 0)
                    SetScene(1);
            }
            else
            {
                // Leaving battle with NowScene nonzero runs BattleEnd once, and BattleEnd sets
                // NowScene back to 0.
                if(NowScene != 0)
                    BattleEnd();

                // Time in tenths of a second, truncated. For example, time 1.25 gives 12, and 12 %
                // 3 is 0, so guide flags refresh on each frame inside one tenth of every three.
                int nowFrame = (int)(Time.time * 10);
                if(nowFrame % 3 == 0 && GuideUI)
                    GuideUI.FreshFlagShow();
            }
        }
    }

    /// <summary>
    /// Returns from the fight to the menu in this order: stop the base start display, turn the
    /// fight camera off, restore the menu scene, refresh rewards, run the one-shot callback, then
    /// re-check guide flags against the deepest open common panel.
    /// </summary>
    public void BattleEnd()
    {
        BaseClass.ShowStart(false);

        if(!BaseClass.CheckBattleStat() && MainCamera && MainCamera.enabled)
        {
            MainCamera.enabled = false;
            MainAudioListener.enabled = false;
        }

        SetScene(0);
        RewardUI.Refresh();

		if(OnBattleEndFreshFunc != null)
		{
			// The field is cleared after the call, so a callback that registers a new one from
			// inside itself has that registration wiped.
			OnBattleEndFreshFunc();
			OnBattleEndFreshFunc = null;
		}

		// Can be null when no common panel with a UIPanel is open, and the guide check is skipped
		// in that case.
		NL2DBaseUI baseui = GetActiveUI();
        if(baseui && GuideUI && GuideUI.OnActive)
			GuideUI.CheckFlagUI(baseui);
    }

    /// <summary>
    /// Builds the main menu after a logon reply. It frees unused assets and memory first, then
    /// hides the logon panel and shows the top bar, the down bar and the main page, each filled
    /// with data before it is shown.
    /// </summary>
    public void ProcLogonData()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();

        // This first call resets the scene objects and NowScene before any panel is opened.
        SetScene(0);

        // Resets the card-panel counter and the show-control flag for the new session.
        ShowControl = true;
        NowAllCardUINum = 0;

        BaseClass.UIInitDone();
        ShowUI("LogonUI", false);

        ShowUI("TopUI", true);
        // PersonDataArr is passed straight to the top bar, which reads the player's fields from
        // it.
        TopUI.SetPlayerData(PlayerNet.PersonDataArr);

        ShowUI("DownUI", true);
        // SetData runs before the page is shown so that it opens with current data.
        MainPageUI.SetData();
        ShowUI("MainPageUI", true);

        // Same fixed culling mask that Update restores when it finds the mask at zero.
        UICamera.cullingMask = 4096;

        // Guide settings are loaded before they are applied; reversing the two calls would apply
        // stale settings.
        GuideUI.GetAllSet();
        GuideUI.ApplyAllSet();

        // Re-enables the UI camera and listener that InitUI may have disabled in preset logic-load
        // mode.
        UICamera.enabled = true;
        UIListener.enabled = true;

        SetScene(0);

        // The logon's notes, then the title intro while it is due (after SetScene(0), whose menu music it replaces).
        CheckNote();
        if(!GuideUI.CheckTitle())
            GuideUI.ShowPreface();
    }

    /// <summary>
    /// Type tags are "MAP", "TASK", "GAMBLE", "MAIL" and "ALL", where "ALL" runs all four and any
    /// other tag does nothing. Map and gamble badges are set from freshly computed NewEvent flags,
    /// while task and mail badges are simply cleared.
    /// </summary>
    public void CheckUINew(string type)
    {
        if(type == "MAP" || type == "ALL")
        {
            WorldGlobalUI.FreshData();
            DownUI.WorldButton.SetShowNew(WorldGlobalUI.NewEvent);
        }
        if(type == "TASK" || type == "ALL")
            MainPageUI.TaskButton.SetShowNew(false);
        if(type == "GAMBLE" || type == "ALL")
        {
            GambleUI.FreshData();
            MainPageUI.GambleButton.SetShowNew(GambleUI.NewEvent);
        }
        if(type == "MAIL" || type == "ALL")
            MainPageUI.MailButton.SetShowNew(false);
    }

    /// <summary>
    /// Handles a finished server request by method name. The waiting flag is cleared first, so only
    /// a successful story request or a battle request sets it again. Each method check is a
    /// separate if, not an else-if chain.
    /// </summary>
    public void ProcNet(string method)
    {
        OnBattleEnterWaiting = false;

        if(method == @base.SERVER_METHOD_LOGON)
            ProcLogonData();

        if(method == @base.SERVER_METHOD_CHANGEPOSCARD)
            PositionSelectUI.Refresh();

        if(method == @base.SERVER_METHOD_LEVELUPCARD)
            CardUpdateUI.Refresh();
        if(method == @base.SERVER_METHOD_LEVELUPSKILL)
            SkillUpdateUI.Refresh();

        if(method == @base.SERVER_METHOD_CHANGEPOSSKILL)
        {
            CardInfoUI.Refresh();
            SkillPackUI.SetData();
            CardPackUI.SetData();
        }

        if(method == @base.SERVER_METHOD_STORY)
        {
            // Reset first so that a failure, or a success with a non-negative fight status, leaves
            // no stale node id.
            OnBattleCheck = -1;
            // SaveCmdStat as read here: [0] is the node id and is negative on failure, [5] is the
            // fight status, and [1] and [2] are the error type and subtype. Example: [0]=7 and
            // [5]=-1 set OnBattleCheck to 7 and show waiting stat 1.
            if(Convert.ToInt32(PlayerNet.SaveCmdStat[0]) >= 0)
            {
                RewardUI.Prepare = true;
                int nodeID = Convert.ToInt32(PlayerNet.SaveCmdStat[0]);
                int fightStat = Convert.ToInt32(PlayerNet.SaveCmdStat[5]);
                if(fightStat < 0)
                    OnBattleCheck = nodeID;

                // Both flags stay set until SetScene(1) clears them when the fight scene opens, or
                // until the next ProcNet call clears the waiting flag.
                OnBattleEnterWaiting = true;
                PlayerNet.OnRequest = true;
                StartCoroutine(WaitingUI.ShowStat(1));

                CheckUINew("ALL");
            }
            else
            {
                // Error types 1, 2 and 11 each map to one message, and types 3 and 4 map subtypes
                // 0 to 4 to messages. Any other combination shows nothing.
                int errorType = Convert.ToInt32(PlayerNet.SaveCmdStat[1]);
                int errorSubType = Convert.ToInt32(PlayerNet.SaveCmdStat[2]);
                if(errorType == 1)
                    InfoUI.ShowInfo(InfoText.GetInfo().INFOTEXT_FIGHT_ERROR_MAP);
                else if(errorType == 2)
                    InfoUI.ShowInfo(InfoText.GetInfo().INFOTEXT_FIGHT_ERROR_MODE);
                else if(errorType == 3)
                {
                    if(errorSubType == 0)
                        InfoUI.ShowInfo(InfoText.GetInfo().INFOTEXT_FIGHT_ERROR_ACTION);
                    else if(errorSubType == 1)
                        InfoUI.ShowInfo(InfoText.GetInfo().INFOTEXT_FIGHT_ERROR_MONEY);
                    else if(errorSubType == 2)
                        InfoUI.ShowInfo(InfoText.GetInfo().INFOTEXT_FIGHT_ERROR_GOLD);
                    else if(errorSubType == 3)
                        InfoUI.ShowInfo(InfoText.GetInfo().INFOTEXT_FIGHT_ERROR_HONER);
                    else if(errorSubType == 4)
                        InfoUI.ShowInfo(InfoText.GetInfo().INFOTEXT_FIGHT_ERROR_FRIENDSHIP);
                }
                else if(errorType == 4)
                {
                    if(errorSubType == 0)
                        InfoUI.ShowInfo(InfoText.GetInfo().INFOTEXT_FIGHT_ERROR_LV);
                    else if(errorSubType == 1)
                        InfoUI.ShowInfo(InfoText.GetInfo().INFOTEXT_FIGHT_ERROR_VIP);
                    else if(errorSubType == 2)
                        InfoUI.ShowInfo(InfoText.GetInfo().INFOTEXT_FIGHT_ERROR_BATTLE);
                    else if(errorSubType == 3)
                        InfoUI.ShowInfo(InfoText.GetInfo().INFOTEXT_FIGHT_ERROR_UNION);
                    else if(errorSubType == 4)
                        InfoUI.ShowInfo(InfoText.GetInfo().INFOTEXT_FIGHT_ERROR_FRIENDLV);
                }
                else if(errorType == 11)
                    InfoUI.ShowInfo(InfoText.GetInfo().INFOTEXT_FIGHT_ERROR_MAPAREA);
            }
        }

        // A battle request waits for the fight scene in the same way as a successful story
        // request.
        if(method == @base.SERVER_METHOD_BATTLE)
        {
            OnBattleEnterWaiting = true;
            PlayerNet.OnRequest = true;
        }

        print("net lala " + method);
    }

    /// <summary>
    /// Shows the note panel with the logon's info entries. Does nothing when InfoArr is null or
    /// empty.
    /// </summary>
    public void CheckNote()
    {
        UnityScript.Lang.Array infoArr = PlayerNet.InfoArr;
        if(infoArr == null || infoArr.length < 1)
            return;

        NoteUI.SetData(infoArr);
        NoteUI.ShowUI(true);
    }

	/// <summary>
	/// Looks the card up in the card book first. Only when that fails and more is true does it try
	/// the combine panel; it returns whether either search found the card.
	/// </summary>
	public bool GotoCardBook(int id, bool more)
	{
		bool backStat = CardBookUI.FindCard(id, true);
		if(!backStat)
		{
			if(more)
				backStat = CombineUI.FindCard(id, true);
		}

		return backStat;
	}

	/// <summary>
	/// Restores the map panels after a battle. The world map state is read once, before any panel
	/// changes, so every branch below sees the pre-battle state.
	/// </summary>
	public void ProcBattleEndUI()
	{
        TopUI.SetPlayerData(PlayerNet.PersonDataArr);
        ShowUI("TopUI", true);

		int mapstat = WorldMapUI.GetStat();
        if(OnBattleCheck > -1)
        {
			// Node 3 refreshes the area map data, and when the map state is below 2 it swaps the
			// world map for the area view with the down bar. Any other node shows the refreshed
			// world map with the win or loss effect.
			if(OnBattleCheck == 3)
			{
				PlayerPackData.FreshAreaMapArr();
				if(mapstat < 2)
				{
					ShowUI("WorldMapUI", false);
		            ShowUI("DownUI", true);
	                WorldAreaUI.Refresh();
		            ShowUI("WorldAreaUI", true);
				}
			}
			else
			{
	            ShowUI("DownUI", false);
	            WorldMapUI.Refresh();
	            ShowUI("WorldMapUI", true);
	            if(OnBattleWin)
	                WorldMapUI.ShowEffect(1);
	            else
	                WorldMapUI.ShowEffect(2);
			}
        }

		// Example: a map state of 2 with OnBattleCheck 3 keeps the title open, while every other
		// combination closes it. The info view is returned in all cases.
		if(OnBattleMapType < 0)
		{
			if(!(mapstat == 2 && OnBattleCheck == 3))
	            WorldMapUI.CloseTitle(null);
            WorldMapUI.InfoBack(null);
		}

        OnBattleCheck = -1;
	}

    /// <summary>
    /// Fills only fields that are still null, so references set in the inspector take precedence.
    /// Each name must match an active scene object exactly, because GameObject.Find returns null
    /// otherwise and the GetComponent call on it would throw.
    /// </summary>
    public void CheckAllUI()
    {
        if(EffectUI == null)
            EffectUI = GameObject.Find("Effect UI Logic").GetComponent<NL2DEffectUI>();
        if(GuideUI == null)
            GuideUI = GameObject.Find("Guide UI Logic").GetComponent<NL2DGuideUI>();
        if(HelpUI == null)
            HelpUI = GameObject.Find("Help UI Logic").GetComponent<NL2DHelpUI>();
        if(FilmUI == null)
            FilmUI = GameObject.Find("Film UI Logic").GetComponent<NL2DFilmUI>();
        if(FightUI == null)
            FightUI = GameObject.Find("Fight UI Logic").GetComponent<NL2DFightUI>();
        if(LogonUI == null)
            LogonUI = GameObject.Find("Logon UI Logic").GetComponent<NL2DLogonUI>();
        if(WaitingUI == null)
            WaitingUI = GameObject.Find("Waiting UI Logic").GetComponent<NL2DWaitingUI>();
        if(InfoUI == null)
            InfoUI = GameObject.Find("Info UI Logic").GetComponent<NL2DInfoUI>();
        if(ExitUI == null)
            ExitUI = GameObject.Find("Exit UI Logic").GetComponent<NL2DExitUI>();
        if(SetUI == null)
            SetUI = GameObject.Find("Set UI Logic").GetComponent<NL2DSetUI>();
        if(RewardUI == null)
            RewardUI = GameObject.Find("Reward UI Logic").GetComponent<NL2DRewardUI>();
        if(NoteUI == null)
            NoteUI = GameObject.Find("Note UI Logic").GetComponent<NL2DNoteUI>();
        if(LevelupUI == null)
            LevelupUI = GameObject.Find("Levelup UI Logic").GetComponent<NL2DLevelupUI>();
        if(MainPageUI == null)
            MainPageUI = GameObject.Find("MainPage UI Logic").GetComponent<NL2DMainPageUI>();
        if(CombineUI == null)
            CombineUI = GameObject.Find("Combine UI Logic").GetComponent<NL2DCombineUI>();

        if(TopUI == null)
            TopUI = GameObject.Find("Top UI Logic").GetComponent<NL2DTopUI>();
        if(DownUI == null)
            DownUI = GameObject.Find("Down UI Logic").GetComponent<NL2DDownUI>();

        if(WorldGlobalUI == null)
            WorldGlobalUI = GameObject.Find("World Global UI Logic").GetComponent<NL2DWorldGlobalUI>();
        if(WorldAreaUI == null)
            WorldAreaUI = GameObject.Find("World Area UI Logic").GetComponent<NL2DWorldAreaUI>();
        if(WorldMapUI == null)
            WorldMapUI = GameObject.Find("World Map UI Logic").GetComponent<NL2DWorldMapUI>();

        if(ArenaUI == null)
            ArenaUI = GameObject.Find("Arena UI Logic").GetComponent<NL2DArenaUI>();

        if(ShopUI == null)
            ShopUI = GameObject.Find("Shop UI Logic").GetComponent<NL2DShopUI>();
        if(GambleUI == null)
            GambleUI = GameObject.Find("Gamble UI Logic").GetComponent<NL2DGambleUI>();
        if(TDUI == null)
            TDUI = GameObject.Find("TD UI Logic").GetComponent<NL2DTDUI>();
        if(TaskUI == null)
            TaskUI = GameObject.Find("Task UI Logic").GetComponent<NL2DTaskUI>();
        if(TDMainUI == null)
            TDMainUI = GameObject.Find("TD Main UI Logic").GetComponent<NL2DTDMainUI>();
        // Both TD list fields use NL2DTDListUI but come from different scene objects.
        if(TDMoneyListUI == null)
            TDMoneyListUI = GameObject.Find("TD Money List UI Logic").GetComponent<NL2DTDListUI>();
        if(TDExpListUI == null)
            TDExpListUI = GameObject.Find("TD Exp List UI Logic").GetComponent<NL2DTDListUI>();
        if(FriendListUI == null)
            FriendListUI = GameObject.Find("Friend List UI Logic").GetComponent<NL2DFriendListUI>();
        if(MailUI == null)
            MailUI = GameObject.Find("Mail UI Logic").GetComponent<NL2DMailUI>();
        if(ListUI == null)
            ListUI = GameObject.Find("List UI Logic").GetComponent<NL2DListUI>();

        if(AreaFuncTabUI == null)
            AreaFuncTabUI = GameObject.Find("AreaFuncTab UI Logic").GetComponent<NL2DAreaFuncTabUI>();

        if(CardBookUI == null)
            CardBookUI = GameObject.Find("CardBook UI Logic").GetComponent<NL2DCardBookUI>();
        if(CardInfoUI == null)
            CardInfoUI = GameObject.Find("CardInfo UI Logic").GetComponent<NL2DCardInfoUI>();
        if(SkillInfoUI == null)
            SkillInfoUI = GameObject.Find("SkillInfo UI Logic").GetComponent<NL2DSkillInfoUI>();
        if(CardPackUI == null)
            CardPackUI = GameObject.Find("CardPack UI Logic").GetComponent<NL2DCardPackUI>();
        if(SkillPackUI == null)
            SkillPackUI = GameObject.Find("SkillPack UI Logic").GetComponent<NL2DSkillPackUI>();
        if(PositionUI == null)
            PositionUI = GameObject.Find("Position UI Logic").GetComponent<NL2DPositionUI>();
        if(PositionSelectUI == null)
            PositionSelectUI = GameObject.Find("PositionSelect UI Logic").GetComponent<NL2DPositionSelectUI>();
        if(CardUpdateUI == null)
            CardUpdateUI = GameObject.Find("CardUpdate UI Logic").GetComponent<NL2DCardUpdateUI>();
        if(SkillUpdateUI == null)
            SkillUpdateUI = GameObject.Find("SkillUpdate UI Logic").GetComponent<NL2DSkillUpdateUI>();
        if(CardQualityUI == null)
            CardQualityUI = GameObject.Find("CardQuality UI Logic").GetComponent<NL2DCardQualityUI>();
        if(CardSkillUI == null)
            CardSkillUI = GameObject.Find("CardSkill UI Logic").GetComponent<NL2DCardSkillUI>();
        if(CardRebornUI == null)
            CardRebornUI = GameObject.Find("CardReborn UI Logic").GetComponent<NL2DCardRebornUI>();
    }

    /// <summary>
    /// PlayerNet and PlayerPackData share the "data" object, and BaseClass and Sound share the
    /// "base" object.
    /// </summary>
    public void CheckManager()
    {
        if(BaseClass == null)
            BaseClass = GameObject.Find("base").GetComponent<@base>();
        if(PlayerNet == null)
            PlayerNet = GameObject.Find("data").GetComponent<PackNet>();
        if(PlayerPackData == null)
            PlayerPackData = GameObject.Find("data").GetComponent<PackData>();
        if(Sound == null)
            Sound = GameObject.Find("base").GetComponent<AudioManager>();

        // The UI camera and listener are resolved only here, so a root assigned in the inspector
        // also needs UICamera and UIListener assigned there.
        if(UIRootObject == null)
        {
            UIRootObject = GameObject.Find("UI Root");
            UICamera = UIRootObject.transform.FindChild("Camera").gameObject.GetComponent<Camera>();
            UIListener = UICamera.gameObject.GetComponent<AudioListener>();
        }
        if(UISceneObject == null)
            UISceneObject = GameObject.Find("UI Scene Root");
        if(FightSceneObject == null)
            FightSceneObject = GameObject.Find("Fight Scene Root");
    }

    /// <summary>
    /// Type 0 shows the menu scene and any other value shows the fight scene. Each branch swaps the
    /// scene roots, the fight UI, the active listener and the music track.
    /// </summary>
    public void SetScene(int type)
    {
        NowScene = type;
        if(type == 0)
        {
            if(!BaseClass.CheckBattleStat() && MainCamera && MainCamera.enabled)
            {
                MainCamera.enabled = false;
                MainAudioListener.enabled = false;
            }

            if(UISceneObject)
                UISceneObject.SetActive(true);
            if(FightSceneObject)
                FightSceneObject.SetActive(false);
            if(FightUI)
                FightUI.ShowUI(false);

            if(UICamera)
                UIListener.enabled = true;

            // Menu music is track 1 and fight music is track 2. The time scale goes back to 1 on
            // the way back to the menu.
            Sound.CastTypeMusic(1, false);
            Time.timeScale = 1.0f;
        }
        else
        {
			// Hides the waiting panel (stat 0) as the fight scene opens.
			StartCoroutine(WaitingUI.ShowStat(0));

            if(MainCamera)
            {
                MainCamera.enabled = true;
                MainAudioListener.enabled = true;
            }

            if(UISceneObject)
                UISceneObject.SetActive(false);
            if(FightSceneObject)
                FightSceneObject.SetActive(true);

            if(FightUI)
            {
                // SpeedType is read before SetData runs, and the test below uses that saved value
                // rather than whatever SetData leaves behind.
                int beforeSpeed = FightUI.SpeedType;

                FightUI.SetData();
                FightUI.ShowUI(true);

                if(beforeSpeed != 1)
                    FightUI.ChangeSpeed(null);
            }

            if(UICamera)
                UIListener.enabled = false;

            Sound.CastTypeMusic(2, false);

            // The fight has started, so both the waiting flag and the request flag set by ProcNet
            // are cleared.
            OnBattleEnterWaiting = false;
            PlayerNet.OnRequest = false;
        }
    }

    /// <summary>
    /// Returns the card stack size. A null stack is replaced with an empty one and 0 is returned.
    /// </summary>
    public int GetCardStackNum()
    {
        int cardStackNum = 0;
        if(CardUIStack == null)
        {
            CardUIStack = new UnityScript.Lang.Array();
            cardStackNum = 0;
        }
        else
            cardStackNum = CardUIStack.length;
        return cardStackNum;
    }

	/// <summary>
	/// Does nothing if either targetUI or TopUI is unset. When a panel is activated, TopUI fades
	/// only if that panel's UIObject is listed in FadeUIArr. When a panel is deactivated, the
	/// caller's lastFade value is applied as given.
	/// </summary>
	public void CheckUI(NL2DBaseUI targetUI, bool active, bool lastFade)
	{
		if(targetUI && TopUI)
		{
			if(active)
			{
                TopUI.SetFade(false);

                int i = 0;
                int length = FadeUIArr.Length;
                for(i = 0; i < length; i ++)
                {
                    if(FadeUIArr[i] != null
                            && FadeUIArr[i].UIObject == targetUI.UIObject)
                    {
                        TopUI.SetFade(true);
                        break;
                    }
                }
			}
			else
				TopUI.SetFade(lastFade);
		}
	}

    /// <summary>
    /// The name must match one of the strings below exactly; an unknown name or an unset field
    /// changes nothing. Each panel's own ShowUI runs first, then the card stack and common-panel
    /// bookkeeping. Panels not listed, such as Info, Note and Exit, cannot be opened this way.
    /// </summary>
    public void ShowUI(string ui, bool uishow)
    {
        object targetUI = null;
        bool isCardUI = false;

        if(ui == "LogonUI" && LogonUI)
        {
            LogonUI.ShowUI(uishow);
            targetUI = LogonUI;
            isCardUI = false;
        }
        if(ui == "TopUI" && TopUI)
        {
            TopUI.ShowUI(uishow);
            targetUI = TopUI;
            isCardUI = false;
        }
        if(ui == "DownUI" && DownUI)
        {
            DownUI.ShowUI(uishow);
            targetUI = DownUI;
            isCardUI = false;
        }
		if(ui == "MainPageUI" && MainPageUI)
		{
			MainPageUI.ShowUI(uishow);
            targetUI = MainPageUI;
            isCardUI = false;
		}
        if(ui == "CombineUI" && CombineUI)
        {
            CombineUI.ShowUI(uishow);
            targetUI = CombineUI;
            isCardUI = false;
        }

        if(ui == "WorldGlobalUI" && WorldGlobalUI)
        {
            WorldGlobalUI.ShowUI(uishow);
            targetUI = WorldGlobalUI;
            isCardUI = false;
        }
        if(ui == "WorldAreaUI" && WorldAreaUI)
        {
            WorldAreaUI.ShowUI(uishow);
            targetUI = WorldAreaUI;
            isCardUI = false;
        }
        if(ui == "WorldMapUI" && WorldMapUI)
        {
            WorldMapUI.ShowUI(uishow);
            targetUI = WorldMapUI;
            isCardUI = false;
        }

        if(ui == "ArenaUI" && ArenaUI)
        {
            ArenaUI.ShowUI(uishow);
            targetUI = ArenaUI;
            isCardUI = false;
        }

        if(ui == "ShopUI" && ShopUI)
        {
            ShopUI.ShowUI(uishow);
            targetUI = ShopUI;
            isCardUI = false;
        }
        if(ui == "GambleUI" && GambleUI)
        {
            GambleUI.ShowUI(uishow);
            targetUI = GambleUI;
            isCardUI = false;
        }
        if(ui == "TDUI" && TDUI)
        {
            TDUI.ShowUI(uishow);
            targetUI = TDUI;
            isCardUI = false;
        }
        if(ui == "TaskUI" && TaskUI)
        {
            TaskUI.ShowUI(uishow);
            targetUI = TaskUI;
            isCardUI = false;
        }
        if(ui == "TDMainUI" && TDMainUI)
        {
            TDMainUI.ShowUI(uishow);
            targetUI = TDMainUI;
            isCardUI = false;
        }
        if(ui == "TDMoneyListUI" && TDMoneyListUI)
        {
            TDMoneyListUI.ShowUI(uishow);
            targetUI = TDMoneyListUI;
            isCardUI = false;
        }
        if(ui == "TDExpListUI" && TDExpListUI)
        {
            TDExpListUI.ShowUI(uishow);
            targetUI = TDExpListUI;
            isCardUI = false;
        }
        if(ui == "FriendListUI" && FriendListUI)
        {
            FriendListUI.ShowUI(uishow);
            targetUI = FriendListUI;
            isCardUI = false;
        }
        if(ui == "MailUI" && MailUI)
        {
            MailUI.ShowUI(uishow);
            targetUI = MailUI;
            isCardUI = false;
        }
        if(ui == "AreaFuncTabUI" && AreaFuncTabUI)
        {
            AreaFuncTabUI.ShowUI(uishow);
            targetUI = AreaFuncTabUI;
            isCardUI = false;
        }
        if(ui == "ListUI" && ListUI)
        {
            ListUI.ShowUI(uishow);
            targetUI = ListUI;
            isCardUI = false;
        }

        if(ui == "CardBookUI" && CardBookUI)
        {
            CardBookUI.ShowUI(uishow);
            targetUI = CardBookUI;
            isCardUI = true;
        }
        if(ui == "CardInfoUI" && CardInfoUI)
        {
            CardInfoUI.ShowUI(uishow);
            targetUI = CardInfoUI;
            isCardUI = true;
        }
        if(ui == "SkillInfoUI" && SkillInfoUI)
        {
            SkillInfoUI.ShowUI(uishow);
            targetUI = SkillInfoUI;
            isCardUI = true;
        }
        if(ui == "CardPackUI" && CardPackUI)
        {
            CardPackUI.ShowUI(uishow);
            targetUI = CardPackUI;
            isCardUI = true;
        }
        if(ui == "SkillPackUI" && SkillPackUI)
        {
            SkillPackUI.ShowUI(uishow);
            targetUI = SkillPackUI;
            isCardUI = true;
        }
        if(ui == "PositionUI" && PositionUI)
        {
            PositionUI.ShowUI(uishow);
            targetUI = PositionUI;
            isCardUI = true;
        }
        if(ui == "PositionSelectUI" && PositionSelectUI)
        {
            PositionSelectUI.ShowUI(uishow);
            targetUI = PositionSelectUI;
            isCardUI = true;
        }
        if(ui == "CardUpdateUI" && CardUpdateUI)
        {
            CardUpdateUI.ShowUI(uishow);
            targetUI = CardUpdateUI;
            isCardUI = true;
        }
        if(ui == "SkillUpdateUI" && SkillUpdateUI)
        {
            SkillUpdateUI.ShowUI(uishow);
            targetUI = SkillUpdateUI;
            isCardUI = true;
        }
        if(ui == "CardQualityUI" && CardQualityUI)
        {
            CardQualityUI.ShowUI(uishow);
            targetUI = CardQualityUI;
            isCardUI = true;
        }
        if(ui == "CardSkillUI" && CardSkillUI)
        {
            CardSkillUI.ShowUI(uishow);
            targetUI = CardSkillUI;
            isCardUI = true;
        }
        if(ui == "CardRebornUI" && CardRebornUI)
        {
            CardRebornUI.ShowUI(uishow);
            targetUI = CardRebornUI;
            isCardUI = true;
        }

        // Show always pushes, even if the panel is already on the stack. Hide pops the top entry
        // and, if it is neither the target nor null, pushes it back. Example: with [CardBook,
        // CardInfo], hiding CardBook leaves the stack and the count unchanged.
        if(targetUI != null)
        {
            if(isCardUI)
            {
                if(uishow)
                {
                    CardUIStack.push(targetUI);
                    NowAllCardUINum ++;
                }
                else
                {
                    if(CardUIStack.length > 0)
                    {
                        object lastUI = CardUIStack.pop();
                        if(!(lastUI == targetUI || lastUI == null))
                            CardUIStack.push(lastUI);
                        else
                            NowAllCardUINum --;
                    }
                }
            }
        }

        if(targetUI != null)
        {
			// The cast requires every panel type handled above to derive from NL2DBaseUI.
			NL2DBaseUI nl2dui = (NL2DBaseUI)targetUI;
			if(nl2dui.CommonUI)
			{
				// Show adds a panel once. Hide removes it, then refreshes the deepest panel still
				// open so that the panel beneath redraws and resets the top bar's back button.
				// Hiding a panel that is not in the set does nothing here.
				bool active = ActiveCommonUIDict.ContainsKey(nl2dui);
				if(uishow && !active)
				{
					ActiveCommonUIDict.Add(nl2dui, 1);
				}
				else if(!uishow)
				{
					if(active)
					{
						ActiveCommonUIDict.Remove(nl2dui);

						NL2DBaseUI backUI = GetActiveUI();
						if(backUI)
						{
							backUI.Refresh();
							backUI.FreshTopBack();
							if(GuideUI && GuideUI.OnActive)
                        		GuideUI.CheckFlagUI(backUI);
						}
					}
				}
			}
        }
    }

    /// <summary>
    /// Returns the open common panel with the greatest Panel.depth, or null if none qualifies.
    /// Panels without a Panel are skipped, and since the search starts at -1 a depth must be 0 or
    /// more to win. On equal depths the first one enumerated wins. Example: depths 5 and 12 select
    /// the 12.
    /// </summary>
    public NL2DBaseUI GetActiveUI()
    {
        NL2DBaseUI backUI = null;
        int maxLevel = -1;

        foreach(KeyValuePair<NL2DBaseUI, int> pair in ActiveCommonUIDict)
        {
            NL2DBaseUI curUI = pair.Key;

            if(curUI.Panel == null)
                continue;
            else
            {
                if(curUI.Panel.depth > maxLevel)
                {
                    backUI = curUI;
                    maxLevel = curUI.Panel.depth;
                }
            }
        }

        return backUI;
    }

    /// <summary>
    /// Same depth rule as GetActiveUI, but it scans CommonUIList and counts any panel whose object
    /// is active in the hierarchy, whether or not ShowUI opened it.
    /// </summary>
    public NL2DBaseUI GetUpUI()
    {
        int i = 0;
        int length = CommonUIList.length;
        NL2DBaseUI backUI = null;
        int maxLevel = -1;

        for(i = 0; i < length; i++)
        {
            NL2DBaseUI curUI = (NL2DBaseUI)CommonUIList[i];

            if(!curUI.UIObject.activeInHierarchy || curUI.Panel == null)
                continue;

            int curLevel = curUI.Panel.depth;

            if(curLevel > maxLevel)
            {
                backUI = curUI;
                maxLevel = curLevel;
            }
        }

        return backUI;
    }

    /// <summary>
    /// Hides each panel through ShowUI so that the common-panel bookkeeping runs for every one.
    /// CombineUI and ArenaUI are closed by CloseAllCardUI instead.
    /// </summary>
    public void CloseAllMainUI()
    {
        ShowUI("MainPageUI", false);
        ShowUI("WorldGlobalUI", false);
        ShowUI("WorldAreaUI", false);
        ShowUI("WorldMapUI", false);
        ShowUI("FriendListUI", false);
        ShowUI("MailUI", false);
        ShowUI("TDMainUI", false);
        ShowUI("TDUI", false);
        ShowUI("TDMoneyListUI", false);
        ShowUI("TDExpListUI", false);
        ShowUI("ShopUI", false);
        ShowUI("TaskUI", false);
    }

    public void CloseAllCardUI()
    {
        ShowUI("CardBookUI", false);
        ShowUI("CardInfoUI", false);
        ShowUI("SkillInfoUI", false);
        ShowUI("CardPackUI", false);
        ShowUI("SkillPackUI", false);
        ShowUI("PositionUI", false);
        ShowUI("PositionSelectUI", false);
        ShowUI("CardUpdateUI", false);
        ShowUI("SkillUpdateUI", false);
        ShowUI("CardQualityUI", false);
        ShowUI("CardSkillUI", false);
        ShowUI("CardRebornUI", false);
        ShowUI("CombineUI", false);
        ShowUI("ArenaUI", false);

        // Clears the list panel's parameters together with the card panels.
        ListUI.ClearParam();

        // The stack and counter are reset outright, because the hides above pop only a matching
        // top entry and can leave others behind.
        CardUIStack = new UnityScript.Lang.Array();
        NowAllCardUINum = 0;
    }

    public void BindBackBtnToLast()
    {
        TopUI.BackButton.ReturnLastCallStat();
    }

    /// <summary>
    /// A null callback hides the back button and keeps its old binding. A non-null callback binds
    /// the button to that panel and shows it.
    /// </summary>
    public void BindBackBtn(NL2DBaseUI ui, NL2DTopUI.TopUIBackEvent onClickFunc)
    {
        if(onClickFunc != null)
            TopUI.BackButton.InitButton(ui, onClickFunc.Invoke);
        TopUI.BackButton.SetShow(onClickFunc != null);
    }

    public bool CheckAction(string type, int subid)
    {
        // PersonDataArr[4] and [7] are read as the VIP value and the level passed to the
        // permission check.
        int vip = Convert.ToInt32(PlayerNet.PersonDataArr[4]);
        int lvl = Convert.ToInt32(PlayerNet.PersonDataArr[7]);

        // CheckRight returns null when the action is allowed. Any other string is shown as an info
        // message and makes this method return false.
        string info = PlayerPackData.RightInfoManager.CheckRight(type, subid, vip, lvl);
        if(info != null)
        {
            InfoUI.ShowInfo(info);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns true when the battle lineup is empty, and shows the matching message only when
    /// showInfo is set.
    /// </summary>
    public bool CheckBattleEmpty(bool showInfo)
    {
        if(PlayerPackData.CheckBattleEmpty())
        {
            if(showInfo)
                InfoUI.ShowInfo(InfoText.GetInfo().INFOTEXT_DEFAULT_ERROR_FIGHTEMPTY);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Does nothing when EffectUI is unset; otherwise the effect runs as a coroutine on this
    /// component.
    /// </summary>
    public void ShowEffect(int id)
    {
        if(EffectUI)
            StartCoroutine(EffectUI.ShowEffect(id));
    }

    /// <summary>
    /// Forwards with canNull false, so a texture lookup that finds nothing leaves the widget as it
    /// was.
    /// </summary>
    public object SetCompValue(object oldData, object newData, object param, object targetComp, string compType, bool doUpdate = true)
    {
        return SetCompValue(oldData, newData, param, targetComp, compType, doUpdate, false);
    }

    /// <summary>
    /// Callers store the returned value and pass it back as oldData next time. Equal values are
    /// skipped only when doUpdate is false, and a null target returns oldData. The compType tag
    /// selects the widget kind; an unknown tag writes nothing but still returns newData.
    /// </summary>
    public object SetCompValue(object oldData, object newData, object param, object targetComp, string compType, bool doUpdate, bool canNull)
    {
        if((object.Equals(oldData, newData) && doUpdate == false) || targetComp == null)
            return oldData;

        Texture2D tex = null;

        if(compType == "UILabel")
        {
            string backValue = string.Empty;
            // A bool param picks by its value, and any other non-null param counts as true. When
            // the test passes, newData is formatted through string concatenation; otherwise it is
            // taken as a string. Example: newData 42 with param true gives "42", but with param
            // null the label gets null.
            if(param is bool ? (bool)param : param != null)
                backValue = string.Empty + newData;
            else
                backValue = newData as string;

            (targetComp as UILabel).text = backValue;
        }
        if(compType == "UISlider")
            (targetComp as UISlider).value = Convert.ToSingle(newData);
        if(compType == "UITexture")
        {
            // Param "Texture2D" uses newData directly. "Skill" or false looks up a skill icon,
            // "CardType" or true a card type icon, and "CardInfo" a card info icon, each using
            // newData as the id.
            if(object.Equals(param, "Texture2D"))
                tex = newData as Texture2D;
            else if(object.Equals(param, "Skill") || object.Equals(param, false))
                tex = PlayerPackData.GetSkillIcon(Convert.ToInt32(newData));
            else if(object.Equals(param, "CardType") || object.Equals(param, true))
                tex = PlayerPackData.GetCardTypeIcon(Convert.ToInt32(newData), -1);
            else if(object.Equals(param, "CardInfo"))
                tex = PlayerPackData.GetCardInfoIcon(Convert.ToInt32(newData), -1);

            // A found texture is always applied. A null one is applied only with canNull, which
            // also disables the widget.
            if(canNull || tex)
            {
                (targetComp as UITexture).mainTexture = tex;
                (targetComp as UITexture).enabled = tex != null;
            }
        }
        if(compType == "ButtonTexture")
        {
            if(object.Equals(param, "Texture2D"))
                tex = newData as Texture2D;
            else if(object.Equals(param, "Skill") || object.Equals(param, false))
                tex = PlayerPackData.GetSkillIcon(Convert.ToInt32(newData));
            else if(object.Equals(param, "CardType") || object.Equals(param, true))
                tex = PlayerPackData.GetCardTypeIcon(Convert.ToInt32(newData), -1);
            else if(object.Equals(param, "CardInfo"))
                tex = PlayerPackData.GetCardInfoIcon(Convert.ToInt32(newData), -1);

            (targetComp as NL2DButtonUI).SetButtonNormal(tex);
        }
        // newData is the card info id and param is the picture subtype.
        if(compType == "CardInfoTexture")
            SetUICardTex(targetComp as UITexture, Convert.ToInt32(newData), Convert.ToInt32(param));
        if(compType == "CardInfoButtonTexture")
        {
            UITexture buttonNormalTex = (targetComp as NL2DButtonUI).GetButtonNormal();
            SetUICardTex(buttonNormalTex, Convert.ToInt32(newData), Convert.ToInt32(param));
        }

        if(compType == "GameObject")
            (targetComp as GameObject).SetActive(object.Equals(newData, true));

        return newData;
    }

    /// <summary>
    /// Returns null on every path; the work is the texture assigned to ui. A negative nodeID asks
    /// for the map-level picture and falls back to the last node. Each step tries the show id
    /// first, then the boss card. If neither fits it tries a node object picture, and finally a
    /// retry with a different subtype.
    /// </summary>
    public object SetUIFromMapBossPicID(UITexture ui, int mapID, int nodeID, int subType, bool useObjPic)
    {
        if(mapID < 0 || mapID >= PlayerPackData.MapInfoManager.MaxMapNum || subType < 0)
            return null;

        MapContent mapInfo = PlayerPackData.MapInfoManager.GetMapContainData(mapID);

        // Index of the last node. Example: MaxID 5 gives 4, and MaxID 0 gives -1, which returns at
        // once.
        int maxID = mapInfo.MaxID - 1;
        if(maxID < 0)
            return null;

        int dealID = nodeID;

        Texture2D newPicTex = null;
        bool setPic = false;

        if(dealID < 0)
        {
            if(mapInfo.ShowID >= 0)
                setPic = SetUICardShowTex(ui, null, null, mapInfo.ShowID, subType);
            if(!setPic)
            {
                if(mapInfo.BossID >= 0)
                    setPic = SetUICardTex(ui, mapInfo.BossID, subType, true);
            }

            if(setPic)
                return null;
            else
                dealID = maxID;
        }

        // A node id above the last index returns without drawing anything.
        if(dealID > maxID)
            return null;

        NodeContent nodeInfo = mapInfo.NodeContentArr[dealID];

        if(nodeInfo.ShowID >= 0)
            setPic = SetUICardShowTex(ui, null, null, nodeInfo.ShowID, subType);
        if(!setPic)
        {
            if(nodeInfo.BossID >= 0)
                setPic = SetUICardTex(ui, nodeInfo.BossID, subType, true);
        }

        if(setPic)
            return null;

        // Object pictures are used only when requested and when PicID is a valid index into
        // MapObjPicArr.
        if(useObjPic && !setPic
                && nodeInfo.PicID >= 0
                && nodeInfo.PicID < PlayerPackData.MapInfoManager.MapObjPicArr.Length)
        {
            newPicTex = PlayerPackData.MapInfoManager.MapObjPicArr[nodeInfo.PicID];
        }

        if(newPicTex != null)
        {
            ui.mainTexture = newPicTex;
            ui.enabled = newPicTex != null;
        }
        else
        {
            // These pairs already used the fallback subtype on the first try, so there is nothing
            // left to retry.
            if(subType == 2 && nodeID < 0)
                return null;
            if(subType == 0 && nodeID >= 0)
                return null;

            // The retry uses subtype 0 for nodes and 2 for the map-level picture. Example: nodeID
            // 3 with subType 1 retries node 3 with subtype 0.
            int newSubType = 0;
            if(nodeID < 0)
            {
                newSubType = 2;
                if(mapInfo.ShowID >= 0)
                    setPic = SetUICardShowTex(ui, null, null, mapInfo.ShowID, newSubType);
                if(!setPic)
                {
                    if(mapInfo.BossID >= 0)
                        setPic = SetUICardTex(ui, mapInfo.BossID, newSubType, true);
                }
                if(setPic)
                    return null;
            }

            if(nodeInfo.ShowID >= 0)
                setPic = SetUICardShowTex(ui, null, null, nodeInfo.ShowID, newSubType);
            if(!setPic)
            {
                if(nodeInfo.BossID >= 0)
                    setPic = SetUICardTex(ui, nodeInfo.BossID, newSubType, true);
            }
        }

        return null;
    }

    /// <summary>
    /// Returns false when the show id has no card data or no main picture. Otherwise it applies the
    /// main, effect and front pictures with per-subtype offset and size, using zero vectors when an
    /// array is too short. The effect and front targets may be null.
    /// </summary>
    public bool SetUICardShowTex(UITexture uitex, UITexture efftex, UITexture frttex, int showid, int subtype)
    {
        if(PlayerPackData.CardInfoManager.ProCardManager.GetCardData(showid) == null)
            return false;

        Texture2D showtex = PlayerPackData.CardInfoManager.GetCardPicFromShowID(showid, subtype);
        Texture2D efftexPic = PlayerPackData.CardInfoManager.GetCardEffectPicFromShowID(showid, subtype);
        Texture2D fronttexPic = PlayerPackData.CardInfoManager.GetCardFrontPicFromShowID(showid, subtype);
        if(showtex == null)
            return false;

        Vector2 cardPos = Vector2.zero;
        Vector2 cardSize = Vector2.zero;
        if(subtype < PlayerPackData.CardInfoManager.ProCardManager.GetCardData(showid).CardZeroPosArr.Length)
            cardPos = PlayerPackData.CardInfoManager.ProCardManager.GetCardData(showid).CardZeroPosArr[subtype];
        if(subtype < PlayerPackData.CardInfoManager.ProCardManager.GetCardData(showid).CardSizeArr.Length)
            cardSize = PlayerPackData.CardInfoManager.ProCardManager.GetCardData(showid).CardSizeArr[subtype];

        Vector2 cardEffPos = Vector2.zero;
        Vector2 cardEffSize = Vector2.zero;
        if(subtype < PlayerPackData.CardInfoManager.ProCardManager.GetCardData(showid).CardEffectZeroPosArr.Length)
            cardEffPos = PlayerPackData.CardInfoManager.ProCardManager.GetCardData(showid).CardEffectZeroPosArr[subtype];
        if(subtype < PlayerPackData.CardInfoManager.ProCardManager.GetCardData(showid).CardEffectSizeArr.Length)
            cardEffSize = PlayerPackData.CardInfoManager.ProCardManager.GetCardData(showid).CardEffectSizeArr[subtype];

        Vector2 cardFrtPos = Vector2.zero;
        Vector2 cardFrtSize = Vector2.zero;
        if(subtype < PlayerPackData.CardInfoManager.ProCardManager.GetCardData(showid).CardFrontZeroPosArr.Length)
            cardFrtPos = PlayerPackData.CardInfoManager.ProCardManager.GetCardData(showid).CardFrontZeroPosArr[subtype];
        if(subtype < PlayerPackData.CardInfoManager.ProCardManager.GetCardData(showid).CardFrontSizeArr.Length)
            cardFrtSize = PlayerPackData.CardInfoManager.ProCardManager.GetCardData(showid).CardFrontSizeArr[subtype];

        SetUICardTex(uitex, showtex, cardSize, cardPos, subtype, false);
        SetUICardTex(efftex, efftexPic, cardEffSize, cardEffPos, subtype, true);
        SetUICardTex(frttex, fronttexPic, cardFrtSize, cardFrtPos, subtype, true);

        return true;
    }

    /// <summary>
    /// With check set, a null texture hides the widget's object and returns. Without it, the
    /// texture is assigned even when null and the widget is disabled. For subtypes 0 and 1, the UV
    /// rect is fitted to the default card size.
    /// </summary>
    public void SetUICardTex(UITexture uitex, Texture2D cardtex, Vector2 cardSize, Vector2 cardZeroPos, int subtype, bool check)
    {
        if(uitex == null)
            return;

        if(check)
        {
            if(cardtex == null)
            {
                uitex.gameObject.SetActive(false);
                return;
            }
            uitex.gameObject.SetActive(true);
        }

        uitex.mainTexture = cardtex;
        uitex.enabled = cardtex != null;

        // Resets to the full texture, so subtype 2 and above, or a missing default size, show the
        // whole image.
        uitex.uvRect = new Rect(0, 0, 1, 1);
        if(subtype < 2
                && PlayerPackData.CardInfoManager.ProCardManager.DefaultCardSizeArr.Length > subtype)
        {
            Vector2 defaultCardSize = PlayerPackData.CardInfoManager.ProCardManager.DefaultCardSizeArr[subtype];

            Vector2 scale = new Vector2(1f, 1f);
            // Example: default (200,300), card size (400,600) and offset (100,150) give scale
            // (0.5,0.5) and origin (-0.5,-0.5). The rect is then Rect(-0.5,-0.5,0.5,0.5).
            if(cardSize.x > 0 && defaultCardSize.x > 0)
                scale.x = defaultCardSize.x / cardSize.x;
            if(cardSize.y > 0 && defaultCardSize.y > 0)
                scale.y = defaultCardSize.y / cardSize.y;

            Vector2 zeroPos = new Vector2(0, 0);
            if(cardZeroPos.x != 0 && defaultCardSize.x > 0)
                zeroPos.x = - cardZeroPos.x / defaultCardSize.x;
            if(cardZeroPos.y != 0 && defaultCardSize.y > 0)
                zeroPos.y = - cardZeroPos.y / defaultCardSize.y;

            uitex.uvRect = new Rect(zeroPos.x, zeroPos.y, scale.x, scale.y);
        }
    }

    /// <summary>
    /// Forwards with check off, so unknown ids blank the widgets instead of returning early.
    /// </summary>
    public void SetUICardTex(UITexture uitex, int infoid, int subtype)
    {
        SetUICardTex(uitex, infoid, subtype, false);
    }

    /// <summary>
    /// Draws a full card from its info id into uitex and its optional named children, which are the
    /// effect, front, back, frame, front frame, class and act icons. Returns false only when uitex
    /// is null, or when check is on and both card lookups fail. Otherwise every part is set,
    /// possibly to null.
    /// </summary>
    public bool SetUICardTex(UITexture uitex, int infoid, int subtype, bool check)
    {
		if(uitex == null)
			return false;

        Texture2D texCard = null;
        Texture2D texCardEffect = null;
        Texture2D texCardFront = null;
        Texture2D texCardArea = null;
        Texture2D texCardFrame = null;
        Texture2D texCardFrontFrame = null;
        Texture2D texCardClass = null;
        Texture2D texCardAct = null;
        Texture2D texCardActFront = null;
        int intCardActNum = 0;

        Vector2 cardPos = new Vector2(0, 0);
        Vector2 cardSize = new Vector2(0, 0);
        Vector2 cardEffPos = new Vector2(0, 0);
        Vector2 cardEffSize = new Vector2(0, 0);
        Vector2 cardFrtPos = new Vector2(0, 0);
        Vector2 cardFrtSize = new Vector2(0, 0);

        CardInfoContent cardCont = PlayerPackData.CardInfoManager.GetCardTypeIDData(infoid);
        CardData cardData = PlayerPackData.CardInfoManager.GetCardData(infoid);

        // The early return needs both lookups to fail. When only one succeeds, the block below is
        // skipped as well, so all textures stay null and the widgets are blanked.
        if(check && cardCont == null && cardData == null)
            return false;

        int maxStarNum = CardDataInfo.MaxStarNum;
        int i = 0;

        if(cardCont != null && cardData != null)
        {
            texCard = PlayerPackData.CardInfoManager.GetCardPic(infoid, subtype);
            texCardEffect = PlayerPackData.CardInfoManager.GetCardEffectPic(infoid, subtype);
            texCardFront = PlayerPackData.CardInfoManager.GetCardFrontPic(infoid, subtype);
            texCardArea = PlayerPackData.CardInfoManager.GetAreaPic(cardCont.AreaID, subtype);
            texCardFrame = PlayerPackData.CardInfoManager.GetFramePic(cardCont.Star, subtype, false);
            texCardFrontFrame = PlayerPackData.CardInfoManager.GetFramePic(cardCont.Star, subtype, true, cardCont.UsefulID);
            texCardClass = PlayerPackData.CardInfoManager.GetClassPic(cardCont.ClassID);
            texCardAct = PlayerPackData.CardInfoManager.GetActPic(cardCont.ActType, subtype, false);
            texCardActFront = PlayerPackData.CardInfoManager.GetActPic(cardCont.ActType, subtype, true);
            intCardActNum = cardCont.ActNum;

            if(subtype < cardData.CardZeroPosArr.Length)
                cardPos = cardData.CardZeroPosArr[subtype];
            if(subtype < cardData.CardSizeArr.Length)
                cardSize = cardData.CardSizeArr[subtype];
            if(subtype < cardData.CardEffectZeroPosArr.Length)
                cardEffPos = cardData.CardEffectZeroPosArr[subtype];
            if(subtype < cardData.CardEffectSizeArr.Length)
                cardEffSize = cardData.CardEffectSizeArr[subtype];
            if(subtype < cardData.CardFrontZeroPosArr.Length)
                cardFrtPos = cardData.CardFrontZeroPosArr[subtype];
            if(subtype < cardData.CardFrontSizeArr.Length)
                cardFrtSize = cardData.CardFrontSizeArr[subtype];
        }

        SetUICardTex(uitex, texCard, cardSize, cardPos, subtype, false);

        Transform tranEffect = uitex.transform.Find("Effect");
        if(tranEffect != null)
        {
            UITexture effectUITexture = tranEffect.gameObject.GetComponent<UITexture>();
            SetUICardTex(effectUITexture, texCardEffect, cardEffSize, cardEffPos, subtype, true);
        }

        Transform tranFront = uitex.transform.Find("Front");
        if(tranFront != null)
        {
            UITexture frontUITexture = tranFront.gameObject.GetComponent<UITexture>();
            SetUICardTex(frontUITexture, texCardFront, cardFrtSize, cardFrtPos, subtype, true);
        }

        Transform tranBack = uitex.transform.Find("Back");
        if(tranBack != null)
        {
            UITexture backUITexture = tranBack.gameObject.GetComponent<UITexture>();
            if(backUITexture)
            {
                backUITexture.mainTexture = texCardArea;
                backUITexture.enabled = texCardArea != null;
            }
        }

        Transform tranFrame = uitex.transform.Find("Frame");
        if(tranFrame != null)
        {
            UITexture frameUITexture = tranFrame.gameObject.GetComponent<UITexture>();
            if(frameUITexture)
            {
                frameUITexture.mainTexture = texCardFrame;
                frameUITexture.enabled = texCardFrame != null;
            }

            // Star lights are named "Frame 00" upward, through maxStarNum. Only the one matching
            // the card's star count is active. Example: Star 3 turns on "Frame 03" and turns the
            // others off.
            for(i=0; i<=maxStarNum; i++)
            {
                string targetLight = "Frame 0" + i;
                Transform tranTarget = tranFrame.Find(targetLight);
                if(tranTarget)
                    tranTarget.gameObject.SetActive(cardCont != null && i == cardCont.Star);
            }
        }

        Transform tranFrontFrame = uitex.transform.Find("Front Frame");
        if(tranFrontFrame != null)
        {
            UITexture frontFrameUITexture = tranFrontFrame.gameObject.GetComponent<UITexture>();
            if(frontFrameUITexture)
            {
                frontFrameUITexture.mainTexture = texCardFrontFrame;
                frontFrameUITexture.enabled = texCardFrontFrame != null;
            }
        }

        Transform tranClass = uitex.transform.Find("Class");
        if(tranClass)
        {
            UITexture classUITexture = tranClass.gameObject.GetComponent<UITexture>();
            if(classUITexture)
            {
                classUITexture.mainTexture = texCardClass;
                classUITexture.enabled = texCardClass != null;
            }
        }

        Transform tranActFront = uitex.transform.Find("Act Front Frame");
        if(tranActFront)
        {
            UITexture actUITexture = tranActFront.gameObject.GetComponent<UITexture>();
            if(actUITexture)
            {
                actUITexture.mainTexture = texCardActFront;
                actUITexture.enabled = texCardActFront != null;
            }
        }

        // Act icons "Act 01" to "Act 03" show for the first ActNum slots. Example: ActNum 2 shows
        // 01 and 02 and hides 03.
        int maxActShowNum = 3;
        for(i=1; i<=maxActShowNum; i++)
        {
            Transform tranAct = uitex.transform.Find("Act 0" + i);
            if(tranAct)
            {
                if(i <= intCardActNum)
                {
                    tranAct.gameObject.SetActive(true);
                    UITexture actTex = tranAct.gameObject.GetComponent<UITexture>();
                    if(actTex)
                    {
                        actTex.mainTexture = texCardAct;
                        actTex.enabled = texCardAct != null;
                    }
                }
                else
                    tranAct.gameObject.SetActive(false);
            }
        }

		return true;
    }

    /// <summary>
    /// Passes id -1 with subtype 2 and check off, so every part goes through the blanking path
    /// without any UV fitting.
    /// </summary>
    public void ClearUICardTex(UITexture uitex)
    {
        SetUICardTex(uitex, -1, 2, false);
    }

    /// <summary>
    /// Supported tags are UILabel, UISlider, UIButton, UITexture, UIPanel and UIToggle. An unknown
    /// tag or a missing object returns null.
    /// </summary>
    public MonoBehaviour FindUIComponent(GameObject rootObject, string targetName, string compType)
    {
        GameObject target = FindUIObject(rootObject, targetName);

        if(target)
        {
            if(compType == "UILabel")
                return target.GetComponent<UILabel>();
            if(compType == "UISlider")
                return target.GetComponent<UISlider>();
            if(compType == "UIButton")
                return target.GetComponent<UIButton>();
            if(compType == "UITexture")
                return target.GetComponent<UITexture>();
            if(compType == "UIPanel")
                return target.GetComponent<UIPanel>();
            if(compType == "UIToggle")
                return target.GetComponent<UIToggle>();
        }
        else
            if(DebugStat)
                print("error " + targetName + " " + compType);

        return null;
    }

    /// <summary>
    /// The lookup is by name across the whole scene through GameObject.Find, and rootObject takes
    /// no part in it, so target names must be unique among active objects.
    /// </summary>
    public GameObject FindUIObject(GameObject rootObject, string targetName)
    {
        return GameObject.Find(targetName);
    }

    public GameObject FindTopObject(string targetName)
    {
        // CheckManager runs first so that the root reference is resolved before the lookup.
        CheckManager();
        return FindUIObject(UIRootObject, targetName);
    }

    /// <summary>
    /// Shifts every child against the parent's move so the children keep their places. Example: a
    /// parent at x 0 with newpos x 10 moves each child by -10. With moveobj, the parent then moves
    /// to 10 and the children end where they started.
    /// </summary>
    public void SetTopObjectPosition(GameObject obj, Vector3 newpos, bool moveobj)
    {
        Vector3 ofst = newpos - obj.transform.localPosition;

        foreach(Transform child in obj.transform)
            child.localPosition -= ofst;

        if(moveobj)
            obj.transform.localPosition = newpos;
    }

    public void CastTweeners(GameObject obj)
    {
        CastTweeners(obj, false);
    }

    /// <summary>
    /// Does nothing for a null object. Without reset, each tweener is enabled and rewound, then
    /// played forward. With reset, each is played and then rewound to its start.
    /// </summary>
    public void CastTweeners(GameObject obj, bool reset)
    {
        if(obj == null)
            return;

        UITweener[] tweeners = obj.GetComponents<UITweener>();

        if(!reset)
            PrepareCastTweeners(tweeners);

        DoCastTweeners(tweeners, reset);
    }

    /// <summary>
    /// Enables and rewinds each tweener; a null array is ignored.
    /// </summary>
    public void PrepareCastTweeners(UITweener[] tweeners)
    {
        if(tweeners == null)
            return;

        int i = 0;
        int length = 0;

        length = tweeners.Length;
        for(i = 0; i < length; i++)
        {
            tweeners[i].enabled = true;
            tweeners[i].ResetToBeginning();
        }
    }

    public void DoCastTweeners(UITweener[] tweeners)
    {
        DoCastTweeners(tweeners, false);
    }

    /// <summary>
    /// Enables and plays each tweener forward, and rewinds it right after when reset is set.
    /// </summary>
    public void DoCastTweeners(UITweener[] tweeners, bool reset)
    {
        if(tweeners == null)
            return;

        int i = 0;
        int length = 0;

        length = tweeners.Length;
        for(i = 0; i < length; i++)
        {
            tweeners[i].enabled = true;
            tweeners[i].Play(true);
            if(reset)
                tweeners[i].ResetToBeginning();
        }
    }

    /// <summary>
    /// Finds "Main Camera" when either reference is unset, then disables both, so the fight camera
    /// stays off until SetScene(1) turns it on.
    /// </summary>
    public void Main()
    {
        if(MainCamera == null || MainAudioListener == null)
        {
            GameObject mainCamObj = GameObject.Find("Main Camera");
            if(mainCamObj)
                MainCamera = mainCamObj.GetComponent<Camera>();
            if(mainCamObj)
                MainAudioListener = mainCamObj.GetComponent<AudioListener>();
        }

        if(MainCamera)
            MainCamera.enabled = false;
        if(MainAudioListener)
            MainAudioListener.enabled = false;
    }
}
