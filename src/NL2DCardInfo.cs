/*
 * Holds references to the widgets of one card or skill info panel and fills them from a data pack.
 * A constructor calls InitCardInfo, which finds the named root and then resolves the child widgets
 * by path through the UI manager in SetObject. InitData blanks the panel, and SetData fills it in
 * either a "CARD" or a "SKILL" layout. The Show flags are plain state that SetData reads to decide
 * whether the protect marker, the OnUse or Equip marker and the select button are visible, so set
 * them before calling SetData. BindEvent replaces the null handlers that SetObject gives the head
 * and select buttons.
 */
using UnityEngine;
using System;
using Array = UnityScript.Lang.Array;


/// <summary>
/// Serializable, so its public fields can be stored with a Unity object that holds it; SetObject
/// only looks up fields that are still null, so such stored references are kept.
/// </summary>
[Serializable]
public class NL2DCardInfo {

	public GameObject CardInfoRootObject;
	public UILabel AddInfoLabel;
	public UILabel ATInfoLabel;
	public UILabel CardNameLabel;
	public UILabel ClassLabel;
	public UILabel LVLabel;

	/// <summary>
	/// Exp bar parent, its slider and its label; the card layout hides the bar when the entry array
	/// is null.
	/// </summary>
	public GameObject ExpObject;
	public UISlider ExpSlider;
	public UILabel ExpLabel;

	public UITexture ClassIconTex;
	public UITexture CardTex;

	public UILabel HPLabel;
	public UILabel ATLabel;
	public UILabel MTLabel;
	public UILabel DFLabel;
	public UILabel MFLabel;
	public UILabel CRILabel;
	public UILabel HITLabel;
	public UILabel INVLabel;
	public UILabel HEALLabel;
	public UILabel RESLabel;
	public UILabel P1Label;
	public UILabel AreaLabel;
	public UILabel DescribeLabel;
	public UILabel LeadershipLabel;
	public UILabel ContentLabel;

	/// <summary>
	/// Shown exactly when the entry's EquipAT is above zero, in both layouts.
	/// </summary>
	public GameObject ProtectObject;
	public UILabel PowerLabel;
	public NL2DStarUI Star;
	public NL2DButtonUI HeadBtn;
	public GameObject StatGroupObject;
	public NL2DButtonUI SelectBtn;
	/// <summary>
	/// Both markers sit under Stat Group. The skill layout uses the Equip marker and the card
	/// layout uses the OnUse marker.
	/// </summary>
	public GameObject EquipTexObject;
	public GameObject OnUseTexObject;
	public GameObject ShowActionObject;

	private string DataType = "CARD";
	/// <summary>
	/// Passed through to the card texture and head button calls. A value of 0 selects the "level /
	/// max" format in SetData, the same as ShowFullLV; other values show the short level text.
	/// </summary>
	public int ShowType = -1;
	/// <summary>
	/// The pack last given to SetData. SetData stores it before reading, so its "old" reads and its
	/// new reads come from the same pack.
	/// </summary>
	public Array DataPackArrOnShow = null;

	/// <summary>
	/// ShowStat turns on the OnUse or Equip marker and lets that marker hide the select button.
	/// ShowSelectForce keeps the button available even when the marker is on. ShowSelect lets
	/// SetData show the button at all.
	/// </summary>
	public bool ShowStat = false;
	public bool ShowSelect = false;
	public bool ShowSelectForce = false;

	/// <summary>
	/// With ShowProtect on, SetData will not show the select button for an entry whose EquipAT is
	/// above zero. ShowMore only records what SetShowMore passed to the head button.
	/// </summary>
	public bool ShowProtect = false;
	public bool ShowMore = false;

	/// <summary>
	/// ShowFullLV picks the "level / max" format, like ShowType 0. ShowSingleLV then drops the " /
	/// max" part, in the card layout only.
	/// </summary>
	public bool ShowFullLV = false;
	public bool ShowSingleLV = false;

	/// <summary>
	/// Creates only the star helper; the widget fields stay null until SetObject runs. Because Star
	/// is then non-null, SetObject will not build it from the "Star" path.
	/// </summary>
	public NL2DCardInfo () {
	Star = new NL2DStarUI();
	}
	
	/// <summary>
	/// Star has no initializer, so with these constructors it is null when SetObject runs and is
	/// built from the root path.
	/// </summary>
	public NL2DCardInfo (NL2DBaseUIManager mgr,GameObject rootObject, string rootname, int showType, bool showlv) {
		InitCardInfo(mgr, rootObject, rootname, showType, showlv);
	}
	/// <summary>
	/// Same as the five-argument form with the full-level format off.
	/// </summary>
	public NL2DCardInfo (NL2DBaseUIManager mgr,GameObject rootObject, string rootname, int showType) {
		InitCardInfo(mgr, rootObject, rootname, showType, false);
	}

