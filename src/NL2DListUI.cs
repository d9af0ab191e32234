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
	
	public 	int	InitElementNumMax				= 7;

	public 	int	ElementNumMax					= 6;
	
	public	int ElementRowNum					= 2;
	public 	int	ElementRowHeight				= 110;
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
	
	public CompilerGenerated.ic OnHeadClickFunc;
	public CompilerGenerated.ic OnSelectClickFunc;
	public CompilerGenerated.ij OnHeadPressFunc;
	public CompilerGenerated.ik OnHeadDragFunc;
	
	
	//ALL ui
	[System.NonSerialized]
	public 	bool	AllSelected					= false;
	
	public 	PageSetting PageSet;
	
	public int Param1;
	public int Param2;
	
	public UnityScript.Lang.Array StackParam;
	public UnityScript.Lang.Array ProcArr;
	
	
	/// <summary>
	/// Gives the selection dictionary and parameter stack non-null starting values.
	/// </summary>
	public NL2DListUI() {
		SelectedDataDict = new Dictionary<int, UnityScript.Lang.Array>();
		StackParam = new UnityScript.Lang.Array();
	}
	
	public virtual void SetHeadDrag(CompilerGenerated.ij pressFunc, CompilerGenerated.ik dragFunc) {
		OnHeadPressFunc = pressFunc;
		OnHeadDragFunc = dragFunc;
	}
	
	public virtual void ClearParam() {
		StackParam = new UnityScript.Lang.Array();
	}
	
	/// <summary>
	/// Restores a state saved by PushParam. The indexes 0 to 9 read here must match the push order
	/// in PushParam exactly. The card stack count replaces the saved uiNum, and both selection ids
	/// are reset to -1. An empty stack is ignored.
	/// </summary>
	public virtual void PopParam() {
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(StackParam, null) || StackParam.length < 1) {
			return;
		}
		object objectArr = StackParam.pop();
		if (!(objectArr is UnityScript.Lang.Array)) objectArr = RuntimeServices.Coerce(objectArr, typeof(UnityScript.Lang.Array));
		UnityScript.Lang.Array val = (UnityScript.Lang.Array)objectArr;
		Vector3 val1 = (Vector3)val[0];
		Vector3 val2 = (Vector3)val[1];
		int num = RuntimeServices.UnboxInt32(val[2]);
		int num1 = RuntimeServices.UnboxInt32(val[3]);
		object obj = val[4];
		if (!(obj is string)) obj = RuntimeServices.Coerce(obj, typeof(string));
		string str = (string)obj;
		object obj1 = val[5];
		if (!(obj1 is string)) obj1 = RuntimeServices.Coerce(obj1, typeof(string));
		string str1 = (string)obj1;
		int num2 = RuntimeServices.UnboxInt32(val[6]);
		int num3 = RuntimeServices.UnboxInt32(val[7]);
		object objectFunc1 = val[8];
		if (!(objectFunc1 is CompilerGenerated.ic)) objectFunc1 = RuntimeServices.Coerce(objectFunc1, typeof(CompilerGenerated.ic));
		CompilerGenerated.ic onHeadClickFunc = (CompilerGenerated.ic)objectFunc1;
		object objectFunc2 = val[9];
		if (!(objectFunc2 is CompilerGenerated.ic)) objectFunc2 = RuntimeServices.Coerce(objectFunc2, typeof(CompilerGenerated.ic));
		CompilerGenerated.ic onSelectClickFunc = (CompilerGenerated.ic)objectFunc2;
		this.SetAdjustPosition(val1, val2);
		this.ElementNumMax = num1;
		this.SetDepth(num);
		this.SetListUI(str, str1, UIManager.GetCardStackNum(), -1, num2, num3, -1);
		this.SetUICallBackFunc(onHeadClickFunc, onSelectClickFunc);
	}
	
	/// <summary>
	/// Saves panel and page positions, depth, page size, data and UI types, the two params and the
	/// click callbacks as one entry. PopParam reads them back by index, so keep both methods in the
	/// same order.
	/// </summary>
	public virtual void PushParam() {
		UnityScript.Lang.Array val = new UnityScript.Lang.Array();
		Vector3 val1 = this.PanelObject.transform.localPosition;
		Vector3 val2 = this.PageObject.transform.localPosition;
		// SetDepth puts the panel one above the depth it is given, so that depth is saved.
		int num = this.PanelObject.GetComponent<UIPanel>().depth - 1;
		int elementNumMax = this.ElementNumMax;
		string dataType = this.DataType;
		string uIType = this.UIType;
		int param1 = this.Param1;
		int param2 = this.Param2;
		CompilerGenerated.ic onHeadClickFunc = this.OnHeadClickFunc;
		CompilerGenerated.ic onSelectClickFunc = this.OnSelectClickFunc;
		val.push(val1);
		val.push(val2);
		val.push(num);
		val.push(elementNumMax);
		val.push(dataType);
		val.push(uIType);
		val.push(param1);
		val.push(param2);
		val.push(onHeadClickFunc);
		val.push(onSelectClickFunc);
		this.StackParam.push(val);
	}
	
	/// <summary>
	/// Only ever raises the depth, and only while the panel is active.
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
	/// The list panel sits one above dp so it draws over the list root at dp. The clip is always
	/// rebuilt from OriginClip, so calling this again does not add up.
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
			
			// Rows that fit on one page, compared with the rows the clip region was laid out for.
			// Example: 6 / 2 = 3 rows against InitRowNum 5 gives needRow -2. The clip then shrinks
			// by 220 in height, and its centre y rises by 110, so the top edge stays put.
			int fullShowRow = ElementNumMax / ElementRowNum;
			int needRow = fullShowRow - InitRowNum;
			
			
			if (needRow != 0) {
				nClip.y -= 1f * ElementRowHeight * needRow / 2f;
				nClip.w += ElementRowHeight * needRow;
			}
			
			
			
			// In up/down paging, one page step equals the clip height, so the step has to be set
			// from the resized clip.
			if (pSet.PageChangeType == NL2DPageChangeType.UPDOWN) {
				pSet.ChangePositionValue = nClip.w;
			}
			ListRootPanel.baseClipRegion = nClip;
			Page.SetPage(pSet);
		}
		
	}

	/// <summary>
	/// The page position is taken relative to the panel. When the panel sits above 0, its y is
	/// subtracted from the page y.
	/// </summary>
	public virtual void SetAdjustPositionObject(GameObject posobj) {
		Transform tf = null;
		Vector3 val = new Vector3();
		Vector3 val1 = new Vector3();
		if (posobj != null) {
			val = posobj.transform.localPosition;
			tf = posobj.transform.Find("Page Position");
			if (tf != null) {
				val1 = tf.localPosition;
			}
		}
		if (val.y > 0) {
			val1.y -= val.y;
		}
		SetAdjustPosition(val, val1);
	}
	
	
	public virtual void SetAdjustPosition(Vector3 pos, Vector3 pgpos) {
		if (PanelObject) {
			float num = pos.x;
			Vector3 vals = PanelObject.transform.localPosition;
			Vector3 vals2 = vals;
			float num1 = (vals2.x = num);
			Vector3 vals1 = vals2;
			Vector3 val = vals1;
			PanelObject.transform.localPosition = vals1;
			num = pos.y;
			vals = PanelObject.transform.localPosition;
			Vector3 vals3 = vals;
			num1 = (vals3.y = num);
			Vector3 vals4 = vals3;
			val = vals4;
			PanelObject.transform.localPosition = vals4;
		}
		if (PageObject) {
			float num2 = pgpos.y;
			Vector3 vals5 = PageObject.transform.localPosition;
			Vector3 vals6 = vals5;
			float num3 = (vals6.y = num2);
			Vector3 vals7 = vals6;
			Vector3 vals8 = vals7;
			PageObject.transform.localPosition = vals7;
		}
	}
	
	
	/// <summary>
	/// Sets the area and clears the type filter before fetching data, so the new filters take
	/// effect in a single refresh.
	/// </summary>
	public virtual void PreSetListArea(int areaid) {
		SetArea(areaid);
		SetHeadType(-1);
		GetShowData();
		FreshData();
		FreshOldData();
	}
	
	/// <summary>
	/// This also clears the press and drag callbacks, so SetHeadDrag must be called after it.
	/// </summary>
	public virtual void SetUICallBackFunc(CompilerGenerated.ic headClickFunc, CompilerGenerated.ic selectClickFunc) {
		OnHeadClickFunc = headClickFunc;
		OnSelectClickFunc = selectClickFunc;
		SetHeadDrag(null, null);
	}
	
	/// <summary>
	/// Builds the slice for the current page. Example: page 2 with 6 per page takes indexes 6 to
	/// 11, or fewer on the last page. Selection marks are keyed by entry field [2], so they stay
	/// correct after a page change.
	/// </summary>
	public virtual void FreshData() {
		int num = OnShowDataArr.length;
		StartCoroutine(Page.FreshData(ElementNumMax, num));
		int num1 = (Page.NowPageNum - 1) * ElementNumMax;
		int num2 = num1 + ElementNumMax;
		int num3 = 0;
		ProcArr = new UnityScript.Lang.Array();
		UnityScript.Lang.Array item = null;
		for (num3 = num1; num3 < num2; num3++) {
			if (num3 >= num) {
				break;
			}
			object item1 = OnShowDataArr[num3];
			if (!(item1 is UnityScript.Lang.Array)) item1 = RuntimeServices.Coerce(item1, typeof(UnityScript.Lang.Array));
			item = (UnityScript.Lang.Array)item1;
			ProcArr.push(item);
		}
		SetListDataArr(ProcArr, DataType, ShowStat, ShowSelect, ShowSelectForce, ShowProtect, 0);
		// Select-all is offered only when both multi-select and the select buttons are on, and
		// every refresh clears its toggle state.
		if (MutiSelect && ShowSelect) {
			AllButton.SetShow(true);
			AllButton.SetSelected(false);
			AllSelected = false;
		}
		else {
			AllButton.SetShow(false);
			AllSelected = false;
		}
		int num4 = ProcArr.length;
		// EleShowList is indexed up to ElementNumMax, so ElementNumMax must not exceed
		// InitElementNumMax.
		for (num3 = 0; num3 < ElementNumMax; num3++) {
			if (num3 >= num4) {
				continue;
			}
			object item2 = ProcArr[num3];
			if (!(item2 is UnityScript.Lang.Array)) item2 = RuntimeServices.Coerce(item2, typeof(UnityScript.Lang.Array));
			item = (UnityScript.Lang.Array)item2;
			object obj = item[2];
			int num5 = RuntimeServices.UnboxInt32(obj);
			Dictionary<int, UnityScript.Lang.Array> dictionarys = SelectedDataDict;
			if (dictionarys.ContainsKey(num5)) {
				EleShowList[num3].SetSelected(true);
			}
			else {
				EleShowList[num3].SetSelected(false);
			}
			EleShowList[num3].ResetPos();
		}
	}
	
	/// <summary>
	/// Mirrors FreshData onto the old list. It relies on ProcArr, which FreshData built, so
	/// FreshData must run first.
	/// </summary>
	public virtual void FreshOldData() {
		SetListDataArr(ProcArr, DataType, ShowStat, ShowSelect, ShowSelectForce, ShowProtect, 1);
		int num = 0;
		int num1 = ProcArr.length;
		for (num = 0; num < ElementNumMax; num++) {
			if (num >= num1) {
				continue;
			}
			object item = ProcArr[num];
			if (!(item is UnityScript.Lang.Array)) item = RuntimeServices.Coerce(item, typeof(UnityScript.Lang.Array));
			UnityScript.Lang.Array val = (UnityScript.Lang.Array)item;
			object obj = val[2];
			int num2 = RuntimeServices.UnboxInt32(obj);
			Dictionary<int, UnityScript.Lang.Array> dictionarys = SelectedDataDict;
			if (dictionarys.ContainsKey(num2)) {
				OldEleShowList[num].SetSelected(true);
			}
			else {
				OldEleShowList[num].SetSelected(false);
			}
		}
	}
	
	
	/// <summary>
	/// -1 turns the level filter off, 0 keeps only entries below full level, and a positive value
	/// keeps only full-level entries.
	/// </summary>
	public virtual void SetFullLV(int fid) {
		FullLVCheck = true;
		if (fid < 0) {
			FullLVCheck = false;
		}
		FullLV = fid > 0;
	}
	
	/// <summary>
	/// Card lists show the type bar and put the elements at y 0. Skill lists hide the bar and raise
	/// the elements to UpPosition. For skills, ActiveType is always typeid &gt; 0, set after the
	/// negative check.
	/// </summary>
	public virtual void SetHeadType(int typeid) {
		if (DataType == "CARD") {
			if (TypeObject)	TypeObject.SetActive(true);
			if (EleObject) {
				int num = 0;
				Vector3 vals = EleObject.transform.localPosition;
				Vector3 vals1 = vals;
				float num1 = (vals1.y = num);
				Vector3 vals2 = vals1;
				Vector3 vals3 = vals2;
				EleObject.transform.localPosition = vals2;
			}
			if (OldEleObject) {
				int num2 = 0;
				Vector3 vals4 = OldEleObject.transform.localPosition;
				Vector3 vals5 = vals4;
				float num3 = (vals5.y = num2);
				Vector3 vals6 = vals5;
				Vector3 vals7 = vals6;
				OldEleObject.transform.localPosition = vals6;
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
		if (DataType == "SKILL") {
			if (TypeObject)	TypeObject.SetActive(false);
			if (EleObject) {
				int num4 = UpPosition;
				Vector3 vals8 = EleObject.transform.localPosition;
				Vector3 vals9 = vals8;
				float num5 = (vals9.y = num4);
				Vector3 vals10 = vals9;
				Vector3 vals11 = vals10;
				EleObject.transform.localPosition = vals10;
			}
			if (OldEleObject) {
				int num6 = UpPosition;
				Vector3 vals12 = OldEleObject.transform.localPosition;
				Vector3 vals13 = vals12;
				float num7 = (vals13.y = num6);
				Vector3 vals14 = vals13;
				Vector3 vals15 = vals14;
				OldEleObject.transform.localPosition = vals14;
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
	
	public virtual void LockArea(bool tolock) {
		int num = 0;
		for (num = 0; num < AreaButtonNumMax; num++) {
			if (AreaButton[num] != null) AreaButton[num].SetActive(!tolock);
		}
	}
	
	/// <summary>
	/// A negative id clears the area filter. Any other id indexes AreaButton, so it must be below
	/// AreaButtonNumMax.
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
			int num = 0;
			for (num = 0; num < AreaButtonNumMax; num++) {
				if (AreaButton[num] != null) AreaButton[num].SetSelected(false);
			}
		}
	}
	
	/// <summary>
	/// If neither data type matches, or the lookup returns null, an empty array is used so the
	/// paging code can still read its length.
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
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(OnShowDataArr, null)) {
			OnShowDataArr = new UnityScript.Lang.Array();
		}
	}
	
	public virtual bool SetListUI(string dataType, string uiType, int uiNum, int onselectID, int param1, int param2, int onselectType) {
		return SetListUI(dataType, uiType, uiNum, onselectID, param1, param2, onselectType, null, null, false);
	}
	
	/// <summary>
	/// Every request runs InitUI first, then rejects anything other than "CARD" or "SKILL" data or
	/// an empty UI type. Each UI type below sets its own filters, and all of them must be set
	/// before GetShowData runs, because GetShowData reads them.
	/// </summary>
	public virtual bool SetListUI(string dataType, string uiType, int uiNum, int onselectID, int param1, int param2, int onselectType, UnityScript.Lang.Array addTypeArr, UnityScript.Lang.Array subIDArr, bool auto) {
		this.InitUI();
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
			MutiSelect = true;
			// More controls are shown only while uiNum is below the manager's limit.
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
			
			if (uiType == "POSITION") {
				SetHeadType(param1);
				SetArea(param2);
				
				// The area buttons are locked whenever a fixed area is passed in.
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
				// param1 only decides ShowReborn here. Param1 is then set to -1, so it does not
				// reach the card filter.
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
				ShowCardSkill = true;
				Param1 = -1;
			}
			

			GetShowData();
			FreshData();
			FreshOldData();
			return true;
		}
	}
	
	/// <summary>
	/// mode 0 (or below) fills only the current list, mode 1 only the old list, and anything above
	/// 1 fills both. Slots past the data length are hidden. The loop covers InitElementNumMax
	/// slots, so spare slots get hidden too.
	/// </summary>
	public virtual void SetListDataArr(UnityScript.Lang.Array dataArr, string type, bool statShow, bool selectShow, bool selectShowForce, bool protectShow, int mode) {
		int num = dataArr.length;
		int num1 = 0;
		for (num1 = 0; num1 < InitElementNumMax; num1++) {
			NL2DCardInfo item = EleShowList[num1];
			if (num1 >= num) {
				if (mode <= 0 || mode > 1) {
					item.SetShow(false);
				}
				if (mode >= 1) {
					OldEleShowList[num1].SetShow(false);
				}
			}
			else {
				object item1 = dataArr[num1];
				if (!(item1 is UnityScript.Lang.Array)) item1 = RuntimeServices.Coerce(item1, typeof(UnityScript.Lang.Array));
				UnityScript.Lang.Array val = (UnityScript.Lang.Array)item1;
				if ((mode <= 0 || mode > 1)) {
					item.SetShowStat(statShow);
					item.SetShowSelect(selectShow);
					item.SetShowSelectForce(selectShowForce);
					item.SetShowProtect(protectShow);
					item.SetData(val, base.UIManager, type, false);
					item.SetShow(true);
				}
				if (mode >= 1) {
					OldEleShowList[num1].SetShowStat(statShow);
					OldEleShowList[num1].SetShowSelect(selectShow);
					OldEleShowList[num1].SetShowSelectForce(selectShowForce);
					OldEleShowList[num1].SetShowProtect(protectShow);
					OldEleShowList[num1].SetData(val, base.UIManager, type, false);
					OldEleShowList[num1].SetShow(true);
				}
			}
		}
	}

	/// <summary>
	/// The UI is shown while its child objects are looked up and hidden again at the end. Existing
	/// references are kept, so running this again only fills in the ones that are missing.
	/// </summary>
	private void SetObject() {
		if (UIManager == null) UIManager = GameObject.Find("Data Logic Root").GetComponent<NL2DBaseUIManager>();
		if (UIObject == null) UIObject = UIManager.FindTopObject(UIObjectName);
		ShowUI(true);
		string str = "List Panel/";
		PanelName = str;
		if (PanelObject == null) PanelObject = UIManager.FindUIObject(UIObject, str);
		
		string str1 = string.Concat(str, "Item List/");
		string str2 = string.Concat(str1, "List Bottom/Page/");
		if (PageObject == null) PageObject = UIManager.FindUIObject(UIObject, str2);
		
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(AllButton, null)) AllButton = new NL2DButtonUI(UIManager, UIObject, string.Concat(str2, "All Btn"));
		string str3 = string.Concat(str1, "List Root/");
		if (ListRootObject == null) ListRootObject = UIManager.FindUIObject(UIObject, str3);
		if (ListRootPanel == null) {
			ListRootPanel = ListRootObject.GetComponent<UIPanel>();
			OriginClip = ListRootPanel.baseClipRegion;
		}
		
		int num = 1;
		// Both lists hold InitElementNumMax slots. One slot more than a page needs is allowed for.
		if (EleShowList == null || EleShowList.Length < InitElementNumMax) EleShowList = new NL2DCardInfo[InitElementNumMax];
		if (OldEleShowList == null || OldEleShowList.Length < InitElementNumMax) OldEleShowList = new NL2DCardInfo[InitElementNumMax];
		string str4 = string.Concat(str3, "List/");
		string str5 = string.Concat(str3, "Old List/");
		if (EleObject == null) EleObject = UIManager.FindUIObject(UIObject, str4);
		if (OldEleObject == null) OldEleObject = UIManager.FindUIObject(UIObject, str5);
		Page = NL2DPageController.AddPageController(this);
		Page.InitObject(UIManager, str2, str4);
		Page.InitData(new CompilerGenerated.ii(this.FreshData), PageSet, new CompilerGenerated.ii(this.FreshOldData), OldEleObject);
		num = 1;
		for (; num <= InitElementNumMax; num++) {
			string str6 = string.Concat(string.Concat(str4, "List Element "), num);
			NL2DCardInfo ui = null;
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(EleShowList[num - 1], null)) {
				ui = new NL2DCardInfo(UIManager, UIObject, str6, 2);
				ui.BindEvent(new CompilerGenerated.ih(this.HeadOnClick).Invoke, new CompilerGenerated.ih(this.ElementOnSelect).Invoke);
				ui.SetShow(false);
				EleShowList[num - 1] = ui;
				
				// Select buttons hand drag and press to the pager, so the list can be swiped. Head
				// buttons send them to this list's drag handlers instead.
				UIEventListener.Get(ui.SelectBtn.Button.gameObject).onDrag = new UIEventListener.VectorDelegate(Page.OnDrag);
				UIEventListener.Get(ui.SelectBtn.Button.gameObject).onPress = new UIEventListener.BoolDelegate(Page.OnPress);
			
				//For drag method
				UIEventListener.Get(ui.HeadBtn.Button.gameObject).onDrag = new UIEventListener.VectorDelegate(this.HeadOnDrag);
				UIEventListener.Get(ui.HeadBtn.Button.gameObject).onPress = new UIEventListener.BoolDelegate(this.HeadOnPress);

				
			}
			str6 = string.Concat(string.Concat(str5, "List Element "), num);
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(OldEleShowList[num - 1], null)) {
				// Old-list elements get no click events and only mirror the current list.
				ui = new NL2DCardInfo(UIManager, UIObject, str6, 2);
				ui.SetShow(false);
				OldEleShowList[num - 1] = ui;
			}
		}
		
		string str7 = string.Concat(str1, "List Head/Area/");
		if (AreaObject == null) AreaObject = UIManager.FindUIObject(UIObject, str7);
		AreaButton = new NL2DButtonUI[AreaButtonNumMax];
		num = 1;
		for (; num <= AreaButtonNumMax; num++)	AreaButton[num - 1] = new NL2DButtonUI(UIManager, UIObject, string.Concat(string.Concat(str7, "Area Btn 0"), num));
		string str8 = string.Concat(str1, "List Head/Type/");
		if (TypeObject == null)	TypeObject = UIManager.FindUIObject(UIObject, str8);
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Type01Button, null)) Type01Button = new NL2DButtonUI(UIManager, UIObject, string.Concat(str8, "Control/Type Btn 01"));
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Type02Button, null)) Type02Button = new NL2DButtonUI(UIManager, UIObject, string.Concat(str8, "Control/Type Btn 02"));
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Type03Button, null)) Type03Button = new NL2DButtonUI(UIManager, UIObject, string.Concat(str8, "Control/Type Btn 03"));
		if (Type01Label == null) Type01Label = (UILabel)UIManager.FindUIComponent(UIObject, string.Concat(str8, "Content/Card Num Label 01"), "UILabel");
		if (Type02Label == null) Type02Label = (UILabel)UIManager.FindUIComponent(UIObject, string.Concat(str8, "Content/Card Num Label 02"), "UILabel");
		if (Type03Label == null) Type03Label = (UILabel)UIManager.FindUIComponent(UIObject, string.Concat(str8, "Content/Card Num Label 03"), "UILabel");
		if (Type01Label) Type01Label.gameObject.SetActive(false);
		if (Type02Label) Type02Label.gameObject.SetActive(false);
		if (Type03Label) Type03Label.gameObject.SetActive(false);
		ShowUI(false);
	}
	
	/// <summary>
	/// i is the 1-based slot on the page. Clicking a selected entry removes it. In multi-select, or
	/// when nothing is selected, the entry is added. Otherwise it replaces the one existing
	/// selection, and both lists are redrawn so the old highlight is cleared. Slots past the data
	/// end are ignored.
	/// </summary>
	public virtual void ElementOnSelectNum(int i) {
		int num = i - 1 + (Page.NowPageNum - 1) * ElementNumMax;
		if (num >= OnShowDataArr.length) {
			return;
		}
		object item = OnShowDataArr[num];
		if (!(item is UnityScript.Lang.Array)) item = RuntimeServices.Coerce(item, typeof(UnityScript.Lang.Array));
		UnityScript.Lang.Array val = (UnityScript.Lang.Array)item;
		object obj = val[2];
		int num1 = RuntimeServices.UnboxInt32(obj);
		int count = SelectedDataDict.Count;
		if (SelectedDataDict.ContainsKey(num1)) {
			EleShowList[i - 1].SetSelected(false);
			OldEleShowList[i - 1].SetSelected(false);
			SelectedDataDict.Remove(num1);
		}
		else if (MutiSelect || count < 1) { 
			EleShowList[i - 1].SetSelected(true);
			OldEleShowList[i - 1].SetSelected(true);
			SelectedDataDict.Add(num1, val);
		}
		else {			
			EleShowList[i - 1].SetSelected(true);
			OldEleShowList[i - 1].SetSelected(true);
			SelectedDataDict.Clear();
			SelectedDataDict.Add(num1, val);
			
			//清除ui
			FreshData();
			FreshOldData();
		}
		UnityScript.Lang.Array args = new UnityScript.Lang.Array();
		args.push(val);
		args.push(SelectedDataDict);
		args.push(OnShowDataArr);
		// The callback receives the entry, the whole selection dictionary and the full shown
		// array.
		if (OnSelectClickFunc != null) OnSelectClickFunc(args);
	}
	
	/// <summary>
	/// The button's grandparent is named "List Element N". Taking the text from index 13 leaves N.
	/// </summary>
	public virtual void ElementOnSelect(GameObject button) {
		string str = button.gameObject.transform.parent.parent.gameObject.name;
		int num = UnityBuiltins.parseInt(str.Substring(13));
		ElementOnSelectNum(num);
	}
	
	/// <summary>
	/// The name comes from the button's parent here, one level up compared with the select button.
	/// </summary>
	public virtual void HeadOnClick(GameObject button) {
		string str = button.gameObject.transform.parent.gameObject.name;
		int num = UnityBuiltins.parseInt(str.Substring(13));
		int num1 = num - 1 + (Page.NowPageNum - 1) * ElementNumMax;
		object item = OnShowDataArr[num1];
		if (!(item is UnityScript.Lang.Array)) item = RuntimeServices.Coerce(item, typeof(UnityScript.Lang.Array));
		UnityScript.Lang.Array val = (UnityScript.Lang.Array)item;
		UnityScript.Lang.Array array = new UnityScript.Lang.Array();
		array.push(val);
		array.push(SelectedDataDict);
		array.push(OnShowDataArr);
		if (OnHeadClickFunc != null) OnHeadClickFunc(array);
	}
	
	/// <summary>
	/// Pressing the active area again clears the area filter. Any other press switches to that
	/// area.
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
	
	/// <summary>
	/// Taking the name from index 9 of "Area Btn 0N" leaves "0N". Subtracting 1 gives a 0-based
	/// area id.
	/// </summary>
	public virtual void AreaOnPress(GameObject button) {
		string str = button.gameObject.name;
		int num = UnityBuiltins.parseInt(str.Substring(9)) - 1;
		DoSetAreaID(num);
	}
	
	/// <summary>
	/// Same toggle rule as areas, applied to the type filter.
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
	
	/// <summary>
	/// Type buttons are named "Type Btn 0N", so this also gives a 0-based type id.
	/// </summary>
	public virtual void TypeOnPress(GameObject button) {
		string str = button.gameObject.name;
		int num = UnityBuiltins.parseInt(str.Substring(9)) - 1;
		DoSetTypeID(num);
	}
	
	/// <summary>
	/// Restores area, type and page together, then rebuilds the list once.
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
	/// Acts only on visible slots. When AllSelected is off, it selects the unselected ones; when
	/// on, it deselects the selected ones. The flag is then flipped.
	/// </summary>
	public virtual void AllOnPress(GameObject button) {
		int num = 1;
		int elementNumMax = ElementNumMax;
		for (num = 1; num <= elementNumMax; num++) {
			if (!EleShowList[num - 1].CardInfoRootObject.activeInHierarchy) {
				continue;
			}
			if (AllSelected && EleShowList[num - 1].CheckSelected() == 1) {
				ElementOnSelectNum(num);
			}
			if (!AllSelected && EleShowList[num - 1].CheckSelected() == 0) {
				ElementOnSelectNum(num);
			}
		}
		AllSelected = !AllSelected;
	}
	
	
	/// <summary>
	/// Without a drag callback, or with UseDrag off, the head is snapped back to its slot.
	/// </summary>
	public virtual void HeadOnDrag(GameObject obj, Vector2 delta) {
		string name = obj.gameObject.transform.parent.gameObject.name;
		int num = UnityBuiltins.parseInt(name.Substring(13));
		if (OnHeadDragFunc != null && UseDrag) {
			int num1 = num - 1 + (Page.NowPageNum - 1) * ElementNumMax;
			object objectArr = OnShowDataArr[num1];
			if (!(objectArr is UnityScript.Lang.Array)) objectArr = RuntimeServices.Coerce(objectArr, typeof(UnityScript.Lang.Array));
			UnityScript.Lang.Array val = (UnityScript.Lang.Array)objectArr;
			UnityScript.Lang.Array array = new UnityScript.Lang.Array();

			array.push(val);
			array.push(SelectedDataDict);
			array.push(OnShowDataArr);
			OnHeadDragFunc(array, num, num1, EleShowList[num - 1].HeadBtn, obj, delta);
		}
		else {
			
			EleShowList[num - 1].ResetPos();
		}
	}
	
	/// <summary>
	/// Follows the same rule as HeadOnDrag for press events.
	/// </summary>
	public virtual void HeadOnPress(GameObject obj, bool ispressed) {
		string name = obj.gameObject.transform.parent.gameObject.name;
		int num = UnityBuiltins.parseInt(name.Substring(13));
		if (OnHeadPressFunc != null && UseDrag) {
			int num1 = num - 1 + (Page.NowPageNum - 1) * ElementNumMax;
			object objectArr = OnShowDataArr[num1];
			if (!(objectArr is UnityScript.Lang.Array)) objectArr = RuntimeServices.Coerce(objectArr, typeof(UnityScript.Lang.Array));
			UnityScript.Lang.Array val = (UnityScript.Lang.Array)objectArr;
			UnityScript.Lang.Array array = new UnityScript.Lang.Array();
			array.push(val);
			array.push(SelectedDataDict);
			array.push(OnShowDataArr);
			OnHeadPressFunc(array, num, num1, EleShowList[num - 1].HeadBtn, obj, ispressed);
		}
		else {
			EleShowList[num - 1].ResetPos();
	
		}
	}
	
	private void BindEvent() {
		int num = 0;
		for (num = 0; num < AreaButtonNumMax; num++) {
			if (AreaButton[num] != null) AreaButton[num].InitButton(new CompilerGenerated.ih(this.AreaOnPress).Invoke);
		}
		if (Type01Button != null) Type01Button.InitButton(new CompilerGenerated.ih(this.TypeOnPress).Invoke);
		if (Type02Button != null) Type02Button.InitButton(new CompilerGenerated.ih(this.TypeOnPress).Invoke);
		if (Type03Button != null) Type03Button.InitButton(new CompilerGenerated.ih(this.TypeOnPress).Invoke);
		if (AllButton != null) AllButton.InitButton(new CompilerGenerated.ih(this.AllOnPress).Invoke);
	}
	
	public override void ShowUI(bool active) {
		InitUI();
		StartCoroutine(base.CheckUI(active, false));
	}
	
	/// <summary>
	/// Objects must be found before events can be bound to them.
	/// </summary>
	public override void Start() {
		this.SetObject();
		this.BindEvent();
	}
}
