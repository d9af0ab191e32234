/*
 * Runs the battle-screen overlay: StartUI finds the widgets, binds the two buttons and starts a
 * coroutine that calls Refresh every 0.3 seconds. Each Refresh reads the BattleCore state and uses
 * it to move four power bars, show the final-cast banner, switch the bonus panel and film
 * playback, and play a win or lose effect once per battle. FreshData redraws the turn and unit
 * labels only when their numbers change. The speed and help buttons change either Time.timeScale
 * or the battle's DelayFactor, and ShowHelp freezes time while help is open. Refresh does nothing
 * unless the manager is on scene 1 and the battle and audio references are found.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class NL2DFightUI : NL2DBaseUI {

    public string UIObjectName = "Fight UI";

	/*Objs*/
	[System.NonSerialized]
	public UILabel FightPlayerInfo;
	[System.NonSerialized]
	public UILabel FightEnemyInfo;
	[System.NonSerialized]
	public UILabel TurnInfo;

	[System.NonSerialized]
	public UILabel SpeedLabel;
	[System.NonSerialized]
	public NL2DButtonUI SpeedButton;
	[System.NonSerialized]
	public NL2DButtonUI HelpButton;

	[System.NonSerialized]
	public GameObject FinalShowObject;
	[System.NonSerialized]
	public UITexture FinalNameTex;
	[System.NonSerialized]
	public UITexture FinalCardTex; 
	[System.NonSerialized]
	public GameObject HelpShowObject;
	[System.NonSerialized]
	public GameObject BonusShowObject;

	/*Data*/
	public string WinEffectName = string.Empty;
	public string LoseEffectName = string.Empty;
	public float EffectLastTime = 2f;
	/// <summary>
	/// Either 1 or 3, shown on the speed label as "X 1" or "X 3"; ShowHelp reads it to restore the
	/// time scale.
	/// </summary>
	public int SpeedType = 1;
	/// <summary>
	/// Latch so the end-of-battle effect plays once; it is cleared only when the battle reports
	/// stat 1.
	/// </summary>
	public bool OnShowEffect = false;

	/// <summary>
	/// True makes speed changes go through Time.timeScale; false makes them divide
	/// Battle.DelayFactor instead.
	/// </summary>
	public bool TimeScaleMode = true;
	/// <summary>
	/// Stays 0 until a Refresh runs with a battle present.
	/// </summary>
	float OrignFactor;

	[System.NonSerialized]
	public BattleCore Battle;
	[System.NonSerialized]
	public StoryCore Story;
	[System.NonSerialized]
	public AudioManager AudioMgr;

	/// <summary>
	/// Counts battles that reached the end effect; SetData puts it back to 0.
	/// </summary>
	public int BattleNum = 0;
	public bool FinalWin = false;
	/// <summary>
	/// The -1 values never match a real count, so the first FreshData after SetData writes all
	/// three labels.
	/// </summary>
	public int NowTurn = -1;
	public int NowPlayerNum = -1;
	public int NowEnemyNum = -1;
	/// <summary>
	/// Set by ShowUI(active); Refresh consumes it to restart the film and bonus sequence.
	/// </summary>
	public bool ResetFilm = false;
	public bool ShowFilm = false;
	/// <summary>
	/// Arms the closing film, which plays after the bonus panel hides and only once per reset.
	/// </summary>
	public bool ShowHideFilm = false;
	public bool AfterBonus = false;

	[System.NonSerialized]
	public UISlider[] AttackSliders;
	[System.NonSerialized]
	public UISlider[] DefenseSliders;

	[System.NonSerialized]
	public GameObject[] AttackEffectObj;
	[System.NonSerialized]
	public GameObject[] DefenseEffectObj;

	/// <summary>
	/// Index 0 is how long the rising effect stays visible, index 1 the falling effect.
	/// </summary>
	public float[] AttackPowerTime = new float[]{2, 2};
	public float[] DefensePowerTime = new float[]{2, 2};

	/// <summary>
	/// Indexed by Battle.FinalClassID; an ID past the array end leaves that texture unchanged.
	/// </summary>
	public Texture2D[] FinalPanelTexs;
	public Texture2D[] FinalBackTexs;

	[System.NonSerialized]
	public UITexture FinalPanelTexUI;
	[System.NonSerialized]
	public UITexture FinalBackTexUI;

	[System.NonSerialized]
	public Texture2D CardFullTexture;
	[System.NonSerialized]
	public Vector2 CardFullDefaultSize = new Vector2(0, 0);
	[System.NonSerialized]
	public Vector2 CardFullSize = new Vector2(0, 0);
	[System.NonSerialized]
	public Vector2 CardFullZeroPos = new Vector2(0, 0);

	/// <summary>
	/// Always reports 0 for this UI.
	/// </summary>
	public override int GetStat() {
		return 0;
	}

	/// <summary>
	/// Passed to FilmUI.ShowFilm as the finish callback, so the battle unpauses when a film ends.
	/// </summary>
	public virtual void ContinueBattle() {
		if (Battle) Battle.SetPause(false);
	}

	/// <summary>
	/// Plays an effect only when both the old and the new fill are above 0: eff1 when the bar rises
	/// by more than 0.1 or finalShow is set, otherwise eff2 when it falls by more than 0.1. For
	/// example 0.5 to 0.65 shows eff1, 0.5 to 0.55 shows nothing, and 0 to 0.8 shows nothing
	/// because the old value is 0. The slider is set to the new value in every case where the value
	/// differs.
	/// </summary>
	public virtual void ProcInfoSlider(bool finalShow, float pvalue, UISlider slider,
		GameObject eff1, GameObject eff2, float delta1, float delta2) {
		if (pvalue != slider.value) {
			if (pvalue > 0 && slider.value > 0) {
				if ((pvalue > slider.value && ((pvalue - slider.value) > 0.1f)) || finalShow)
					StartCoroutine(ShowEffectObj(eff1, delta1));
				else if (pvalue < slider.value && (slider.value - pvalue) > 0.1f)
					StartCoroutine(ShowEffectObj(eff2, delta2));
			}
			UIManager.SetCompValue(-1, pvalue, true, slider, "UISlider", true);
		}
	}

	/// <summary>
	/// Shows the object for delta seconds. If calls overlap, the first one to finish hides it.
	/// </summary>
	public virtual IEnumerator ShowEffectObj(GameObject obj, float delta) {
		if (obj == null) yield break;
		obj.SetActive(true);
		yield return new WaitForSeconds(delta);
		obj.SetActive(false);
	}

	/*Time-Function部分*/
	/*刷新数据*/
	public override void Refresh() {
		if (!UIManager || UIManager.NowScene != 1) return;

		//load数据
		if (Story == null) Story = UIManager.BaseClass.story;
		if (Battle == null) Battle = UIManager.BaseClass.battle;
		if (AudioMgr == null) AudioMgr = UIManager.Sound;
		if (Battle == null || AudioMgr == null) return;

		////////////////
		///运作
		////////////////
		bool show_pause = Battle.GetPause();

		// After ShowUI(true) the battle is unpaused and the closing film is armed; if the manager
		// flags a battle film, the opening film is queued and the flag is consumed.
		if (ResetFilm) {
			ResetFilm = false;
			ShowFilm = false;
			ShowHideFilm = true;

			AfterBonus = false;

			//检测
			Battle.SetPause(false);

			if (UIManager.OnBattleFilm) {
				//播放film
				ShowFilm = true;
				ShowHideFilm = true;

				UIManager.OnBattleFilm = false;
			}
		}

		// The opening film pauses the battle, and ContinueBattle resumes it. With no film running
		// after the bonus, a paused battle is resumed here.
		if (ShowFilm) {
			ShowFilm = false;
			Battle.SetPause(true);
			UIManager.FilmUI.ShowFilm(UIManager.OnBattleMapID, UIManager.OnBattleNodeID,
				false, ContinueBattle);
		}
		else if (UIManager.FilmUI.NowFilmData == null && AfterBonus) {
			//继续
			if (show_pause) Battle.SetPause(false);
		}

		// The bonus panel stays up while the story waits on the battle. Once that ends, the panel
		// is hidden and the closing film plays with the battle paused.
		if (Story.WaitForBattle && BonusShowObject) {
			//播放奖励
			BonusShowObject.SetActive(true);
			AfterBonus = true;
		}
		else if (BonusShowObject && BonusShowObject.activeInHierarchy) {
			BonusShowObject.SetActive(false);

			if (AfterBonus && ShowHideFilm) {
				ShowHideFilm = false;
				UIManager.FilmUI.ShowFilm(UIManager.OnBattleMapID, UIManager.OnBattleNodeID,
					true, ContinueBattle);
				Battle.SetPause(true);
			}
		}

		// Each bar is current power over its maximum, or 0 when the maximum is 0; 30 of 120 gives
		// 0.25.
		float bar_value = 0;
		
		bar_value = (Battle.MaxFirstPowerValues[0] != 0 ? 1.0f * Battle.FirstPowerValues[0] /
			Battle.MaxFirstPowerValues[0] : 0);
		// During a final cast, the rise effect is forced on the first attack bar when OnPos is
		// below 7 and on the second bar otherwise.
		ProcInfoSlider((Battle.FinalCast && Battle.OnPos < 7), 
			bar_value, AttackSliders[0], AttackEffectObj[0], AttackEffectObj[1], 
			AttackPowerTime[0], AttackPowerTime[1]);
		

		bar_value = (Battle.MaxFirstPowerValues[1] != 0 ? 1.0f * Battle.FirstPowerValues[1] /
			Battle.MaxFirstPowerValues[1] : 0);
		ProcInfoSlider(false, bar_value, DefenseSliders[0], DefenseEffectObj[0], DefenseEffectObj[1],
			DefensePowerTime[0], DefensePowerTime[1]);

		bar_value = (Battle.MaxSecondPowerValues[0] != 0 ? 1.0f * Battle.SecondPowerValues[0] /
			Battle.MaxSecondPowerValues[0] : 0);
		ProcInfoSlider((Battle.FinalCast && Battle.OnPos >= 7),
			bar_value, AttackSliders[1], AttackEffectObj[2], AttackEffectObj[3], 
			AttackPowerTime[0], AttackPowerTime[1]);
		

		bar_value = (Battle.MaxSecondPowerValues[1] != 0 ? 1.0f * Battle.SecondPowerValues[1] /
			Battle.MaxSecondPowerValues[1] : 0);
		ProcInfoSlider(false, bar_value, DefenseSliders[1], DefenseEffectObj[2], DefenseEffectObj[3],
			DefensePowerTime[0], DefensePowerTime[1]);

		int stat = Battle.GetStat();

		// OrignFactor is taken on the first refresh, before any speed change, so ChangeSpeed and
		// FreshData compare the current DelayFactor against the normal speed.
		if (OrignFactor == 0) OrignFactor = Battle.DelayFactor;

		// The banner is set up only while it or the name texture is inactive, so textures and
		// tweens run once per final cast. It stays up until FinalCast clears or the skill data is
		// gone.
		bool final_cast = Battle.FinalCast;
		SkillData skillgot = Battle.FinalCastSkillData;
		if (final_cast && skillgot && FinalShowObject && FinalNameTex) {
			if (!FinalShowObject.activeInHierarchy || !FinalNameTex.gameObject.activeInHierarchy) {
				FinalShowObject.SetActive(true);
				FinalNameTex.gameObject.SetActive(true);

				Texture2D pic = skillgot.GetFinalPic();
				if (pic) UIManager.SetCompValue(null, pic, "Texture2D", FinalNameTex, "UITexture", true);

				//outline
				if (Battle.FinalClassID > -1) {
					//panel
					if (FinalPanelTexs.Length > Battle.FinalClassID)
						UIManager.SetCompValue(null, FinalPanelTexs[Battle.FinalClassID], 
							"Texture2D", FinalPanelTexUI, "UITexture", true);
					//back
					if (FinalBackTexs.Length > Battle.FinalClassID)
						UIManager.SetCompValue(null, FinalBackTexs[Battle.FinalClassID], 
							"Texture2D", FinalBackTexUI, "UITexture", true);
				}
				 
				//card
				if (Battle.FinalCastShowTex) {					

					//info
					CardManager cardman = Battle.GetCardManager();
					// Size and zero position come from the first entries of the card's arrays;
					// empty arrays keep the values from the last cast.
					GameObject card = cardman.GetCardObject(Battle.FinalCastShowID);
					CardData carddata = (CardData)card.
						GetComponent(typeof(CardData));

					CardFullTexture = Battle.FinalCastShowTex;
					if (carddata.CardSizeArr.Length > 0)
						CardFullSize = carddata.CardSizeArr[0];
					if (carddata.CardZeroPosArr.Length > 0)
						CardFullZeroPos = carddata.CardZeroPosArr[0];				

					//def
					if (cardman.DefaultCardSizeArr.Length > 0)
						CardFullDefaultSize = cardman.DefaultCardSizeArr[0];

					//info
					UIManager.SetUICardTex(FinalCardTex, CardFullTexture, 
						CardFullSize, CardFullZeroPos, 0, false);
				}

				//tween
				UIManager.CastTweeners(FinalShowObject);
				UIManager.CastTweeners(FinalNameTex.gameObject);
			}
		}
		else if (FinalShowObject != null && FinalShowObject.activeInHierarchy ||
			(FinalNameTex != null && FinalNameTex.gameObject != null &&
			FinalNameTex.gameObject.activeInHierarchy)) {
			if (FinalShowObject) FinalShowObject.SetActive(false);
			if (FinalNameTex && FinalNameTex.gameObject) 
				FinalNameTex.gameObject.SetActive(false);
		}
		///////////////
		///特效
		///////////////		
		if (stat == 2 && !OnShowEffect) {
			//播一次双方胜利的特效
			EffectManager effman = Battle.GetEffectManager();
			Vector3 newpos = Battle.GetMidPosition();
			string effname = string.Empty;

			if (Battle.ResultWin) {
				//胜利
				effname = WinEffectName;
				FinalWin = true;
			}
			else {
				//失败
				effname = LoseEffectName;
				FinalWin = false;
			}

			StartCoroutine(effman.AddTypeEffect(effname, "MapEffect",
				newpos, 2, EffectLastTime, 1, true, true));

			OnShowEffect = true;
			BattleNum++;
		}
		else if (stat == 1) {
			OnShowEffect = false;
			//完成
			FreshData(false);
		}
	}

	/// <summary>
	/// Labels read "current / max", e.g. "3 / 10". With init set, the speed mode is worked out from
	/// the live state: it is x3 when DelayFactor is below half of OrignFactor or the time scale is
	/// above 1.5. For example 0.3 against an origin of 0.9 is below 0.45, so the mode is x3.
	/// </summary>
	public virtual void FreshData(bool init) {
		//调试数据
		if (Battle == null) Battle = UIManager.BaseClass.battle;

		int stat = Battle.GetStat();

		int turn_num = Battle.GetTurnNum();
		int maxturn_num = Battle.MaxTurnNumShow;

		int battle_show_num_max1 = Battle.FirstBattleNumMaxShow;
		int battle_num1 = Battle.GetBattleNum(0);

		int battle_show_num_max2 = Battle.SecondBattleNumMaxShow;
		int battle_num2 = Battle.GetBattleNum(1);

		if (turn_num != NowTurn) {
			NowTurn = turn_num;
			UIManager.SetCompValue(string.Empty, string.Empty + turn_num + " / " +
				maxturn_num, true, TurnInfo, "UILabel", true);
		}

		if (NowPlayerNum != battle_num1) {
			NowPlayerNum = battle_num1;
			UIManager.SetCompValue(string.Empty, string.Empty + battle_num1 + " / " +
				battle_show_num_max1, true, FightPlayerInfo, "UILabel", true);
		}

		if (NowEnemyNum != battle_num2) {
			NowEnemyNum = battle_num2;
			UIManager.SetCompValue(string.Empty, string.Empty + battle_num2 + " / " +
				battle_show_num_max2, true, FightEnemyInfo, "UILabel", true);
		}

		if (init) {
			if (Battle.DelayFactor < (OrignFactor * 0.50f)
				|| Time.timeScale > 1.5f) {
				SpeedType = 3;
				SpeedButton.SetShowBack(false);
				SpeedButton.SetSelected(true);
			}
			else {
				SpeedType = 1;
				SpeedButton.SetShowBack(true);
				SpeedButton.SetSelected(false);
			}

			UIManager.SetCompValue(
				string.Empty, "X " + SpeedType, true, SpeedLabel, "UILabel", true);
		}
	}

	/*界面方法*/
	/*设置对象*/
    private void SetObject()
    {
        // The manager is found through the scene object named "Data Logic Root" when none is
        // assigned.
        if (UIManager == null)
            UIManager = GameObject.Find("Data Logic Root").GetComponent<NL2DBaseUIManager>();

        if (UIObject == null) UIObject = UIManager.FindTopObject(UIObjectName);
        // The UI is active while the lookups run and hidden again at the end. The closing
        // ShowUI(false) also clears ResetFilm.
        ShowUI(true);

		string panel_root = "Fight UI Panel/";
		PanelName = panel_root;
        if (PanelObject == null)
            PanelObject = UIManager.FindUIObject(UIObject, panel_root);
		
		string content_root = panel_root + "Content/";
		if (FightPlayerInfo == null) FightPlayerInfo = (UILabel)UIManager.FindUIComponent(UIObject,
			content_root + "Fight Player Info/Info Label", "UILabel");
		if (FightEnemyInfo == null) FightEnemyInfo = (UILabel)UIManager.FindUIComponent(UIObject,
			content_root + "Fight Enemy Info/Info Label", "UILabel");
		if (TurnInfo == null) TurnInfo = (UILabel)UIManager.FindUIComponent(UIObject,
			content_root + "Turn Info/Info Label", "UILabel");
		
		//滑条
		AttackSliders = new UISlider[2];
		DefenseSliders = new UISlider[2];

		AttackSliders[0] = (UISlider)UIManager.FindUIComponent(UIObject,
			content_root + "Fight Info 01/Strip", "UISlider");
		AttackSliders[1] = (UISlider)UIManager.FindUIComponent(UIObject,
			content_root + "Fight Info 02/Strip", "UISlider");
		DefenseSliders[0] = (UISlider)UIManager.FindUIComponent(UIObject,
			content_root + "Fight Info 01/Circle/Back Tex 02/Back", "UISlider");
		DefenseSliders[1] = (UISlider)UIManager.FindUIComponent(UIObject,
			content_root + "Fight Info 02/Circle/Back Tex 02/Back", "UISlider");
		
		AttackEffectObj = new GameObject[4];
		DefenseEffectObj = new GameObject[4];

		AttackEffectObj[0] = UIManager.FindUIObject(UIObject,
			content_root + "Fight Info 01/Strip/Effects 02");
		AttackEffectObj[1] = UIManager.FindUIObject(UIObject,
			content_root + "Fight Info 01/Strip/Effects 01");
		AttackEffectObj[2] = UIManager.FindUIObject(UIObject,
			content_root + "Fight Info 02/Strip/Effects 02");
		AttackEffectObj[3] = UIManager.FindUIObject(UIObject,
			content_root + "Fight Info 02/Strip/Effects 01");
		DefenseEffectObj[0] = UIManager.FindUIObject(UIObject,
			content_root + "Fight Info 01/Circle/Effects/Back 01");
		DefenseEffectObj[1] = UIManager.FindUIObject(UIObject,
			content_root + "Fight Info 01/Circle/Effects/Back 02");
		DefenseEffectObj[2] = UIManager.FindUIObject(UIObject,
			content_root + "Fight Info 02/Circle/Effects/Back 01");
		DefenseEffectObj[3] = UIManager.FindUIObject(UIObject,
			content_root + "Fight Info 02/Circle/Effects/Back 02");

		// All eight effect objects start hidden, so every one of those paths must resolve.
		int i = 0;
		for (i = 0; i < 4; i++) {
			AttackEffectObj[i].SetActive(false);
			DefenseEffectObj[i].SetActive(false);
		}
		
		string cont_root = panel_root + "Control/";
		if (SpeedButton == null) SpeedButton = new NL2DButtonUI(UIManager, UIObject, 
			cont_root + "Speed Btn");
		if (SpeedLabel == null) SpeedLabel = (UILabel)UIManager.FindUIComponent(UIObject,
			cont_root + "Speed Label", "UILabel");

		if (HelpButton == null) HelpButton = new NL2DButtonUI(UIManager, UIObject, 
			cont_root + "Help Btn");

		//final
		string final_root = panel_root + "Final/";
		if (FinalShowObject == null) FinalShowObject = UIManager.FindUIObject(UIObject,
			final_root + "Show Tex");
		if (FinalNameTex == null) FinalNameTex = (UITexture)UIManager.FindUIComponent(UIObject,
			final_root + "Name Tex", "UITexture");
		if (FinalCardTex == null) FinalCardTex = (UITexture)UIManager.FindUIComponent(UIObject,
			final_root + "Name Tex/Back/Back 03/Back 01", "UITexture");
		
		//showbonus
		if (BonusShowObject == null) BonusShowObject = UIManager.FindUIObject(UIObject,
			panel_root + "Bonus/");
		
		if (HelpShowObject == null) HelpShowObject = UIManager.FindUIObject(UIObject,
			panel_root + "Help/");

		if (FinalPanelTexUI == null)
			FinalPanelTexUI = (UITexture)UIManager.FindUIComponent(UIObject,
			final_root + "Name Tex/Back/Back 04", "UITexture");
		if (FinalBackTexUI == null) FinalBackTexUI = (UITexture)UIManager.FindUIComponent(UIObject,
			final_root + "Name Tex/Back/Back 01/Back 01", "UITexture");

		//Caution
		HelpShowObject.SetActive(false);
		FinalShowObject.SetActive(false);
		FinalNameTex.gameObject.SetActive(false);
		
        ShowUI(false);
    }

	/*更改速度*/
	public virtual void ChangeSpeed(GameObject button) {
		// The mode comes from the live DelayFactor and time scale rather than SpeedType, so a time
		// scale set elsewhere above 1.5 counts as x3.
		int now_type = 1;
		if (Battle == null) Battle = UIManager.BaseClass.battle;

		if (Battle.DelayFactor < (OrignFactor * 0.50f)
				|| Time.timeScale > 1.5f) now_type = 3;
		else now_type = 1;

		// now_type is the mode found now, and the branches set the opposite one, so each press
		// toggles between x1 and x3.
		if (now_type == 3) {	
			SpeedType = 1;
			if (TimeScaleMode) Time.timeScale = 1.0f;
			else Battle.DelayFactor = OrignFactor;
		}
		
		if (now_type == 1) {
			SpeedType = 3;
			if (TimeScaleMode) Time.timeScale = 3.0f;
			else Battle.DelayFactor = OrignFactor / 3.0f;
		}

		// Updates SpeedType's label and the button's selected look to match the new speed.
		FreshData(true);
	}

	/*载入数据 用于场景跳转前参数填写*/
	public virtual void SetData() {
		// Called before a battle starts. It clears the change-detection counters and the result,
		// then syncs the labels and speed button.
		InitUI();			

        NowTurn = -1;
        NowPlayerNum = -1;
        NowEnemyNum = -1;

		if (BonusShowObject) BonusShowObject.SetActive(false);

        BattleNum = 0;
		FinalWin = false;

		//Caution
		HelpShowObject.SetActive(false);

        FreshData(true);
	}

	/// <summary>
	/// Toggles the help panel and mirrors its state into Battle._OnHelp. A time scale of 0 freezes
	/// the battle, and the refresh coroutine too, while help is open. On close the scale goes back
	/// to 3 only in time-scale mode at x3; in DelayFactor mode the speed is held by the factor, so
	/// 1 is restored.
	/// </summary>
	public virtual void ShowHelp(GameObject button) {
		bool next_show = !HelpShowObject.activeSelf;
		HelpShowObject.SetActive(next_show);
		Battle._OnHelp = next_show;

		if (next_show) Time.timeScale = 0.0f;
		else {
			if (TimeScaleMode && SpeedType == 3)
				Time.timeScale = 3.0f;
			else
				Time.timeScale = 1.0f;
		}
	}

	private void BindEvent() {
		// The buttons exist only after SetObject, so this must run after it.
		if (SpeedButton != null) SpeedButton.InitButton(ChangeSpeed);
		if (HelpButton != null) HelpButton.InitButton(ShowHelp);
	}

	/*显示*/
	public override void ShowUI(bool active) {
		InitUI();			

		UIObject.SetActive(active);
		ResetFilm = active;
	}

	/*时间检测*/
	public virtual IEnumerator TimeUpdate(float tick) {
		while (true) {
			yield return new WaitForSeconds(tick);
			DoUpdate();
		}
	}
    
    public override void StartUI() {
		SetObject();
		BindEvent();

		// Speed starts at x1 here; SetData later syncs it with the actual speed.
		SpeedType = 1;

		StartCoroutine(TimeUpdate(0.3f));
	}
	
	public virtual void DoUpdate() {
		//刷新
		Refresh();
    }
}