	/// <summary>
	/// The root is found by name under rootObject before SetObject runs. Children are then resolved
	/// from rootObject with the prefix rootname + "/", so every path is relative to the named root.
	/// If the root lookup yields null, SetObject falls back to rootObject itself.
	/// </summary>
	public virtual void InitCardInfo (NL2DBaseUIManager mgr,GameObject rootObject, string rootname, int showType, bool showlv) {
		this.CardInfoRootObject = mgr.FindUIObject(rootObject, rootname);
		this.ShowType = showType;
		this.SetObject(rootObject, rootname + "/", mgr);
		this.ShowFullLV = showlv;
	}

	public virtual void ResetPos() {
		if (this.HeadBtn != null) this.HeadBtn.ResetPos();
	}

	/// <summary>
	/// Returns -1 when there is no select button; otherwise returns whatever the button reports.
	/// </summary>
	public virtual int CheckSelected(){
		if (this.SelectBtn == null) return -1;
		return this.SelectBtn.CheckSelected();
	}
	public virtual void SetSelected(bool selected){
		if (this.SelectBtn != null) {
		    this.SelectBtn.SetSelected(selected);
		}
	}

	public virtual void SetShowMore(bool moreShow){
		this.ShowMore = moreShow;
		if (this.HeadBtn != null) this.HeadBtn.SetShow(moreShow);
	}
	/// <summary>
	/// These three setters only store flags, which take effect on the next SetData call.
	/// </summary>
	public virtual void SetShowProtect(bool protectShow) {
		this.ShowProtect = protectShow;
	}
	public virtual void SetShowStat(bool statShow){
		this.ShowStat = statShow;
	}
	public virtual void SetShowSelectForce(bool force){
		this.ShowSelectForce = force;
	}

	/// <summary>
	/// Unlike ActiveSelectBtn, this calls only SetShow on the button, not SetActive.
	/// </summary>
	public virtual void SetShowSelect(bool selectShow){
		this.ShowSelect = selectShow;
		if (this.SelectBtn != null) this.SelectBtn.SetShow(selectShow);
	}

	/// <summary>
	/// Calls both SetShow and SetActive, so the button's object is enabled or disabled as well;
	/// SetData uses this for every select-button change.
	/// </summary>
	private void ActiveSelectBtn(bool selectShow){
		if (this.SelectBtn != null) {
			this.SelectBtn.SetShow(selectShow);
			this.SelectBtn.SetActive(selectShow);
		}
	}

	/// <summary>
	/// Only toggles the root, and does nothing if no root was found.
	/// </summary>
	public virtual void SetShow(bool show) {
		if(this.CardInfoRootObject) this.CardInfoRootObject.SetActive(show);
	}

	/// <summary>
	/// Each handler applies only when its button was built in SetObject; a missing button means its
	/// handler is ignored.
	/// </summary>
	public virtual void BindEvent(UIEventListener.VoidDelegate headBtnOnClickFunc, UIEventListener.VoidDelegate selectBtnOnClickFunc) {
		if (HeadBtn != null) HeadBtn.InitButton(headBtnOnClickFunc);
		if (SelectBtn != null) SelectBtn.InitButton(selectBtnOnClickFunc);
	}

