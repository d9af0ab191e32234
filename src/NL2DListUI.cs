/*
 * Drives a paged, filterable list of card or skill entries taken from the player's pack data,
 * shown in two parallel sets of element widgets, a current list and an old list, that both display
 * the same page slice. Start builds the widget references by path and binds buttons; SetListUI
 * then picks a data type and a list mode, sets filter and display flags, and runs the reload chain
 * GetShowData, FreshData, FreshOldData, which every filter change repeats in that order. FreshData
 * must run before FreshOldData because it rebuilds ProcArr, the slice both read. Selection lives
 * in SelectedDataDict, keyed by each entry's index-2 value, and is reported through
 * caller-supplied callbacks; PushParam and PopParam save and restore a list configuration on a
 * stack.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class NL2DListUI : NL2DBaseUI{
	public 	String	UIObjectName					= "List UI";
	public 	bool	UseDrag							= false;
	[System.NonSerialized]
	public 	UIPanel	ListPanel;
	
	[System.NonSerialized]
	public 	GameObject	ListRootObject;
	[System.NonSerialized]
	public 	UIPanel	ListRootPanel;
	
	[System.NonSerialized]
	public 	GameObject	EleObject;
	[System.NonSerialized]
	public 	GameObject	OldEleObject;
	
	/// <summary>
	/// Number of element slots built in each list. FreshData indexes EleShowList up to
	/// ElementNumMax, so ElementNumMax must not exceed this value.
	/// </summary>
	public 	int	InitElementNumMax				= 7;

	public 	int	ElementNumMax					= 6;
	
	/// <summary>
	/// Elements per row. SetDepth divides ElementNumMax by this with integer division to get the
	/// rows shown on a page.
	/// </summary>
	public	int ElementRowNum					= 2;
	public 	int	ElementRowHeight				= 110;
	/// <summary>
	/// Rows that the list root's original clip region is sized for. SetDepth grows or shrinks the
	/// clip by the difference between this and the rows actually shown.
	/// </summary>
	public 	int	InitRowNum						= 5;
	[System.NonSerialized]
	public 	Vector4	OriginClip;

	//UI list
	[System.NonSerialized]
	public	NL2DCardInfo[]	EleShowList;
	[System.NonSerialized]
	public	NL2DCardInfo[]	OldEleShowList;
	public UnityScript.Lang.Array	EleListDataOnShow;
	
	public	int UpPosition						= 70;
	
	//Area
	public 	int		AreaButtonNumMax			= 5;
	[System.NonSerialized]
	public 	GameObject	AreaObject;
	[System.NonSerialized]
	public 	NL2DButtonUI[]	AreaButton;

	//card ui
	[System.NonSerialized]
	public 	GameObject	TypeObject;
	[System.NonSerialized]
	public	NL2DButtonUI Type01Button;
	[System.NonSerialized]
	public	NL2DButtonUI Type02Button;
	[System.NonSerialized]
	public	NL2DButtonUI Type03Button;
	[System.NonSerialized]
	public 	UILabel		Type01Label;
	[System.NonSerialized]
	public 	UILabel		Type02Label;
	[System.NonSerialized]
	public 	UILabel		Type03Label;
	
	//Page UI
	[System.NonSerialized]
	public 	GameObject	PageObject;
	[System.NonSerialized]
	public	NL2DPageController	Page;

	//Choice ui
	[System.NonSerialized]
	public	NL2DButtonUI	AllButton;
	
	//Selected Data
	[System.NonSerialized]
	public	UnityScript.Lang.Array	SelectDataArr;
	/// <summary>
	/// Keys are the value at index 2 of each data entry. FreshData and FreshOldData mark a slot
	/// selected only if its key is present here. The dictionary keeps its contents across page and
	/// filter changes until SetListUI replaces it.
	/// </summary>
	public	Dictionary<int, UnityScript.Lang.Array>	SelectedDataDict;
	
	//Restriction
	[System.NonSerialized]
	public	int OnSelectedID				= -1;
	[System.NonSerialized]
	public	int OnSelectedType				= -1;
	[System.NonSerialized]
	public	UnityScript.Lang.Array OnSelectedAddTypeArr;
	[System.NonSerialized]
	public	UnityScript.Lang.Array OnSelectedSubIDArr;
	[System.NonSerialized]
	public	UnityScript.Lang.Array	OnShowDataArr;
	[System.NonSerialized]
	public	String	DataType					= string.Empty;
	[System.NonSerialized]
	public	String	UIType						= string.Empty;
	[System.NonSerialized]
	public	bool	ShowStat					= false;
	[System.NonSerialized]
	public	bool	ShowSelect					= false;
	[System.NonSerialized]
	public bool		ShowSelectForce				= false;
	[System.NonSerialized]
	public	bool	ShowProtect					= false;
	[System.NonSerialized]
	public	bool	ShowMore					= false;
	[System.NonSerialized]
	public	bool	MutiSelect					= false;
	[System.NonSerialized]
	public bool		ShowReborn					= false;
	[System.NonSerialized]
	public bool		ShowCardSkill				= false;
	
	[System.NonSerialized]
	public bool		AutoCombine					= false;

	//Area check
	[System.NonSerialized]
	public	bool	AreaCheck					= false;
	[System.NonSerialized]
	public	int		AreaID						= -1;
	
	//Head check
	[System.NonSerialized]
	public	bool	TypeCheck					= false;
	[System.NonSerialized]
	public	int		TypeID						= -1;
	[System.NonSerialized]
	public	bool	ActiveCheck					= false;
	[System.NonSerialized]
	public	bool	ActiveType					= false;
	[System.NonSerialized]
	public	bool	FullLVCheck					= false;
	[System.NonSerialized]
	public	bool	FullLV						= false;
	[System.NonSerialized]
	public	bool	UsefulUp					= false;
	
	/// <summary>
	/// Set together by SetUICallBackFunc. Each one receives a three-item array: the clicked entry,
	/// SelectedDataDict and OnShowDataArr.
	/// </summary>
	public CompilerGenerated.ArgsCallback OnHeadClickFunc;
	public CompilerGenerated.ArgsCallback OnSelectClickFunc;
	/// <summary>
	/// Called only while UseDrag is true. SetUICallBackFunc clears both, so SetHeadDrag has to be
	/// called after it.
	/// </summary>
	public CompilerGenerated.HeadPressCallback OnHeadPressFunc;
	public CompilerGenerated.HeadDragCallback OnHeadDragFunc;
	
	
	//ALL ui
	[System.NonSerialized]
	public 	bool	AllSelected					= false;
	
	public 	PageSetting PageSet;
	
	/// <summary>
	/// Forwarded to the card query. FULLTARGET and CARDSKILLTARGET read Param1 and then reset it to
	/// -1 before the query runs.
	/// </summary>
	public int Param1;
	public int Param2;
	
	/// <summary>
	/// Stack of saved configurations. Each item is the ten-item array built by PushParam.
	/// </summary>
	public UnityScript.Lang.Array StackParam;
	public UnityScript.Lang.Array ProcArr;
	
	
	/// <summary>
	/// Creates the selection dictionary and the parameter stack up front, so PushParam and
	/// selection lookups work before the first SetListUI.
	/// </summary>
	public NL2DListUI() {
		SelectedDataDict = new Dictionary<int, UnityScript.Lang.Array>();
		StackParam = new UnityScript.Lang.Array();
	}
	
	public virtual void SetHeadDrag(CompilerGenerated.HeadPressCallback pressFunc, CompilerGenerated.HeadDragCallback dragFunc) {
		OnHeadPressFunc = pressFunc;
		OnHeadDragFunc = dragFunc;
	}
	
	public virtual void ClearParam() {
		StackParam = new UnityScript.Lang.Array();
	}
	
	/// <summary>
	/// Restores the top saved configuration. An empty stack does nothing. Position and depth are
	/// applied before SetListUI reloads the data, and the callbacks are set after it. Because
	/// SetUICallBackFunc also clears the drag callbacks, those are not restored, and selection
	/// starts out empty.
	/// </summary>
	public virtual void PopParam() {
		if (StackParam == null || StackParam.length < 1) {
			return;
		}
		UnityScript.Lang.Array saved = (UnityScript.Lang.Array)StackParam.pop();
		Vector3 panelPos = (Vector3)saved[0];
		Vector3 pagePos = (Vector3)saved[1];
		int depth = RuntimeServices.UnboxInt32(saved[2]);
		int elementNumMax = RuntimeServices.UnboxInt32(saved[3]);
		string dataType = (string)saved[4];
		string uiType = (string)saved[5];
		int param1 = RuntimeServices.UnboxInt32(saved[6]);
		int param2 = RuntimeServices.UnboxInt32(saved[7]);
		CompilerGenerated.ArgsCallback onHeadClickFunc = (CompilerGenerated.ArgsCallback)saved[8];
		CompilerGenerated.ArgsCallback onSelectClickFunc = (CompilerGenerated.ArgsCallback)saved[9];
		this.SetAdjustPosition(panelPos, pagePos);
		this.ElementNumMax = elementNumMax;
		this.SetDepth(depth);
		this.SetListUI(dataType, uiType, UIManager.GetCardStackNum(), -1, param1, param2, -1);
		this.SetUICallBackFunc(onHeadClickFunc, onSelectClickFunc);
	}
	
	/// <summary>
	/// Item order must match the indices PopParam reads, 0 through 9.
	/// </summary>
	public virtual void PushParam() {
		UnityScript.Lang.Array saved = new UnityScript.Lang.Array();
		saved.push(this.PanelObject.transform.localPosition);
		saved.push(this.PageObject.transform.localPosition);
		// SetDepth puts the panel one above the depth it is given, so that depth is saved.
		saved.push(this.PanelObject.GetComponent<UIPanel>().depth - 1);
		saved.push(this.ElementNumMax);
		saved.push(this.DataType);
		saved.push(this.UIType);
		saved.push(this.Param1);
		saved.push(this.Param2);
		saved.push(this.OnHeadClickFunc);
		saved.push(this.OnSelectClickFunc);
		this.StackParam.push(saved);
	}
	
	/// <summary>
	/// Raises the panel depth to at least dp, and only while the panel is active in the hierarchy.
	/// It never lowers the depth.
	/// </summary>
	public virtual void CompDepth(int dp) {
		if (PanelObject) {
			UIPanel coms = PanelObject.GetComponent<UIPanel>();
			if (coms.depth < dp && PanelObject.activeInHierarchy) {
				coms.depth = dp;
			}
		}
	}
	
	/// <summary>
	/// Puts the outer panel one above dp and the list root at dp. It rebuilds the clip from
	/// OriginClip every time, so repeated calls do not accumulate. With the defaults, 6 / 2 gives 3
	/// rows, and 3 - 5 gives needRow -2.
	/// </summary>
	public virtual void SetDepth(int dp) {
		if (PanelObject) {
			if (ListPanel == null) {
				ListPanel = PanelObject.GetComponent<UIPanel>();
			}
			ListPanel.depth = dp+1;
		}
		if (ListRootObject) {
			if (ListRootPanel == null) {
				ListRootPanel = ListRootObject.GetComponent<UIPanel>();
				OriginClip = ListRootPanel.baseClipRegion;
			}
			ListRootPanel.depth = dp;
			PageSetting pSet = PageSet;
			Vector4 nClip = OriginClip;
			
			int fullShowRow = ElementNumMax / ElementRowNum;
			int needRow = fullShowRow - InitRowNum;
			
			
			if (needRow != 0) {
				// NGUI clip regions hold the centre in x,y and the size in z,w. With needRow -2
				// and row height 110, y rises by 110 and the height shrinks by 220, so the top
				// edge stays where it was and the bottom edge moves up.
				nClip.y -= 1f * ElementRowHeight * needRow / 2f;
				nClip.w += ElementRowHeight * needRow;
			}
			
			
			
			// For vertical paging, the page step is set to the visible clip height.
			if (pSet.PageChangeType == NL2DPageChangeType.UPDOWN) {
				pSet.ChangePositionValue = nClip.w;
			}
			ListRootPanel.baseClipRegion = nClip;
			Page.SetPage(pSet);
		}
		
	}

	/// <summary>
	/// A null posobj gives zero positions. The page position comes from an optional child named
	/// "Page Position".
	/// </summary>
	public virtual void SetAdjustPositionObject(GameObject posobj) {
		Transform tf = null;
		Vector3 panelPos = new Vector3();
		Vector3 pagePos = new Vector3();
		if (posobj != null) {
			panelPos = posobj.transform.localPosition;
			tf = posobj.transform.Find("Page Position");
			if (tf != null) {
				pagePos = tf.localPosition;
			}
		}
		// Only a positive panel y is compensated. For example, panel y 40 and marker y 10 give a
		// page y of -30.
		if (panelPos.y > 0) {
			pagePos.y -= panelPos.y;
		}
		SetAdjustPosition(panelPos, pagePos);
	}
	
	
	/// <summary>
	/// Changes only the panel's x and y, keeping its z, and only the page's y.
	/// </summary>
	public virtual void SetAdjustPosition(Vector3 pos, Vector3 pgpos) {
		if (PanelObject) {
			Vector3 panelPos = PanelObject.transform.localPosition;
			panelPos.x = pos.x;
			panelPos.y = pos.y;
			PanelObject.transform.localPosition = panelPos;
		}
		if (PageObject) {
			Vector3 pagePos = PageObject.transform.localPosition;
			pagePos.y = pgpos.y;
			PageObject.transform.localPosition = pagePos;
		}
	}
	
	
	/// <summary>
	/// Applies an area filter, clears the type filter and reloads. The page number and the
	/// selection are kept.
	/// </summary>
	public virtual void PreSetListArea(int areaid) {
		SetArea(areaid);
		SetHeadType(-1);
		GetShowData();
		FreshData();
		FreshOldData();
	}
	
	public virtual void SetUICallBackFunc(CompilerGenerated.ArgsCallback headClickFunc, CompilerGenerated.ArgsCallback selectClickFunc) {
		OnHeadClickFunc = headClickFunc;
		OnSelectClickFunc = selectClickFunc;
		// Clears the head drag callbacks every time new click callbacks are set.
		SetHeadDrag(null, null);
	}
	
	/// <summary>
	/// Refills the current list from the page slice and re-marks the selection. It resets
	/// AllSelected every time.
	/// </summary>
	public virtual void FreshData() {
		int dataCount = OnShowDataArr.length;
		StartCoroutine(Page.FreshData(ElementNumMax, dataCount));
		// NowPageNum is 1-based. Page 2 with 6 per page takes entries 6 to 11, and stops early at
		// the end of the data.
		int pageStart = (Page.NowPageNum - 1) * ElementNumMax;
		int pageEnd = pageStart + ElementNumMax;
		int i = 0;
		ProcArr = new UnityScript.Lang.Array();
		for (i = pageStart; i < pageEnd; i++) {
			if (i >= dataCount) {
				break;
			}
			ProcArr.push((UnityScript.Lang.Array)OnShowDataArr[i]);
		}
		// Mode 0 writes only the current list.
		SetListDataArr(ProcArr, DataType, ShowStat, ShowSelect, ShowSelectForce, ShowProtect, 0);
		// The select-all button appears only in multi-select mode with select marks shown.
		if (MutiSelect && ShowSelect) {
			AllButton.SetShow(true);
			AllButton.SetSelected(false);
			AllSelected = false;
		}
		else {
			AllButton.SetShow(false);
			AllSelected = false;
		}
		int procCount = ProcArr.length;
		// Slots past the slice are skipped here; SetListDataArr has already hidden them.
		for (i = 0; i < ElementNumMax; i++) {
			if (i >= procCount) {
				continue;
			}
			UnityScript.Lang.Array entry = (UnityScript.Lang.Array)ProcArr[i];
			int uid = RuntimeServices.UnboxInt32(entry[2]);
			if (SelectedDataDict.ContainsKey(uid)) {
				EleShowList[i].SetSelected(true);
			}
			else {
				EleShowList[i].SetSelected(false);
			}
			EleShowList[i].ResetPos();
		}
	}
	
	public virtual void FreshOldData() {
		// Mode 1 writes only the old list, using the ProcArr left by the last FreshData.
		SetListDataArr(ProcArr, DataType, ShowStat, ShowSelect, ShowSelectForce, ShowProtect, 1);
		int i = 0;
		int procCount = ProcArr.length;
		for (i = 0; i < ElementNumMax; i++) {
			if (i >= procCount) {
				continue;
			}
			UnityScript.Lang.Array entry = (UnityScript.Lang.Array)ProcArr[i];
			int uid = RuntimeServices.UnboxInt32(entry[2]);
			if (SelectedDataDict.ContainsKey(uid)) {
				OldEleShowList[i].SetSelected(true);
			}
			else {
				OldEleShowList[i].SetSelected(false);
			}
		}
	}
	
	
	/// <summary>
	/// A negative fid turns off the full-level filter. 0 filters for FullLV false, and a positive
	/// fid filters for FullLV true.
	/// </summary>
	public virtual void SetFullLV(int fid) {
		FullLVCheck = true;
		if (fid < 0) {
			FullLVCheck = false;
		}
		FullLV = fid > 0;
	}
	
	/// <summary>
	/// Does nothing unless DataType is CARD or SKILL. SetListUI therefore sets DataType before it
	/// calls this.
	/// </summary>
	public virtual void SetHeadType(int typeid) {
		if (DataType == "CARD") {
			if (TypeObject)	TypeObject.SetActive(true);
			if (EleObject) {
				Vector3 elePos = EleObject.transform.localPosition;
				elePos.y = 0;
				EleObject.transform.localPosition = elePos;
			}
			if (OldEleObject) {
				Vector3 oldElePos = OldEleObject.transform.localPosition;
				oldElePos.y = 0;
				OldEleObject.transform.localPosition = oldElePos;
			}
			ActiveCheck = false;
			TypeCheck = true;
			if (typeid < 0) {
				TypeCheck = false;
				TypeID = -1;
			}
			else {
				TypeID = typeid;
			}
			if (TypeCheck) {
				// Only the matching button among types 0 to 2 is selected here. The others are
				// left as they are.
				if (TypeID == 0 && Type01Button != null) Type01Button.SetSelected(true);
				if (TypeID == 1 && Type02Button != null) Type02Button.SetSelected(true);
				if (TypeID == 2 && Type03Button != null) Type03Button.SetSelected(true);
			}
			else {
				if (Type01Button != null) Type01Button.SetSelected(false);
				if (Type02Button != null) Type02Button.SetSelected(false);
				if (Type03Button != null) Type03Button.SetSelected(false);
			}
		}
		// Skill lists hide the type row and lift both lists to UpPosition. A typeid of 0 or more
		// enables the active filter, with ActiveType true only for a value above 0.
		if (DataType == "SKILL") {
			if (TypeObject)	TypeObject.SetActive(false);
			if (EleObject) {
				Vector3 elePos = EleObject.transform.localPosition;
				elePos.y = UpPosition;
				EleObject.transform.localPosition = elePos;
			}
			if (OldEleObject) {
				Vector3 oldElePos = OldEleObject.transform.localPosition;
				oldElePos.y = UpPosition;
				OldEleObject.transform.localPosition = oldElePos;
			}
			TypeCheck = false;
			ActiveCheck = true;
			if (typeid < 0) {
				ActiveCheck = false;
				ActiveType = false;
			}
			ActiveType = typeid > 0;
		}
	}
	
	/// <summary>
	/// Locking makes every area button inactive.
	/// </summary>
	public virtual void LockArea(bool tolock) {
		for (int i = 0; i < AreaButtonNumMax; i++) {
			if (AreaButton[i] != null) AreaButton[i].SetActive(!tolock);
		}
	}
	
	/// <summary>
	/// A negative id clears the area filter and deselects all area buttons. Otherwise the id
	/// indexes AreaButton directly, so it must be below AreaButtonNumMax.
	/// </summary>
	public virtual void SetArea(int id) {
		AreaCheck = true;
		if (id < 0) {
			AreaCheck = false;
			AreaID = -1;
		}
		else {
			AreaID = id;
		}
		if (AreaCheck) {
			if (AreaButton[AreaID] != null) AreaButton[AreaID].SetSelected(true);
		}
		else {
			for (int i = 0; i < AreaButtonNumMax; i++) {
				if (AreaButton[i] != null) AreaButton[i].SetSelected(false);
			}
		}
	}
	
	/// <summary>
	/// Rebuilds OnShowDataArr from the pack data using the current filter fields, then sorts it.
	/// The filter setters must run before this.
	/// </summary>
	public virtual void GetShowData() {
		PackData pdata = this.UIManager.PlayerPackData;
		if (DataType == "CARD") {
			OnShowDataArr = pdata.GetTypeCardArr(ShowCardSkill, UsefulUp, AreaCheck, AreaID, 
			TypeCheck, TypeID, FullLVCheck, FullLV, true, OnSelectedID, OnSelectedType, ShowReborn, 
			Param1, Param2, OnSelectedAddTypeArr, OnSelectedSubIDArr, AutoCombine);
			OnShowDataArr = pdata.SortCardArr(OnShowDataArr, UsefulUp);
		}
		if (DataType == "SKILL") {
			OnShowDataArr = pdata.GetTypeSkillArr(UsefulUp, AreaCheck, AreaID, ActiveCheck, 
			ActiveType, FullLVCheck, FullLV, true, OnSelectedID);
			OnShowDataArr = pdata.SortSkillArr(OnShowDataArr, UsefulUp);
		}
		// Falls back to an empty array so the length reads in FreshData and the select handlers
		// still work.
		if (OnShowDataArr == null) {
			OnShowDataArr = new UnityScript.Lang.Array();
		}
	}
	
	/// <summary>
	/// Forwards with no add-type or sub-id arrays and with AutoCombine off.
	/// </summary>
	public virtual bool SetListUI(string dataType, string uiType, int uiNum, int onselectID, int param1, int param2, int onselectType) {
		return SetListUI(dataType, uiType, uiNum, onselectID, param1, param2, onselectType, null, null, false);
	}
	
	/// <summary>
	/// Fully resets the list for a data type and a mode, then reloads from page 1 with an empty
	/// selection.
	/// </summary>
	public virtual bool SetListUI(string dataType, string uiType, int uiNum, int onselectID, int param1, int param2, int onselectType, UnityScript.Lang.Array addTypeArr, UnityScript.Lang.Array subIDArr, bool auto) {
		this.InitUI();
		// An unknown data type or an empty mode returns false after InitUI, without changing any
		// list state.
		if ((!(dataType == "CARD") && !(dataType == "SKILL")) || uiType == string.Empty) {
			return false;
		}
		else {
			LockArea(false);
			OnSelectedID = onselectID;
			OnSelectedType = onselectType;
			OnSelectedAddTypeArr = addTypeArr;
			OnSelectedSubIDArr = subIDArr;
			
			Page.NowPageNum = 1;
			SelectDataArr = new UnityScript.Lang.Array();
			SelectedDataDict = new Dictionary<int, UnityScript.Lang.Array>();
			//Setting
			DataType = dataType;
			UIType = uiType;
			// Defaults for every mode. A mode not matched below keeps these plus whatever filter
			// and display flags the previous call left.
			MutiSelect = true;
			// The more-button flag is set when uiNum is below the manager's limit.
			ShowMore = uiNum < UIManager.MaxShowControlUINum;
			Param1 = param1;
			Param2 = param2;
			ShowReborn = false;
			ShowSelectForce = false;
			ShowCardSkill = false;
			AutoCombine = auto;
			
			if (uiType == "PACKLIST") {
				SetHeadType(-1);
				SetArea(-1);
				SetFullLV(-1);
				UsefulUp = true;
				ShowStat = true;
				ShowSelect = false;
				MutiSelect = true;
				ShowProtect = false;
				ShowCardSkill = false;
			}
			
			
			if (uiType == "COSTLIST") {

				SetHeadType(-1);
				SetArea(-1);
				SetFullLV(-1);
				UsefulUp = false;
				ShowStat = true;
				ShowSelect = true;
				MutiSelect = true;
				ShowProtect = true;
				ShowCardSkill = false;
			}
			
			if (uiType == "COMMONTARGET") {
				
				SetHeadType(-1);
				SetArea(-1);
				SetFullLV(-1);
				UsefulUp = true;
				ShowStat = true;
				ShowSelectForce = true;
				ShowSelect = true;
				MutiSelect = false;
				ShowProtect = false;
				ShowCardSkill = false;
			}
			
			// POSITION reuses param1 as the head type and param2 as the area. Giving an area locks
			// the area buttons so the user cannot change it.
			if (uiType == "POSITION") {
				SetHeadType(param1);
				SetArea(param2);
				
				LockArea(param2 >= 0);
				SetFullLV(-1);
				UsefulUp = true;
				ShowStat = true;
				ShowSelect = true;
				MutiSelect = false;
				ShowProtect = false;
				ShowCardSkill = false;
			}
			
			if (uiType == "FULLTARGET") {
				SetHeadType(-1);
				SetArea(-1);
				SetFullLV(1);
				UsefulUp = true;
				ShowStat = false;
				ShowSelect = true;
				MutiSelect = false;
				ShowProtect = false;
				// FULLTARGET shows only full-level entries. Param1 only switches reborn display
				// here and is cleared so the card query does not receive it.
				ShowReborn = param1 >= 0;
				ShowCardSkill = false;
				Param1 = -1;
			}
			
			if (uiType == "CARDSKILLTARGET") {
				SetHeadType(-1);
				SetArea(-1);
				SetFullLV(-1);
				UsefulUp = true;
				ShowStat = false;
				ShowSelect = true;
				MutiSelect = false;
				ShowProtect = false;
				ShowReborn = false;
				// CARDSKILLTARGET turns on card skill display and also clears Param1 before the
				// query.
				ShowCardSkill = true;
				Param1 = -1;
			}
			

			// Loads the data, then fills both lists, in the order every reload uses.
			GetShowData();
			FreshData();
			FreshOldData();
			return true;
		}
	}
	
	/// <summary>
	/// Walks all InitElementNumMax slots so slots beyond the data are hidden. Mode 1 writes the old
	/// list, mode 0 or below writes the current list, and mode 2 or above writes both.
	/// </summary>
	public virtual void SetListDataArr(UnityScript.Lang.Array dataArr, string type, bool statShow, bool selectShow, bool selectShowForce, bool protectShow, int mode) {
		int dataCount = dataArr.length;
		int i = 0;
		for (i = 0; i < InitElementNumMax; i++) {
			NL2DCardInfo ele = EleShowList[i];
			if (i >= dataCount) {
				if (mode <= 0 || mode > 1) {
					ele.SetShow(false);
				}
				if (mode >= 1) {
					OldEleShowList[i].SetShow(false);
				}
			}
			else {
				UnityScript.Lang.Array entry = (UnityScript.Lang.Array)dataArr[i];
				if ((mode <= 0 || mode > 1)) {
					ele.SetShowStat(statShow);
					ele.SetShowSelect(selectShow);
					ele.SetShowSelectForce(selectShowForce);
					ele.SetShowProtect(protectShow);
					ele.SetData(entry, UIManager, type, false);
					ele.SetShow(true);
				}
				if (mode >= 1) {
					OldEleShowList[i].SetShowStat(statShow);
					OldEleShowList[i].SetShowSelect(selectShow);
					OldEleShowList[i].SetShowSelectForce(selectShowForce);
					OldEleShowList[i].SetShowProtect(protectShow);
					OldEleShowList[i].SetData(entry, UIManager, type, false);
					OldEleShowList[i].SetShow(true);
				}
			}
		}
	}

	/// <summary>
	/// Finds the widget tree by fixed paths under the UI root, which is shown while the lookup runs
	/// and hidden at the end. Each reference is looked up only if it is still null.
	/// </summary>
	private void SetObject() {
		if (UIManager == null) UIManager = GameObject.Find("Data Logic Root").GetComponent<NL2DBaseUIManager>();
		if (UIObject == null) UIObject = UIManager.FindTopObject(UIObjectName);
		ShowUI(true);
		string uiname = "List Panel/";
		PanelName = uiname;
		if (PanelObject == null) PanelObject = UIManager.FindUIObject(UIObject, uiname);
		
		string itemlistname = string.Concat(uiname, "Item List/");
		string pagename = string.Concat(itemlistname, "List Bottom/Page/");
		if (PageObject == null) PageObject = UIManager.FindUIObject(UIObject, pagename);
		
		if (AllButton == null) AllButton = new NL2DButtonUI(UIManager, UIObject, string.Concat(pagename, "All Btn"));
		string listrootname = string.Concat(itemlistname, "List Root/");
		if (ListRootObject == null) ListRootObject = UIManager.FindUIObject(UIObject, listrootname);
		if (ListRootPanel == null) {
			ListRootPanel = ListRootObject.GetComponent<UIPanel>();
			OriginClip = ListRootPanel.baseClipRegion;
		}
		
		// Arrays are reallocated only when missing or too short, so existing elements are kept.
		if (EleShowList == null || EleShowList.Length < InitElementNumMax) EleShowList = new NL2DCardInfo[InitElementNumMax];
		if (OldEleShowList == null || OldEleShowList.Length < InitElementNumMax) OldEleShowList = new NL2DCardInfo[InitElementNumMax];
		string listname = string.Concat(listrootname, "List/");
		string oldlistname = string.Concat(listrootname, "Old List/");
		if (EleObject == null) EleObject = UIManager.FindUIObject(UIObject, listname);
		if (OldEleObject == null) OldEleObject = UIManager.FindUIObject(UIObject, oldlistname);
		// The page controller receives both refresh methods and the old list object.
		Page = NL2DPageController.AddPageController(this);
		Page.InitObject(UIManager, pagename, listname);
		Page.InitData(this.FreshData, PageSet, this.FreshOldData, OldEleObject);
		int slot = 1;
		for (; slot <= InitElementNumMax; slot++) {
			// Names are "List Element N" with N starting at 1. The select handlers recover N from
			// this suffix.
			string elementname = string.Concat(string.Concat(listname, "List Element "), slot);
			NL2DCardInfo ui = null;
			if (EleShowList[slot - 1] == null) {
				ui = new NL2DCardInfo(UIManager, UIObject, elementname, (int) NL2DEnumInfo.ICONTYPE.ICONTYPE_BASICINFO);
				ui.BindEvent(this.HeadOnClick, this.ElementOnSelect);
				ui.SetShow(false);
				EleShowList[slot - 1] = ui;
				
				// Drags and presses on a select button go to the page controller. Those on the
				// head button go to this class's head handlers.
				UIEventListener.Get(ui.SelectBtn.Button.gameObject).onDrag = new UIEventListener.VectorDelegate(Page.OnDrag);
				UIEventListener.Get(ui.SelectBtn.Button.gameObject).onPress = new UIEventListener.BoolDelegate(Page.OnPress);
			
				//For drag method
				UIEventListener.Get(ui.HeadBtn.Button.gameObject).onDrag = new UIEventListener.VectorDelegate(this.HeadOnDrag);
				UIEventListener.Get(ui.HeadBtn.Button.gameObject).onPress = new UIEventListener.BoolDelegate(this.HeadOnPress);

				
			}
			elementname = string.Concat(string.Concat(oldlistname, "List Element "), slot);
			// Old-list elements are created without any event binding.
			if (OldEleShowList[slot - 1] == null) {
				ui = new NL2DCardInfo(UIManager, UIObject, elementname, (int) NL2DEnumInfo.ICONTYPE.ICONTYPE_BASICINFO);
				ui.SetShow(false);
				OldEleShowList[slot - 1] = ui;
			}
		}
		
		string areaname = string.Concat(itemlistname, "List Head/Area/");
		if (AreaObject == null) AreaObject = UIManager.FindUIObject(UIObject, areaname);
		AreaButton = new NL2DButtonUI[AreaButtonNumMax];
		// Area buttons are recreated on every call and named "Area Btn 0" followed by the slot
		// number.
		for (slot = 1; slot <= AreaButtonNumMax; slot++)	AreaButton[slot - 1] = new NL2DButtonUI(UIManager, UIObject, string.Concat(string.Concat(areaname, "Area Btn 0"), slot));
		string typename = string.Concat(itemlistname, "List Head/Type/");
		if (TypeObject == null)	TypeObject = UIManager.FindUIObject(UIObject, typename);
		if (Type01Button == null) Type01Button = new NL2DButtonUI(UIManager, UIObject, string.Concat(typename, "Control/Type Btn 01"));
		if (Type02Button == null) Type02Button = new NL2DButtonUI(UIManager, UIObject, string.Concat(typename, "Control/Type Btn 02"));
		if (Type03Button == null) Type03Button = new NL2DButtonUI(UIManager, UIObject, string.Concat(typename, "Control/Type Btn 03"));
		if (Type01Label == null) Type01Label = (UILabel)UIManager.FindUIComponent(UIObject, string.Concat(typename, "Content/Card Num Label 01"), "UILabel");
		if (Type02Label == null) Type02Label = (UILabel)UIManager.FindUIComponent(UIObject, string.Concat(typename, "Content/Card Num Label 02"), "UILabel");
		if (Type03Label == null) Type03Label = (UILabel)UIManager.FindUIComponent(UIObject, string.Concat(typename, "Content/Card Num Label 03"), "UILabel");
		// The count labels beside the type buttons are always hidden.
		if (Type01Label) Type01Label.gameObject.SetActive(false);
		if (Type02Label) Type02Label.gameObject.SetActive(false);
		if (Type03Label) Type03Label.gameObject.SetActive(false);
		ShowUI(false);
	}
	
	/// <summary>
	/// Toggles selection for a 1-based slot on the current page. Clicking an empty slot past the
	/// data does nothing.
	/// </summary>
	public virtual void ElementOnSelectNum(int i) {
		// Slot 3 on page 2 with 6 per page gives data index 8.
		int dataIndex = i - 1 + (Page.NowPageNum - 1) * ElementNumMax;
		if (dataIndex >= OnShowDataArr.length) {
			return;
		}
		UnityScript.Lang.Array entry = (UnityScript.Lang.Array)OnShowDataArr[dataIndex];
		int uid = RuntimeServices.UnboxInt32(entry[2]);
		int count = SelectedDataDict.Count;
		if (SelectedDataDict.ContainsKey(uid)) {
			EleShowList[i - 1].SetSelected(false);
			OldEleShowList[i - 1].SetSelected(false);
			SelectedDataDict.Remove(uid);
		}
		else if (MutiSelect || count < 1) { 
			EleShowList[i - 1].SetSelected(true);
			OldEleShowList[i - 1].SetSelected(true);
			SelectedDataDict.Add(uid, entry);
		}
		else {			
			EleShowList[i - 1].SetSelected(true);
			OldEleShowList[i - 1].SetSelected(true);
			SelectedDataDict.Clear();
			SelectedDataDict.Add(uid, entry);
			
			//清除ui
			FreshData();
			FreshOldData();
		}
		// The callback runs after every toggle, deselections included.
		UnityScript.Lang.Array args = new UnityScript.Lang.Array();
		args.push(entry);
		args.push(SelectedDataDict);
		args.push(OnShowDataArr);
		if (OnSelectClickFunc != null) OnSelectClickFunc(args);
	}
	
	public virtual void ElementOnSelect(GameObject button) {
		string name = button.gameObject.transform.parent.parent.gameObject.name;
		// The select button sits two levels below the element. Characters from index 13 of "List
		// Element 4" give slot 4.
		int slot = UnityBuiltins.parseInt(name.Substring(13));
		ElementOnSelectNum(slot);
	}
	
	/// <summary>
	/// Reports a head click for the slot's entry; it does not change the selection.
	/// </summary>
	public virtual void HeadOnClick(GameObject button) {
		string name = button.gameObject.transform.parent.gameObject.name;
		int slot = UnityBuiltins.parseInt(name.Substring(13));
		int dataIndex = slot - 1 + (Page.NowPageNum - 1) * ElementNumMax;
		UnityScript.Lang.Array entry = (UnityScript.Lang.Array)OnShowDataArr[dataIndex];
		UnityScript.Lang.Array args = new UnityScript.Lang.Array();
		args.push(entry);
		args.push(SelectedDataDict);
		args.push(OnShowDataArr);
		if (OnHeadClickFunc != null) OnHeadClickFunc(args);
	}
	
	/// <summary>
	/// Selecting a new area, or any area while the filter is off, applies it. Pressing the active
	/// area again clears the filter. The page number is not reset.
	/// </summary>
	public virtual void DoSetAreaID(int i) {
		if (AreaID != i || !AreaCheck) {
			SetArea(i);
			GetShowData();
			FreshData();
			FreshOldData();
		}
		else if (AreaID == i) {
			SetArea(-1);
			GetShowData();
			FreshData();
			FreshOldData();
		}
	}
	
	public virtual void AreaOnPress(GameObject button) {
		string name = button.gameObject.name;
		// Characters from index 9 of "Area Btn 03" give 3, which becomes the 0-based area 2.
		int areaID = UnityBuiltins.parseInt(name.Substring(9)) - 1;
		DoSetAreaID(areaID);
	}
	
	/// <summary>
	/// Works the same way as DoSetAreaID, for the head type filter.
	/// </summary>
	public virtual void DoSetTypeID(int i) {
		if (TypeID != i || !TypeCheck) {
			SetHeadType(i);
			GetShowData();
			FreshData();
			FreshOldData();
		}
		else {
			SetHeadType(-1);
			GetShowData();
			FreshData();
			FreshOldData();
		}
	}
	
	public virtual void TypeOnPress(GameObject button) {
		string name = button.gameObject.name;
		// "Type Btn 01" gives type 0.
		int typeID = UnityBuiltins.parseInt(name.Substring(9)) - 1;
		DoSetTypeID(typeID);
	}
	
	/// <summary>
	/// Sets both filters and a 1-based page, then reloads.
	/// </summary>
	public virtual void DoSetStat(int area, int type, int page) {
		SetArea(area);
		SetHeadType(type);
		Page.NowPageNum = page;
		GetShowData();
		FreshData();
		FreshOldData();
	}
	
	/// <summary>
	/// Walks the visible slots on the page. When AllSelected is set it deselects the marked slots,
	/// otherwise it selects the unmarked ones. Each change goes through ElementOnSelectNum, so the
	/// select callback fires once for each slot that changes.
	/// </summary>
	public virtual void AllOnPress(GameObject button) {
		int elementNumMax = ElementNumMax;
		for (int slot = 1; slot <= elementNumMax; slot++) {
			if (!EleShowList[slot - 1].CardInfoRootObject.activeInHierarchy) {
				continue;
			}
			if (AllSelected && EleShowList[slot - 1].CheckSelected() == 1) {
				ElementOnSelectNum(slot);
			}
			if (!AllSelected && EleShowList[slot - 1].CheckSelected() == 0) {
				ElementOnSelectNum(slot);
			}
		}
		// Flipped after the loop so the checks above all use the same state.
		AllSelected = !AllSelected;
	}
	
	
	/// <summary>
	/// Forwards the drag with the slot, data index and head button only when UseDrag is on and a
	/// callback is set. Otherwise the element's position is reset.
	/// </summary>
	public virtual void HeadOnDrag(GameObject obj, Vector2 delta) {
		string name = obj.gameObject.transform.parent.gameObject.name;
		int slot = UnityBuiltins.parseInt(name.Substring(13));
		if (OnHeadDragFunc != null && UseDrag) {
			int dataIndex = slot - 1 + (Page.NowPageNum - 1) * ElementNumMax;
			UnityScript.Lang.Array entry = (UnityScript.Lang.Array)OnShowDataArr[dataIndex];
			UnityScript.Lang.Array args = new UnityScript.Lang.Array();

			args.push(entry);
			args.push(SelectedDataDict);
			args.push(OnShowDataArr);
			OnHeadDragFunc(args, slot, dataIndex, EleShowList[slot - 1].HeadBtn, obj, delta);
		}
		else {
			
			EleShowList[slot - 1].ResetPos();
		}
	}
	
	/// <summary>
	/// Follows the same gating as HeadOnDrag, for press events.
	/// </summary>
	public virtual void HeadOnPress(GameObject obj, bool ispressed) {
		string name = obj.gameObject.transform.parent.gameObject.name;
		int slot = UnityBuiltins.parseInt(name.Substring(13));
		if (OnHeadPressFunc != null && UseDrag) {
			int dataIndex = slot - 1 + (Page.NowPageNum - 1) * ElementNumMax;
			UnityScript.Lang.Array entry = (UnityScript.Lang.Array)OnShowDataArr[dataIndex];
			UnityScript.Lang.Array args = new UnityScript.Lang.Array();
			args.push(entry);
			args.push(SelectedDataDict);
			args.push(OnShowDataArr);
			OnHeadPressFunc(args, slot, dataIndex, EleShowList[slot - 1].HeadBtn, obj, ispressed);
		}
		else {
			EleShowList[slot - 1].ResetPos();
	
		}
	}
	
	/// <summary>
	/// Requires SetObject to have created the buttons, which is why Start calls it second.
	/// </summary>
	private void BindEvent() {
		for (int i = 0; i < AreaButtonNumMax; i++) {
			if (AreaButton[i] != null) AreaButton[i].InitButton(this.AreaOnPress);
		}
		if (Type01Button != null) Type01Button.InitButton(this.TypeOnPress);
		if (Type02Button != null) Type02Button.InitButton(this.TypeOnPress);
		if (Type03Button != null) Type03Button.InitButton(this.TypeOnPress);
		if (AllButton != null) AllButton.InitButton(this.AllOnPress);
	}
	
	public override void ShowUI(bool active) {
		InitUI();
		// Runs InitUI before the base visibility coroutine starts.
		StartCoroutine(base.CheckUI(active, false));
	}
	
	public override void Start() {
		this.SetObject();
		this.BindEvent();
	}
}