	/// <summary>
	/// Each field is looked up only while it is still null, so values already assigned are kept and
	/// a second call leaves found widgets alone. Paths are rootName plus a fixed child name; the
	/// select button and the Equip and OnUse markers live under "Stat Group".
	/// </summary>
	public virtual void SetObject (GameObject UIObject, string rootName, NL2DBaseUIManager UIManager) {

		// When no named root was found, the passed object becomes the root.
		if (this.CardInfoRootObject == null)
			this.CardInfoRootObject = UIObject;

		if (this.ShowActionObject == null)
			this.ShowActionObject = UIManager.FindUIObject(UIObject, rootName + "Show Action");
		
		if (this.AddInfoLabel == null)
			this.AddInfoLabel = (UILabel) UIManager.FindUIComponent(UIObject, rootName + "Add Info Label", "UILabel");
		
		if (this.ATInfoLabel == null)
			this.ATInfoLabel = (UILabel) UIManager.FindUIComponent(UIObject, rootName + "AT Info Label", "UILabel");
		
		if (this.CardNameLabel == null)
			this.CardNameLabel = (UILabel) UIManager.FindUIComponent(UIObject, rootName + "Card Name Label", "UILabel");
		
		if (this.ExpObject == null)
			this.ExpObject = UIManager.FindUIObject(UIObject, rootName + "Exp Bar");
		if (this.ExpSlider == null)
			this.ExpSlider = (UISlider) UIManager.FindUIComponent(UIObject, rootName + "Exp Bar", "UISlider");
		if (this.ExpLabel == null)
			this.ExpLabel = (UILabel) UIManager.FindUIComponent(UIObject, rootName + "Exp Bar/Exp Label", "UILabel");
		
		if (this.ClassLabel == null)
			this.ClassLabel = (UILabel) UIManager.FindUIComponent(UIObject, rootName + "Class Label", "UILabel");
		
		if (this.LVLabel == null)
			this.LVLabel = (UILabel) UIManager.FindUIComponent(UIObject, rootName + "LV Label", "UILabel");
		
		if (this.HPLabel == null)
			this.HPLabel = (UILabel) UIManager.FindUIComponent(UIObject, rootName + "HP Label", "UILabel");
		
		if (this.ATLabel == null)
			this.ATLabel = (UILabel) UIManager.FindUIComponent(UIObject, rootName + "AT Label", "UILabel");
		
		if (this.DFLabel == null)
			this.DFLabel = (UILabel) UIManager.FindUIComponent(UIObject, rootName + "DF Label", "UILabel");
		
		if (this.MTLabel == null)
			this.MTLabel = (UILabel) UIManager.FindUIComponent(UIObject, rootName + "MT Label", "UILabel");
		
		if (this.MFLabel == null)
			this.MFLabel = (UILabel) UIManager.FindUIComponent(UIObject, rootName + "MF Label", "UILabel");
		
		if (this.CRILabel == null)
			this.CRILabel = (UILabel) UIManager.FindUIComponent(UIObject, rootName + "CRI Label", "UILabel");
		
		if (this.HITLabel == null)
			this.HITLabel = (UILabel) UIManager.FindUIComponent(UIObject, rootName + "HIT Label", "UILabel");
		
		if (this.INVLabel == null)
			this.INVLabel = (UILabel) UIManager.FindUIComponent(UIObject, rootName + "INV Label", "UILabel");
		if (this.HEALLabel == null)
			this.HEALLabel = (UILabel) UIManager.FindUIComponent(UIObject, rootName + "HEAL Label", "UILabel");
		if (this.RESLabel == null)
			this.RESLabel = (UILabel) UIManager.FindUIComponent(UIObject, rootName + "RES Label", "UILabel");
		
		if (this.P1Label == null)
			this.P1Label = (UILabel) UIManager.FindUIComponent(UIObject, rootName + "P1 Label", "UILabel");
		
		if (this.PowerLabel == null)
			this.PowerLabel = (UILabel) UIManager.FindUIComponent(UIObject, rootName + "Power Label", "UILabel");
		
		if (this.AreaLabel == null)
			this.AreaLabel = (UILabel) UIManager.FindUIComponent(UIObject, rootName + "Area Label", "UILabel");
		
		if (this.DescribeLabel == null)
			this.DescribeLabel = (UILabel) UIManager.FindUIComponent(UIObject, rootName + "Describe Label", "UILabel");
		
		if (this.LeadershipLabel == null)
			this.LeadershipLabel = (UILabel) UIManager.FindUIComponent(UIObject, rootName + "Leadership Label", "UILabel");
		
		if (this.ClassIconTex == null)
			this.ClassIconTex = (UITexture) UIManager.FindUIComponent(UIObject, rootName + "ClassIcon Tex", "UITexture");
		if (this.CardTex == null)
			this.CardTex = (UITexture) UIManager.FindUIComponent(UIObject, rootName + "Card Tex", "UITexture");
		
		if (this.ContentLabel == null)
			this.ContentLabel = (UILabel) UIManager.FindUIComponent(UIObject, rootName + "Content Label", "UILabel");
		if (this.ProtectObject == null)
			this.ProtectObject = UIManager.FindUIObject(UIObject, rootName + "Protect");

		if (Star == null)
			Star = new NL2DStarUI(UIManager, UIObject, rootName + "Star");
		
		// Buttons are built only when their template object exists, so HeadBtn and SelectBtn can
		// stay null, which is why every method checks them.
		if (this.HeadBtn == null) {
			GameObject templateObject = UIManager.FindUIObject(UIObject, rootName + "Head Btn");
			if (templateObject)
				this.HeadBtn = new NL2DButtonUI(UIManager, UIObject, rootName + "Head Btn");
		}
		if (this.StatGroupObject == null)
			this.StatGroupObject = UIManager.FindUIObject(UIObject, rootName + "Stat Group");
		if (this.SelectBtn == null) {
			GameObject templateObject = UIManager.FindUIObject(UIObject, rootName + "Stat Group/Select Btn");
			if (templateObject)
				this.SelectBtn = new NL2DButtonUI(UIManager, UIObject, rootName + "Stat Group/Select Btn");
		}
		if (this.EquipTexObject == null)
			this.EquipTexObject = UIManager.FindUIObject(UIObject, rootName + "Stat Group/Equip Tex");
		if (this.OnUseTexObject == null)
			this.OnUseTexObject = UIManager.FindUIObject(UIObject, rootName + "Stat Group/OnUse Tex");

		// The buttons start with no click handler; BindEvent calls InitButton again with real
		// ones.
		if (this.HeadBtn != null) this.HeadBtn.InitButton(null);
		if (this.SelectBtn != null) this.SelectBtn.InitButton(null);

	}
	/// <summary>
	/// Blanks the name, level, class, area, description, leadership, AT, HP, power, content, P1 and
	/// info labels, resets the card texture, head button and class icon, and sets zero stars. The
	/// other stat labels, the exp bar and the markers are not touched.
	/// </summary>
	public virtual void InitData (NL2DBaseUIManager mgr) {
		
		bool forceShow = true;
		mgr.SetCompValue("", "", true, PowerLabel, "UILabel", forceShow);

		mgr.SetCompValue("", "", true, this.ContentLabel, "UILabel", forceShow);

		mgr.SetCompValue(0, -1, 0, this.CardTex,  "CardInfoTexture", forceShow);
		mgr.SetCompValue(0, -1, 0, this.HeadBtn,  "CardInfoButtonTexture", forceShow);

		mgr.SetCompValue("", "", true, this.P1Label, "UILabel", forceShow);
		
		mgr.SetCompValue("", "", true, this.DescribeLabel, "UILabel", forceShow);
		mgr.SetCompValue("", "", true, this.LeadershipLabel, "UILabel", forceShow);
		mgr.SetCompValue("", "", true, this.CardNameLabel, "UILabel", forceShow);
		mgr.SetCompValue("", "", true, this.LVLabel, "UILabel", forceShow);
		mgr.SetCompValue("", "", true, this.AreaLabel, "UILabel", forceShow);

		mgr.SetCompValue("", "", true, this.ATLabel, "UILabel", forceShow);
		mgr.SetCompValue("", "", true, this.ClassLabel, "UILabel", true);
		mgr.SetCompValue("", "", true, this.ATInfoLabel, "UILabel", forceShow);
		mgr.SetCompValue("", "", true, this.AddInfoLabel, "UILabel", forceShow);

		mgr.SetCompValue(null, null, "Texture2D", this.ClassIconTex, "UITexture", true, true);

		if (this.Star != null) this.Star.SetStarNum(0);
		mgr.SetCompValue("", "", true, this.HPLabel, "UILabel", forceShow);
	}

	/// <summary>
	/// Element 0 of dataPackArr is the entry array and element 1 is the content object of the
	/// matching type. A null mgr returns with nothing changed, and a null pack hides the root. For
	/// a type other than "CARD" or "SKILL" the root is shown and the pack and type are stored, but
	/// no widget is written. strAdd puts the localized stat name in front of each stat value.
	/// </summary>
	public virtual void SetData(Array dataPackArr, NL2DBaseUIManager mgr, string type, bool strAdd) {
		if(mgr == null) return;
		if(dataPackArr == null) this.CardInfoRootObject.SetActive(false);
		else {
			this.CardInfoRootObject.SetActive(true);
			
			// forceShow is always true in this method, so every call below passes true for it and
			// each "|| forceShow" condition holds.
			bool forceShow = true;
			this.DataPackArrOnShow = dataPackArr;
			DataType = type;
			
			string Str="";
			int OldAreaID=0,AreaID=0;
			string OldAreaName="";
			string AreaName = "";
			int Level=1;
			
			if(type=="CARD"){
				// Because DataPackArrOnShow was just set to dataPackArr, ArrCard and ArrCards are
				// the same array, and cardInfoContent and cardInfoContents are the same object.
				Array ArrCard = (Array)this.DataPackArrOnShow[0],
				ArrCards = (Array)dataPackArr[0];
				CardInfoContent cardInfoContent = (CardInfoContent)this.DataPackArrOnShow[1],
				cardInfoContents = (CardInfoContent)dataPackArr[1];
				// A null content object returns after the root is already active, leaving the
				// other widgets with their previous values.
				if(cardInfoContents == null) return;

				int OrgLevel = 1;
				int NowLevel = 1;
				int TotalExp = 0;
				int LevelExp = 0;
				int LvNeed=0;
				string  LevelStr = "";
				
				Array ArrCardsConfirm2 = null;
				
				mgr.SetCompValue("", "", true, ContentLabel, "UILabel", forceShow);
				
				int CardAT = 0;
				float EquipLv=0;
				int P1Sum = 0;
				int CardAdd = 0;


				//Calculate StatValue
				int ArrCardPower = mgr.PlayerPackData.CardInfoManager.CountPower(ArrCards);
				// CountPower runs even when ArrCards is null. A positive result shows the
				// localized prefix followed by the number; anything else clears the label.
				if(ArrCardPower > 0)
					mgr.SetCompValue("", InfoText.GetInfo().INFOTEXT_CARDINFO_NAME_POWERFUL + ArrCardPower, true, PowerLabel, "UILabel", forceShow);
				else mgr.SetCompValue("", "", true, PowerLabel, "UILabel", forceShow);
				
				// With no entry array, the exp bar is hidden and the stats below use the defaults:
				// levels 1, CardAT 0, EquipLv 0 and a null confirm array. P1Sum stays 0.
				if (ArrCards == null && this.ExpObject != null) this.ExpObject.SetActive(false);
				
				if (ArrCards != null) {	
					
					if (this.ExpObject) this.ExpObject.SetActive(true);					
					
					// Element 9 of the entry array is itself an array, and its element 10 is the
					// array later passed to every stat lookup.
					Array ArrCardConfirm = (Array)ArrCard[9];
					Array ArrCardsConfirm = (Array)ArrCards[9];
					EquipLv = mgr.PlayerPackData.GetCardEquip(ArrCards);
					P1Sum = mgr.PlayerPackData.GetCardP1Sum(ArrCards);
					
					ArrCardsConfirm2 = (Array)ArrCardsConfirm[10];
					
					// Element 1 is the level. For example, NowLevel 5 with MaxLevel 50 shows "5 /
					// 50" in the full format, "5" when ShowSingleLV is also on, and the LVLESS
					// prefix followed by 5 otherwise.
					OrgLevel = (int)ArrCard[1];
					NowLevel = (int)ArrCards[1];
					if (this.ShowType == 0 || this.ShowFullLV) {
                        LevelStr = string.Empty + NowLevel;
                        if (!ShowSingleLV) LevelStr += (" / " + cardInfoContents.MaxLevel);
						
					} else {
						LevelStr = InfoText.GetInfo().INFOTEXT_CARDINFO_NAME_LVLESS + NowLevel;
					}
					mgr.SetCompValue("", LevelStr, true, LVLabel, "UILabel", forceShow);
					
					// Element 3 of the confirm array is the total exp value the bar is measured
					// from.
					TotalExp    = (int)ArrCardsConfirm[3];

					// The next level is clamped to MaxLevel so the exp table lookup stays in range
					// at the cap, where the bar measures the last level and shows full.
					int NextLevel = NowLevel + 1;
					if(NextLevel > cardInfoContents.MaxLevel)
						NextLevel = cardInfoContents.MaxLevel;

					// CardLevelUpExpArr is indexed by [star, level] and holds the total exp needed
					// to reach that level. The displayed exp is relative to the level below the next. For
					// example, with a total of 350, a current-level entry of 300 and a next-level
					// entry of 400, the label reads "50 / 100" and the slider reads 0.5.
					int NextLevelNeed = mgr.PlayerPackData.PlayerInfoManager.CardLevelUpExpArr[cardInfoContents.Star, NextLevel];
					int CurLevelNeed = mgr.PlayerPackData.PlayerInfoManager.CardLevelUpExpArr[cardInfoContents.Star, NextLevel - 1];

					LevelExp = TotalExp;
					LevelExp -= CurLevelNeed;
					
					LvNeed = (NextLevelNeed - CurLevelNeed);
					
					LevelStr    = string.Empty + LevelExp+ " / " + LvNeed;
					mgr.SetCompValue("", LevelStr, true, ExpLabel, "UILabel", forceShow);
					
					float showExpSlider = (1f * LevelExp / LvNeed);
					mgr.SetCompValue(0, showExpSlider, true,  ExpSlider, "UISlider", forceShow);
					
					int OldEquipAT = (int)ArrCardConfirm[4];
					int OldCardP1 = (int)ArrCardConfirm[6];
					
					CardAT = (int)ArrCardsConfirm[1];
					
					// Element 3 of the entry array, minus one, is the bonus shown beside the name.
					// A stored 3 gives CardAdd 2, the name "Name +2" and the FINALLV text followed
					// by 2; a stored 1 gives 0, and neither appears. Level keeps the unreduced
					// value for the stat lookups.
					CardAdd = (int)ArrCards[3]; CardAdd--;
					int EquipAT = (int)ArrCardsConfirm[4];
					int CardP1 = (int)ArrCards[6];
					
					if(CardAdd > 0)
						mgr.SetCompValue("", InfoText.GetInfo().INFOTEXT_CARDINFO_NAME_FINALLV + CardAdd, true, ContentLabel, "UILabel", forceShow);
					
					Level = (int)ArrCards[3];
					
					if (this.ProtectObject) if (OldEquipAT != EquipAT || forceShow)
							this.ProtectObject.SetActive(EquipAT > 0);
					// The card layout always hides the Equip marker; only the skill layout uses
					// it.
					if (this.EquipTexObject)
						this.EquipTexObject.SetActive(false);
					
					// The select button is handled only inside this check, so without an OnUse
					// marker it is left as it was. With ShowStat on, a card with CardP1 above zero
					// shows the marker and hides the button unless ShowSelectForce is set.
					// Otherwise ShowSelect shows the button, except when ShowProtect is on and
					// EquipAT is above zero; then the button keeps its previous state.
					if (this.OnUseTexObject) if (this.ShowStat) {
							this.OnUseTexObject.SetActive(CardP1 > 0);
							if (CardP1 > 0 && !ShowSelectForce) {
								this.ActiveSelectBtn(false);
							} else
							if (this.ShowSelect) {
								if (!this.ShowProtect || EquipAT <= 0)
									this.ActiveSelectBtn(true);
							}
						} else {
							this.OnUseTexObject.SetActive(false);
							if (this.ShowSelect) {
								if (!this.ShowProtect || EquipAT <= 0)
									this.ActiveSelectBtn(true);
							}
						}
				}
				
				
				// P1Sum comes from GetCardP1Sum, or stays 0 when there was no entry array.
				mgr.SetCompValue("", "" + P1Sum, true, P1Label, "UILabel", forceShow);
				
				// Each stat label gets the optional localized prefix and a value from
				// GetTypeLevelBaseData. That call receives the stat key string, plus the same
				// OrgLevel, CardAT, EquipLv, Level and confirm array for every stat.
				Str = !strAdd ? "" : InfoText.GetInfo().INFOTEXT_CARDINFO_NAME_HP;
				mgr.SetCompValue("", Str + cardInfoContents.GetTypeLevelBaseData(OrgLevel,"HP",CardAT,EquipLv,Level,ArrCardsConfirm2), true, HPLabel, "UILabel", forceShow);
				Str = !strAdd ? "" : InfoText.GetInfo().INFOTEXT_CARDINFO_NAME_AT;
				mgr.SetCompValue("", Str + cardInfoContents.GetTypeLevelBaseData(OrgLevel,"ATTACK",CardAT,EquipLv,Level,ArrCardsConfirm2), true, ATLabel, "UILabel", forceShow);
				Str = !strAdd ? "" : InfoText.GetInfo().INFOTEXT_CARDINFO_NAME_DP;
				mgr.SetCompValue("", Str + cardInfoContents.GetTypeLevelBaseData(OrgLevel,"DEFENSE",CardAT,EquipLv,Level,ArrCardsConfirm2), true, DFLabel, "UILabel", forceShow);
				Str = !strAdd ? "" : InfoText.GetInfo().INFOTEXT_CARDINFO_NAME_MT;
				mgr.SetCompValue("", Str + cardInfoContents.GetTypeLevelBaseData(OrgLevel,"MAGIC",CardAT,EquipLv,Level,ArrCardsConfirm2), true, MTLabel, "UILabel", forceShow);
				Str = !strAdd ? "" : InfoText.GetInfo().INFOTEXT_CARDINFO_NAME_DM;
				mgr.SetCompValue("", Str + cardInfoContents.GetTypeLevelBaseData(OrgLevel,"RESIST",CardAT,EquipLv,Level,ArrCardsConfirm2), true, MFLabel, "UILabel", forceShow);
				Str = !strAdd ? "" : InfoText.GetInfo().INFOTEXT_CARDINFO_NAME_CRI;
				mgr.SetCompValue("", Str + cardInfoContents.GetTypeLevelBaseData(OrgLevel,"CRITRATE",CardAT,EquipLv,Level,ArrCardsConfirm2), true, CRILabel, "UILabel", forceShow);
				Str = !strAdd ? "" : InfoText.GetInfo().INFOTEXT_CARDINFO_NAME_HIT;
				mgr.SetCompValue("", Str + cardInfoContents.GetTypeLevelBaseData(OrgLevel,"HITRATE",CardAT,EquipLv,Level,ArrCardsConfirm2), true, HITLabel, "UILabel", forceShow);
				Str = !strAdd ? "" : InfoText.GetInfo().INFOTEXT_CARDINFO_NAME_DOG;
				mgr.SetCompValue("", Str + cardInfoContents.GetTypeLevelBaseData(OrgLevel,"DODGERATE",CardAT,EquipLv,Level,ArrCardsConfirm2), true, INVLabel, "UILabel", forceShow);
				Str = !strAdd ? "" : InfoText.GetInfo().INFOTEXT_CARDINFO_NAME_HEAL;
				mgr.SetCompValue("", Str + cardInfoContents.GetTypeLevelBaseData(OrgLevel,"HEAL",CardAT,EquipLv,Level,ArrCardsConfirm2), true, HEALLabel, "UILabel", forceShow);
				Str = !strAdd ? "" : InfoText.GetInfo().INFOTEXT_CARDINFO_NAME_RES;
				mgr.SetCompValue("", Str + cardInfoContents.GetTypeLevelBaseData(OrgLevel,"CRITRESISTRATE",CardAT,EquipLv,Level,ArrCardsConfirm2), true, RESLabel, "UILabel", forceShow);
				
				// These calls pass the value from cardInfoContent first and from cardInfoContents
				// second; in this branch both are the same object.
				mgr.SetCompValue(cardInfoContent.EXDescribe, cardInfoContents.EXDescribe, true, AddInfoLabel, "UILabel", forceShow);
				mgr.SetCompValue(cardInfoContent.ATDescribe, cardInfoContents.ATDescribe, true, ATInfoLabel, "UILabel", forceShow);
				
				if (CardAdd > 0) mgr.SetCompValue("", cardInfoContents.Name + " +" + CardAdd, true, CardNameLabel, "UILabel", forceShow);
				else mgr.SetCompValue(cardInfoContent.Name, cardInfoContents.Name, true, CardNameLabel, "UILabel", forceShow);
				
				mgr.SetCompValue("", cardInfoContents.ClassName, true, ClassLabel, "UILabel", true);
				
				
				OldAreaID = cardInfoContent.AreaID;
				AreaID   = cardInfoContents.AreaID;
				OldAreaName     = mgr.PlayerPackData.GetAreaName(OldAreaID);
				AreaName   = mgr.PlayerPackData.GetAreaName(AreaID);
				
				mgr.SetCompValue(OldAreaName, AreaName, true, AreaLabel, "UILabel", forceShow);
				mgr.SetCompValue(cardInfoContent.Describe, cardInfoContents.Describe, true, DescribeLabel, "UILabel", forceShow);
				// Leadership is looked up by the card's star count in CardStarLeadershipArr, so
				// Star must be a valid index there.
				mgr.SetCompValue("", InfoText.GetInfo().INFOTEXT_CARDINFO_NAME_LEADERSHIP + mgr.PlayerPackData.PlayerInfoManager.CardStarLeadershipArr[cardInfoContents.Star], true, LeadershipLabel, "UILabel", forceShow);
				
				mgr.SetCompValue(mgr.PlayerPackData.GetClassIcon(cardInfoContent.ClassID), mgr.PlayerPackData.GetClassIcon(cardInfoContents.ClassID), "Texture2D", ClassIconTex, "UITexture", forceShow);
				// ShowType is passed through to both the card texture and the head button calls,
				// together with the card ID.
				mgr.SetCompValue(-1, cardInfoContents.CardID, ShowType, CardTex,  "CardInfoTexture", forceShow);
				mgr.SetCompValue(-1, cardInfoContents.CardID, ShowType, HeadBtn,  "CardInfoButtonTexture", forceShow);

				// The star count comes from the content object; the skill layout resets stars to
				// zero instead.
				if (Star != null) Star.SetStarNum(cardInfoContents.Star);
				
			}
			else if(type=="SKILL"){
				// As in the card layout, DataPackArrOnShow already holds dataPackArr, so the Sk
				// values and their counterparts come from the same pack. In the entry array,
				// element 1 is the level. Element 2 is an array whose elements 2 and 4 give
				// EquipLv and EquipAT. Element 3 is an array whose element 0 can override the max
				// level. A null entry array leaves the levels at 1 and EquipLv and EquipAT at -1.
				Array SkArrSkill = (Array)this.DataPackArrOnShow[0];
				SkillInfoContent SkArrSkillContent = (SkillInfoContent) this.DataPackArrOnShow[1];
				Array SkArrSkillConfirm = SkArrSkill != null ? (Array)SkArrSkill[2] : null;
				
				Array ArrSkill = (Array)dataPackArr[0];
				SkillInfoContent ArrSkillContent = (SkillInfoContent) dataPackArr[1];
				Array ArrSkillConfirm  = ArrSkill  != null ? (Array)ArrSkill[2]  : null;
				Array ArrSkillConfirm2 = ArrSkill  != null ? (Array)ArrSkill[3]  : null;
				
				int LvStuff    = ArrSkillConfirm2 != null ?(int)ArrSkillConfirm2[0]   : 0;
				int SkLvStuff  = SkArrSkill != null ?(int)SkArrSkill[1] : 1;
				int SkEquipAT  = SkArrSkillConfirm != null ?(int)SkArrSkillConfirm[4]       : -1;
				
				Level = ArrSkill  != null ?(int)ArrSkill[1] : 1;
				
				int EquipLv = ArrSkillConfirm != null ?(int)ArrSkillConfirm[2]       : -1;
				int EquipAT = ArrSkillConfirm != null ?(int)ArrSkillConfirm[4]       : -1;
				
				// A positive skill power shows the SKILLPOWER prefix and the number; otherwise the
				// label is cleared.
				int P1Sum = mgr.PlayerPackData.SkillInfoManager.CountPower(ArrSkill);
				
				if(P1Sum > 0)
					mgr.SetCompValue("", InfoText.GetInfo().INFOTEXT_CARDINFO_NAME_SKILLPOWER + P1Sum, true, PowerLabel, "UILabel", forceShow);
				else mgr.SetCompValue("", "", true, PowerLabel, "UILabel", forceShow);
				mgr.SetCompValue(InfoText.GetInfo().INFOTEXT_CARDINFO_NAME_SKILLINFO_01 + 0+ InfoText.GetInfo().INFOTEXT_CARDINFO_NAME_SKILLINFO_01 + 0, "", true, ContentLabel, "UILabel", forceShow);
				
				// The card texture and head button are first reset with the same values InitData
				// uses, then given the skill ID textures.
				mgr.SetCompValue(0, -1, 0, this.CardTex,  "CardInfoTexture", forceShow);
				mgr.SetCompValue(0, -1, 0, this.HeadBtn,  "CardInfoButtonTexture", forceShow);

				mgr.SetCompValue(SkArrSkillContent.ID, ArrSkillContent.ID, "Skill", CardTex,  "UITexture", forceShow);
				mgr.SetCompValue(SkArrSkillContent.ID, ArrSkillContent.ID, "Skill", HeadBtn,  "ButtonTexture", forceShow);
				
				// forceShow makes this always run, so the protect marker is shown exactly when
				// EquipAT is above zero; a null entry gives -1 and hides it.
				if (this.ProtectObject) if (EquipAT != SkEquipAT || forceShow)
						this.ProtectObject.SetActive(EquipAT > 0);
				
				// The skill layout always hides the OnUse marker. The Equip marker takes its role
				// below, keyed on EquipLv instead of CardP1, with the same select-button rules.
				if (this.OnUseTexObject)
					this.OnUseTexObject.SetActive(false);
				
				// Without an Equip marker the select button is left as it was.
				if (this.EquipTexObject) 
					if (this.ShowStat) {
						this.EquipTexObject.SetActive(EquipLv>0);
						if (EquipLv>0 && !ShowSelectForce) {
							this.ActiveSelectBtn(false);
						} else
						if (this.ShowSelect) {
							if (!this.ShowProtect || EquipAT <= 0)
								this.ActiveSelectBtn(true);
						}
					} else {
						this.EquipTexObject.SetActive(false);
						if (this.ShowSelect) {
							if (!this.ShowProtect || EquipAT <= 0)
								this.ActiveSelectBtn(true);
						}
					}
				
				// No P1 value is read for skills, so the label is cleared.
				mgr.SetCompValue("", "", true, P1Label, "UILabel", forceShow);
				
				mgr.SetCompValue(SkArrSkillContent.Describe, ArrSkillContent.Describe, true, DescribeLabel, "UILabel", forceShow);
				mgr.SetCompValue(SkArrSkillContent.Name, ArrSkillContent.Name, true, CardNameLabel, "UILabel", forceShow);
				
				// The max level is the content's MaxLevel unless the override from element 3 is
				// above 1. With MaxLevel 10 and an override of 6, a level 4 skill shows "4 / 6" in
				// the full format.
				int MaxCount2 = ArrSkillContent.MaxLevel;
				if (LvStuff > 1) MaxCount2 = LvStuff;
				string LevelStr;
				if (this.ShowType == 0 || this.ShowFullLV) {
					LevelStr = string.Empty + Level + " / " + MaxCount2;
				} else {
					LevelStr = InfoText.GetInfo().INFOTEXT_CARDINFO_NAME_LVLESS + Level;
				}
				mgr.SetCompValue("", LevelStr, true, LVLabel, "UILabel", forceShow);
				
				OldAreaID     = SkArrSkillContent.AreaID;
				AreaID   = ArrSkillContent.AreaID;
				OldAreaName     = mgr.PlayerPackData.GetAreaName(OldAreaID);
				AreaName   = mgr.PlayerPackData.GetAreaName(AreaID);
				
				// In the skill layout the leadership label shows the area name.
				mgr.SetCompValue("", AreaName, true, LeadershipLabel, "UILabel", forceShow);
				mgr.SetCompValue(OldAreaName, AreaName, true, AreaLabel, "UILabel", forceShow);
				
				// Str keeps this skill-AT prefix, or stays empty, through the description calls
				// below, so both descriptions also get it when strAdd is true.
				Str = !strAdd ? "" : InfoText.GetInfo().INFOTEXT_CARDINFO_NAME_SKILLAT;
				mgr.SetCompValue(Str + SkArrSkillContent.AT, Str + ArrSkillContent.AT, true, ATLabel, "UILabel", forceShow);
				int ClassIconID = -1;
				// Active and passive skills use two fixed class icon IDs and the two skill-type
				// texts.
				if (ArrSkillContent.ActiveType) {
					ClassIconID = 10;
					mgr.SetCompValue("", InfoText.GetInfo().INFOTEXT_CARDINFO_NAME_SKILLTYPE_01, true, ClassLabel, "UILabel", true);
				} else {
					ClassIconID = 11;
					mgr.SetCompValue("", InfoText.GetInfo().INFOTEXT_CARDINFO_NAME_SKILLTYPE_02, true, ClassLabel, "UILabel", true);
				}
				mgr.SetCompValue(-1, mgr.PlayerPackData.GetClassIcon(ClassIconID), "Texture2D", ClassIconTex, "UITexture", forceShow);
				
				// LVDescribe is indexed by level, so it needs an entry for every level in use.
				// SkLvStuff and Level come from the same entry array, and both are 1 when it is
				// null.
				string ATDesc  = SkArrSkillContent.LVDescribe[SkLvStuff];
				string ATDesc2 = ArrSkillContent.LVDescribe[Level];
				
				mgr.SetCompValue(Str + SkArrSkillContent.ATDescribe + ATDesc, Str + ArrSkillContent.ATDescribe + ATDesc2,true, ATInfoLabel, "UILabel", forceShow);
                mgr.SetCompValue(Str + SkArrSkillContent.EXDescribe, Str + ArrSkillContent.EXDescribe,true, AddInfoLabel, "UILabel", forceShow);
				
                // No stars are shown for skills. The HP label gets the default skill text as its
                // first argument and an empty second.
                if (Star != null) Star.SetStarNum(0);
				mgr.SetCompValue(InfoText.GetInfo().INFOTEXT_CARDINFO_NAME_SKILLHPLABELDEFAULT,"", true, HPLabel, "UILabel", forceShow);
			}
			// Repeats the stores made at the start, so the stored pack and type match this call
			// whichever branch ran.
			this.DataPackArrOnShow = dataPackArr;
			this.DataType = type;
		}
	}


}
