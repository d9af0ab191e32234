/*
 * Drives the world map screen for one chapter, where a chapter is a numbered list of stages
 * (nodes) whose last entry is the boss. Start resolves every widget by its path under the panel
 * and then wires the buttons. SetData chooses the chapter, and FreshData reads the player's save
 * to find the current stage and fills the stage buttons and labels. Two overlays, the stage info
 * panel and the boss title panel, are filled by FreshInfo and FreshTitle. Both read the
 * MapInfoData loaded by FreshData, so neither does anything before a chapter is set. Fight, sweep
 * and film buttons pass MapID and the stage indexes on to the UI manager, the network layer and
 * the film player.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NL2DWorldMapUI : NL2DBaseUI {
    public string UIObjectName = "World Map UI";
    /// <summary>
    /// Size of both NodeButtonList and NodeStatList, and the count of "Node 0N" objects looked up
    /// under the node list and under Content/Map Node.
    /// </summary>
    public int NodeButtonNumMax = 8;
    /// <summary>
    /// How many node list buttons may show upcoming stages at once, counting from the current
    /// stage, even when NodeButtonNumMax is larger.
    /// </summary>
    public int NodeShowNum = 4;
    public bool UseMapBarBack = true;
    /// <summary>
    /// Title backgrounds indexed by the chapter's AreaID; an AreaID outside this array leaves the
    /// title background unchanged.
    /// </summary>
    public Texture2D[] TitleAreaPicArr;
    /// <summary>
    /// Area pictures indexed by the chapter's AreaID, applied to the node list buttons and the
    /// effect button.
    /// </summary>
    public Texture2D[] MapAreaPicArr;
    /// <summary>
    /// Seconds the title animator bool stays true after CastTitleAction starts, before it is set
    /// back to false.
    /// </summary>
    public float TitleActionLastTime = 0.5f;
    public string TitleActionName = "";
    public UITweener[] TitleTweeners;
    public Animator TitleAnimator;
    /// <summary>
    /// Number of film test button pairs; FilmTestButton holds one lone button plus two per pair, so
    /// 7 gives 15 entries.
    /// </summary>
    public int FilmTestNodeNum = 7;
    [System.NonSerializedAttribute]
    public NL2DButtonUI[] FilmTestButton;
    [System.NonSerializedAttribute]
    public GameObject TitleObject;
    [System.NonSerializedAttribute]
    public NL2DButtonUI TitleCloseButton;
    [System.NonSerializedAttribute]
    public NL2DButtonUI TitleSweepButton;
    [System.NonSerializedAttribute]
    public UITexture TitleMapBackPic;
    [System.NonSerializedAttribute]
    public UITexture TitleBossHeadPic;
    [System.NonSerializedAttribute]
    public UILabel TitleBossNameLabel;
    [System.NonSerializedAttribute]
    public NL2DStarUI TitleMapStar;
    [System.NonSerializedAttribute]
    public UITexture TitleBossSkillPic;
    [System.NonSerializedAttribute]
    public UILabel TitleBossSkillNameLabel;
    [System.NonSerializedAttribute]
    public UILabel TitleBossInfoLabel;
    [System.NonSerializedAttribute]
    public UILabel TitleMapInfoLabel;
    [System.NonSerializedAttribute]
    public NL2DButtonUI TitleFilmButton;
    [System.NonSerializedAttribute]
    public UITexture[] TitleItemPicTex;
    [System.NonSerializedAttribute]
    public NL2DCardInfo[] TitleItemCardInfo;
    [System.NonSerializedAttribute]
    public GameObject InfoObject;
    [System.NonSerializedAttribute]
    public NL2DButtonUI InfoBackButton;
    [System.NonSerializedAttribute]
    public UITexture InfoBossHeadPic;
    [System.NonSerializedAttribute]
    public UITexture InfoBossSkillPic;
    [System.NonSerializedAttribute]
    public UITexture InfoNodeObjPic;
    [System.NonSerializedAttribute]
    public UILabel InfoBossNameLabel;
    [System.NonSerializedAttribute]
    public UILabel InfoBossLevelLabel;
    [System.NonSerializedAttribute]
    public UILabel InfoBossInfoLabel;
    [System.NonSerializedAttribute]
    public UILabel InfoNodeInfoLabel;
    [System.NonSerializedAttribute]
    public UILabel InfoNodeMoneyLabel;
    [System.NonSerializedAttribute]
    public UILabel InfoNodeExpLabel;
    [System.NonSerializedAttribute]
    public UILabel InfoNodeActionLabel;
    [System.NonSerializedAttribute]
    public NL2DButtonUI InfoFightButton;
    /// <summary>
    /// Number of drop slots per stage; both panels read DropList entries 0 to this count minus one,
    /// so every stage's drop list must be at least this long.
    /// </summary>
    public int ItemPicTexMaxNum = 3;
    [System.NonSerializedAttribute]
    public UITexture[] ItemPicTex;
    [System.NonSerializedAttribute]
    public NL2DCardInfo[] ItemCardInfo;
    [System.NonSerializedAttribute]
    public UILabel InfoNodeHeadLabel;
    [System.NonSerializedAttribute]
    public NL2DButtonUI UpButton;
    [System.NonSerializedAttribute]
    public NL2DButtonUI DownButton;
    [System.NonSerializedAttribute]
    public NL2DButtonUI[] NodeStatList;
    [System.NonSerializedAttribute]
    public GameObject NodeFreshObject;
    [System.NonSerializedAttribute]
    public GameObject NodeListObject;
    [System.NonSerializedAttribute]
    public NL2DButtonUI[] NodeButtonList;
    [System.NonSerializedAttribute]
    public NL2DButtonUI NodeButtonEffect;
    [System.NonSerializedAttribute]
    public NL2DButtonUI FightButton;
    [System.NonSerializedAttribute]
    public NL2DButtonUI InfoButton;
    [System.NonSerializedAttribute]
    public NL2DButtonUI BossButton;
    [System.NonSerializedAttribute]
    public NL2DButtonUI PositionButton;
    [System.NonSerializedAttribute]
    public UITexture FightHeadPic;
    [System.NonSerializedAttribute]
    public UILabel FightInfoLabel;
    [System.NonSerializedAttribute]
    public UILabel FightNameLabel;
    [System.NonSerializedAttribute]
    public UITexture MapBackTex;
    [System.NonSerializedAttribute]
    public UILabel MapInfoLabel;
    [System.NonSerializedAttribute]
    public UILabel MapLevelLabel;
    [System.NonSerializedAttribute]
    public UILabel MapNameLabel;
    [System.NonSerializedAttribute]
    public NL2DStarUI MapStar;
    [System.NonSerializedAttribute]
    public UILabel MapActionLabel;
    /// <summary>
    /// Background texture found in the scene before any chapter is shown, used by FreshData when
    /// the chapter has no picture of its own.
    /// </summary>
    Texture2D OldBackTex;
    Texture2D OldHeadTex;
    /// <summary>
    /// Object type textures in pairs: type t uses slot 2t as its normal or back texture and slot
    /// 2t+1 as its pressed texture. It is only read when UseDynamicMapObj is off.
    /// </summary>
    public Texture2D[] ObjTexList;
    [System.NonSerializedAttribute]
    public MapContent MapInfoData;
    public int AreaID = 0;
    public int MapID = 0;
    /// <summary>
    /// Reset to the index of the chapter's last stage on every FreshData, then sent as the target
    /// of story fights and sweeps.
    /// </summary>
    public int TargetID = 8;
    /// <summary>
    /// Star count from the chapter's record, or MAPSTAR_NULL when there is no record. It gates the
    /// sweep button, the opening film and the fight film flag.
    /// </summary>
    public int NowMapStar = 0;
    /// <summary>
    /// Zero-based index of the stage the player is at in this chapter, kept between 0 and MaxID - 1
    /// by FreshData.
    /// </summary>
    public int NowNodeID = 0;
    public bool ShowInfo = false;
    public bool ShowTitle = false;
    /// <summary>
    /// Zero-based index of the stage shown in the info panel. It can differ from NowNodeID after a
    /// node tap or paging.
    /// </summary>
    public int NowInfoNodeID = 0;
    /// <summary>
    /// Set by Refresh for one SetData call so that the opening film and the appear tween are
    /// skipped; SetData clears it again.
    /// </summary>
    public bool FreshStat = false;

    /////////////////////////////

    public override int GetStat() {
        if (ShowInfo) return 1;
        if (ShowTitle) return 2;
        return 0;
    }

    /// <summary>
    /// Reloads the chapter that is already set without the first-visit film or the appear tween.
    /// </summary>
    public override void Refresh() {
        FreshStat = true;
        SetData(AreaID, MapID);
    }

    /// <summary>
    /// Resolves each widget by its path under UIObject and fills the node, film test, title and
    /// info arrays. Most single widgets are looked up only while their field is null. The node
    /// arrays, the film test array and both drop slot arrays are rebuilt on every call.
    /// </summary>
    void SetObject() {
        if(UIManager == null) {
            UIManager = GameObject.Find("Data Logic Root").GetComponent<NL2DBaseUIManager>();
        }
        if(UIObject == null) {
            UIObject = UIManager.FindTopObject(UIObjectName);
        }
        // The panel is turned on while the lookups run and turned off again at the end, so it
        // stays hidden until it is opened.
        ShowUI(true);

        var uiname = "World Map Panel/";
        PanelName = uiname;
        if(PanelObject == null) {
            PanelObject = UIManager.FindUIObject(UIObject, uiname);
        }

        var contentname = uiname + "Content/";
        if(FightInfoLabel == null) {
            FightInfoLabel = (UILabel) UIManager.FindUIComponent(UIObject, contentname + "Fight Info Label", "UILabel");
        }
        if(FightNameLabel == null) {
            FightNameLabel = (UILabel) UIManager.FindUIComponent(UIObject, contentname + "Fight Name Label", "UILabel");
        }
        if(MapBackTex == null) {
            MapBackTex = (UITexture) UIManager.FindUIComponent(UIObject, uiname + "Background/World Map Back Tex", "UITexture");
        }
        if(FightHeadPic == null) {
            FightHeadPic = (UITexture) UIManager.FindUIComponent(UIObject, contentname + "Fight Head Pic", "UITexture");
        }
        if(MapNameLabel == null) {
            MapNameLabel = (UILabel) UIManager.FindUIComponent(UIObject, contentname + "Map Name Label", "UILabel");
        }
        if(MapLevelLabel == null) {
            MapLevelLabel = (UILabel) UIManager.FindUIComponent(UIObject, contentname + "Map Level Label", "UILabel");
        }
        if(MapInfoLabel == null) {
            MapInfoLabel = (UILabel) UIManager.FindUIComponent(UIObject, contentname + "Map Info Label", "UILabel");
        }
        if(MapStar == null) {
            MapStar = new NL2DStarUI(UIManager, UIObject, contentname + "Map Star");
        }
        if(MapActionLabel == null) {
            MapActionLabel = (UILabel) UIManager.FindUIComponent(UIObject, contentname + "Map Action Label", "UILabel");
        }
        
        // These textures are read here from whatever the scene shows before any chapter data is
        // applied.
        OldBackTex = (Texture2D) MapBackTex.mainTexture;
        OldHeadTex = (Texture2D) FightHeadPic.mainTexture;

        if(PositionButton == null) {
            PositionButton = new NL2DButtonUI(UIManager, UIObject, uiname + "Position Btn");
        }

        var controlname = uiname + "Control/";
        if(FightButton == null) {
            FightButton = new NL2DButtonUI(UIManager, UIObject, controlname + "Fight Btn");
        }
        if(InfoButton == null) {
            InfoButton = new NL2DButtonUI(UIManager, UIObject, controlname + "Info Btn");
        }
        if(BossButton == null) {
            BossButton = new NL2DButtonUI(UIManager, UIObject, controlname + "Boss Btn");
        }

        var nodelistname = uiname + "Node List/";
        NodeFreshObject = UIManager.FindUIObject(UIObject, uiname + "Node Fresh");
        NodeListObject = UIManager.FindUIObject(UIObject, nodelistname);
        // Both node arrays are rebuilt here, so any buttons built earlier are replaced.
        NodeButtonList = new NL2DButtonUI[NodeButtonNumMax];
        NodeStatList = new NL2DButtonUI[NodeButtonNumMax];

        // A static ObjTexList with fewer than 4 textures (fewer than two types) is rebuilt from
        // the node buttons' own scene textures. With 8 node buttons it gets 16 slots.
        bool findObj = false;
        if(!UIManager.UseDynamicMapObj && ObjTexList.Length < 4) {
            ObjTexList = new Texture2D[NodeButtonNumMax * 2];
            findObj = true;
        }

        // The effect button is built without a click handler and shows the current stage;
        // SetEffectButton fills it.
        NodeButtonEffect = new NL2DButtonUI(UIManager, UIObject, nodelistname + "Node 00");
        NodeButtonEffect.InitButton(null);
        // Each index fills two buttons with the same name: a progress marker under Content/Map
        // Node and a stage button under the node list. Both open the info panel, and OpenInfo
        // tells them apart by their parent.
        for(var nid = 1; nid <= NodeButtonNumMax; nid++) {
            NodeStatList[nid - 1] = new NL2DButtonUI(UIManager, UIObject, contentname + "Map Node/Node 0" + nid);
            NodeStatList[nid - 1].InitButton(OpenInfo);

            NodeButtonList[nid - 1] = new NL2DButtonUI(UIManager, UIObject, nodelistname + "Node 0" + nid);
            NodeButtonList[nid - 1].InitButton(OpenInfo);

            // Button k gives the textures for object type k - 1. With UseMapBarBack only its back
            // texture is kept and the pressed slot is null; without it the normal and click
            // textures are kept.
            if(!UIManager.UseDynamicMapObj) {
                if(findObj) {
                    if(UseMapBarBack) {
                        UITexture backTex = NodeButtonList[nid - 1].GetButtonBackTex();
                        if(backTex != null && backTex.mainTexture != null) ObjTexList[(nid - 1) * 2] = (Texture2D) backTex.mainTexture;
                        ObjTexList[(nid - 1) * 2 + 1] = null;
                    } else {
                        if(NodeButtonList[nid - 1].GetButtonNormal()) ObjTexList[(nid - 1) * 2] = (Texture2D) NodeButtonList[nid - 1].GetButtonNormal().mainTexture;
                        if(NodeButtonList[nid - 1].GetButtonClick()) ObjTexList[(nid - 1) * 2 + 1] = (Texture2D) NodeButtonList[nid - 1].GetButtonClick().mainTexture;
                    }
                }
            }
        }
        
        var backnormalname = uiname + "Back/Normal/";
        // Layout: entry 0 is "Do Btn", then each pair fid takes entries 1 + (fid - 1) * 2 and the
        // next one. For fid = 3 these are entries 5 and 6, named "Do Btn 03" and "Do Btn 03 01".
        var nodeTestMaxNum = FilmTestNodeNum * 2 + 1;
        FilmTestButton = new NL2DButtonUI[nodeTestMaxNum];
        FilmTestButton[0] = new NL2DButtonUI(UIManager, UIObject, backnormalname + "Do Btn");
        FilmTestButton[0].InitButton(GoTestFilm);

        for(int fid = 1; fid <= FilmTestNodeNum; fid++) {
            var btnname = backnormalname + "Do Btn 0" + fid;
            var btnname2 = btnname + " 01";
            int nid = 1 + (fid - 1) * 2;
            
            FilmTestButton[nid] = new NL2DButtonUI(UIManager, UIObject, btnname);
            FilmTestButton[nid].InitButton(GoTestFilm);

            FilmTestButton[nid + 1] = new NL2DButtonUI(UIManager, UIObject, btnname2);
            FilmTestButton[nid + 1].InitButton(GoTestFilm);

        }

        var titlename = uiname + "Title/";
        if(TitleObject == null) {
            TitleObject = UIManager.FindUIObject(UIObject, titlename);
        }
        if(TitleCloseButton == null) {
            TitleCloseButton = new NL2DButtonUI(UIManager, UIObject, titlename + "Close Btn");
        }
        if(TitleCloseButton != null) {
            TitleCloseButton.InitButton(CloseTitle);
        }
        if(TitleSweepButton == null) {
            TitleSweepButton = new NL2DButtonUI(UIManager, UIObject, titlename + "Sweep Btn");
        }
        if(TitleSweepButton != null) {
            TitleSweepButton.InitButton(GoSweep);
        }
        if(TitleFilmButton == null) {
            TitleFilmButton = new NL2DButtonUI(UIManager, UIObject, titlename + "Do Btn");
        }
        if(TitleFilmButton != null) {
            TitleFilmButton.InitButton(GoTitleFilm);
        }
        if(TitleBossHeadPic == null) {
            TitleBossHeadPic = (UITexture) UIManager.FindUIComponent(UIObject, titlename + "Boss Head Pic", "UITexture");
        }
        if(TitleMapBackPic == null) {
            TitleMapBackPic = (UITexture) UIManager.FindUIComponent(UIObject, titlename + "Map Back Pic", "UITexture");
        }
        if(TitleBossSkillPic == null) {
            TitleBossSkillPic = (UITexture) UIManager.FindUIComponent(UIObject, titlename + "Boss Skill Pic", "UITexture");
        }
        if(TitleBossNameLabel == null) {
            TitleBossNameLabel = (UILabel) UIManager.FindUIComponent(UIObject, titlename + "Boss Name Label", "UILabel");
        }
        if(TitleBossSkillNameLabel == null) {
            TitleBossSkillNameLabel = (UILabel) UIManager.FindUIComponent(UIObject, titlename + "Boss Skill Label", "UILabel");
        }
        if(TitleBossInfoLabel == null) {
            TitleBossInfoLabel = (UILabel) UIManager.FindUIComponent(UIObject, titlename + "Boss Info Label", "UILabel");
        }
        if(TitleMapInfoLabel == null) {
            TitleMapInfoLabel = (UILabel) UIManager.FindUIComponent(UIObject, titlename + "Map Info Label", "UILabel");
        }
        if(TitleMapStar == null) {
            TitleMapStar = new NL2DStarUI(UIManager, UIObject, titlename + "Map Star");
        }

        // The title's drop slots build a card info view on each texture's GameObject, so each
        // "Item Tex 0N" object must exist under Item Get Info.
        TitleItemPicTex = new UITexture[ItemPicTexMaxNum];
        TitleItemCardInfo = new NL2DCardInfo[ItemPicTexMaxNum];
        for(var iid = 1; iid <= ItemPicTexMaxNum; iid++) {
            var itemname = titlename + "Item Get Info/Item Tex 0" + iid;
            TitleItemPicTex[iid - 1] = (UITexture) UIManager.FindUIComponent(UIObject, itemname, "UITexture");
            TitleItemCardInfo[iid - 1] = new NL2DCardInfo(UIManager, TitleItemPicTex[iid - 1].gameObject, itemname, (int) NL2DEnumInfo.ICONTYPE.ICONTYPE_BASICINFO);
        }

        // The animator is fetched only when an action name is set; InitTitleAction and
        // CastTitleAction skip it while it is null.
        if(TitleActionName != "") {
            TitleAnimator = TitleObject.GetComponent<Animator>();
        }
        // All tweeners on the title object are kept so that CastTitleAction can replay them each
        // time the title opens.
        TitleTweeners = TitleObject.GetComponents<UITweener>();

        var infoname = uiname + "Info/";
        if(InfoObject == null) {
            InfoObject = UIManager.FindUIObject(UIObject, infoname);
        }
        if(InfoBackButton == null) {
            InfoBackButton = new NL2DButtonUI(UIManager, UIObject, infoname + "Back Btn");
        }
        if(InfoBossHeadPic == null) {
            InfoBossHeadPic = (UITexture) UIManager.FindUIComponent(UIObject, infoname + "Boss Head Pic", "UITexture");
        }
        if(InfoBossSkillPic == null) {
            InfoBossSkillPic = (UITexture) UIManager.FindUIComponent(UIObject, infoname + "Boss Skill Pic", "UITexture");
        }
        if(InfoNodeObjPic == null) {
            InfoNodeObjPic = (UITexture) UIManager.FindUIComponent(UIObject, infoname + "Node Obj Pic", "UITexture");
        }
        if(InfoBossNameLabel == null) {
            InfoBossNameLabel = (UILabel) UIManager.FindUIComponent(UIObject, infoname + "Boss Name Label", "UILabel");
        }
        if(InfoBossLevelLabel == null) {
            InfoBossLevelLabel = (UILabel) UIManager.FindUIComponent(UIObject, infoname + "Boss Level Label", "UILabel");
        }
        if(InfoBossInfoLabel == null) {
            InfoBossInfoLabel = (UILabel) UIManager.FindUIComponent(UIObject, infoname + "Boss Info Label", "UILabel");
        }
        if(InfoNodeInfoLabel == null) {
            InfoNodeInfoLabel = (UILabel) UIManager.FindUIComponent(UIObject, infoname + "Node Info Label", "UILabel");
        }
        if(InfoNodeActionLabel == null) {
            InfoNodeActionLabel = (UILabel) UIManager.FindUIComponent(UIObject, infoname + "Action Label", "UILabel");
        }
        if(InfoNodeMoneyLabel == null) {
            InfoNodeMoneyLabel = (UILabel) UIManager.FindUIComponent(UIObject, infoname + "Money Label", "UILabel");
        }
        if(InfoNodeExpLabel == null) {
            InfoNodeExpLabel = (UILabel) UIManager.FindUIComponent(UIObject, infoname + "Exp Label", "UILabel");
        }
        if(InfoFightButton == null) {
            InfoFightButton = new NL2DButtonUI(UIManager, UIObject, infoname + "Fight Btn");
        }

        // Same three slot layout as the title drops, built under the info panel for FreshInfo.
        ItemPicTex = new UITexture[ItemPicTexMaxNum];
        ItemCardInfo = new NL2DCardInfo[ItemPicTexMaxNum];
        for(var iid = 1; iid <= ItemPicTexMaxNum; iid++) {
            var itemname = infoname + "Item Get Info/Item Tex 0" + iid;
            ItemPicTex[iid - 1] = (UITexture) UIManager.FindUIComponent(UIObject, itemname, "UITexture");
            ItemCardInfo[iid - 1] = new NL2DCardInfo(UIManager, ItemPicTex[iid - 1].gameObject, itemname, (int) NL2DEnumInfo.ICONTYPE.ICONTYPE_BASICINFO);
        }

        if(InfoNodeHeadLabel == null) {
            InfoNodeHeadLabel = (UILabel) UIManager.FindUIComponent(UIObject, infoname + "Node Head Label", "UILabel");
        }
        if(UpButton == null) {
            UpButton = new NL2DButtonUI(UIManager, UIObject, infoname + "Up Btn");
        }
        // Paging is bound here and not in BindEvent, and it is rebound on every SetObject call.
        UpButton.InitButton(PageUp);
        if(DownButton == null) {
            DownButton = new NL2DButtonUI(UIManager, UIObject, infoname + "Down Btn");
        }
        DownButton.InitButton(PageDown);

        // Hides the panel again after the lookups; SetData and ShowUI open it later.
        ShowUI(false);
    }

    /// <summary>
    /// Hides the boss title and points the back button at GoArea again. SetData calls it with null,
    /// so the button argument is not used.
    /// </summary>
    public virtual void CloseTitle(GameObject button) {
        ShowTitle = false;
        InitTitleAction();
        TitleObject.SetActive(ShowTitle);
        UIManager.BindBackBtn(this, GoArea);
    }

    /// <summary>
    /// Moves the info panel one stage back and wraps from the first stage to the last: with MaxID
    /// 10, index 0 becomes 9.
    /// </summary>
    public virtual void PageUp(GameObject button) {
        if(MapInfoData == null) {
            return;
        }
        NowInfoNodeID--;
        if(NowInfoNodeID < 0) {
            NowInfoNodeID = MapInfoData.MaxID - 1;
        }
        FreshInfo();
    }

    /// <summary>
    /// Moves the info panel one stage forward and wraps from the last stage to index 0.
    /// </summary>
    public virtual void PageDown(GameObject button) {
        if(MapInfoData == null) {
            return;
        }
        NowInfoNodeID++;
        if(NowInfoNodeID >= MapInfoData.MaxID) {
            NowInfoNodeID = 0;
        }
        FreshInfo();
    }

    /// <summary>
    /// Only hides the info panel. GoArea calls it when back is pressed while the panel is open.
    /// </summary>
    public virtual void InfoBack(GameObject button) {
        ShowInfo = false;
        InfoObject.SetActive(ShowInfo);
    }

    /// <summary>
    /// Opens the info panel on the player's current stage.
    /// </summary>
    public virtual void OpenNowInfo(GameObject button) {
        NowInfoNodeID = NowNodeID;
        ShowInfo = true;
        InfoObject.SetActive(ShowInfo);
        FreshInfo();
    }

    /// <summary>
    /// Opens the info panel for a tapped node button from either the progress markers or the stage
    /// list.
    /// </summary>
    public virtual void OpenInfo(GameObject button) {
        var bName = button.gameObject.name;
        // Takes the digits after the 5-character "Node " prefix: "Node 03" gives "03", which
        // parses to 3.
        var nid = int.Parse(bName.Substring(5));

        // Example: NowNodeID 4 and list button "Node 02" give index 5; the marker with the same
        // name gives index 1.
        ShowInfo = true;
        // The node list shows stages from the current one, so its buttons count from NowNodeID.
        NowInfoNodeID = nid - 1 + (button.transform.parent.gameObject == NodeListObject ? NowNodeID : 0);
        // Highlights the stage list button at the same position, but only if that button has a
        // normal texture.
        if(NodeButtonList[nid - 1].GetButtonNormal()) NodeButtonList[nid - 1].SetSelected(true);
        InfoObject.SetActive(ShowInfo);
        FreshInfo();
    }

    /// <summary>
    /// Clears the title animator bool so the open animation can start again next time.
    /// </summary>
    public virtual void InitTitleAction() {
        if(TitleAnimator != null) TitleAnimator.SetBool(TitleActionName, false);
    }

    /// <summary>
    /// Turns the title on, sets the animator bool, restarts every title tweener from its start, and
    /// clears the bool after TitleActionLastTime.
    /// </summary>
    public virtual IEnumerator CastTitleAction() {
        TitleObject.SetActive(true);

        Animator a = TitleAnimator;
        if(a != null) a.SetBool(TitleActionName, true);
        UITweener[] tweeners = TitleTweeners;

        int i = 0;
        // Each tweener is enabled and reset before Play, so it runs from the start even if it
        // finished last time.
        for(int ilen = tweeners.Length; i < ilen; i++) {
            tweeners[i].enabled = true;
            tweeners[i].ResetToBeginning();
            tweeners[i].Play(true);
        }

        yield return new WaitForSeconds(TitleActionLastTime);
        if(a) a.SetBool(TitleActionName, false);
    }

    public virtual void OpenTitle(GameObject button) {
        DoOpenTitle();
    }

    /// <summary>
    /// Also used as the callback of the opening film in SetData, which opens the title once the
    /// film ends.
    /// </summary>
    public virtual void DoOpenTitle() {
        ShowTitle = true;
        // The animation runs only when the title is not already on. The coroutine activates the
        // title before its first yield, so the title is visible as soon as this call returns.
        if(!TitleObject.activeSelf) StartCoroutine(CastTitleAction());
        FreshTitle();
    }

    /// <summary>
    /// Selects a chapter and redraws the screen for it. It returns false when FreshData refuses the
    /// chapter; the labels and buttons are then left as they were.
    /// </summary>
    public virtual bool SetData(int areaID, int mapID) {
        InitUI();
        // The back button is bound to GoArea here, and CloseTitle below binds it again.
        UIManager.BindBackBtn(this, GoArea);

        AreaID = areaID;
        MapID = mapID;

        // A chapter change always starts with the info panel closed and set to stage 0, and
        // CloseTitle below also closes the title.
        ShowInfo = false;
        NowInfoNodeID = 0;

        CloseTitle(null);

        bool freshRd = FreshData();

        // On a first visit to an untouched chapter the rights allow (no stage progress, no stars, not a refresh),
        // the opening clip plays and then the boss title opens as its callback.
        if(freshRd && NowNodeID == 0 && NowMapStar == 0 && !FreshStat) {
            UIManager.FilmUI.ShowFilm(MapID, -1, false, DoOpenTitle);
        }

        // The appear tween is skipped on a refresh so the node list does not replay it.
        if(!FreshStat) ShowEffect((int) NL2DEnumInfo.TWEENERTYPE.TWEENERTYPE_APPEAR);
        FreshStat = false;
        return freshRd;
    }

    /// <summary>
    /// Fills the boss title from the chapter's last stage, which the code treats as the boss stage.
    /// </summary>
    public virtual void FreshTitle() {
        if(MapInfoData == null) {
            return;
        }

        // MaxID is the stage count, so MaxID - 1 is the last stage index; a chapter with no stages
        // would index -1.
        var nid = MapInfoData.MaxID;
        var node = MapInfoData.NodeContentArr[nid - 1];

        UIManager.SetCompValue(string.Empty, node.BossInfo, true, TitleBossInfoLabel, "UILabel");
        UIManager.SetCompValue(string.Empty, node.Name, true, TitleBossNameLabel, "UILabel");

        UIManager.SetUIFromMapBossPicID(TitleBossHeadPic, MapID, -1, (int) NL2DEnumInfo.TWEENERMAPPICTYPE.TWEENERMAPPICTYPE_BIG, !UIManager.UseDynamicMapObj);

        var areaID = MapInfoData.AreaID;
        // The title background changes only when AreaID is a valid index into TitleAreaPicArr;
        // otherwise it keeps its old texture.
        if(areaID > -1 && areaID < TitleAreaPicArr.Length) {
            UIManager.SetCompValue(null, TitleAreaPicArr[areaID], "Texture2D", TitleMapBackPic, "UITexture", true);
        }

        var skillPic = UIManager.PlayerPackData.GetSkillIcon(node.SkillID);

        // The skill name is looked up only when an icon was found, so a skill with no icon shows
        // an empty name.
        var skillName = string.Empty;
        if(skillPic != null) {
            SkillInfoContent content = UIManager.PlayerPackData.SkillInfoManager.GetSkill(node.SkillID);
            if(content != null) skillName = content.Name;
        }
        UIManager.SetCompValue(null, skillPic, "Texture2D", TitleBossSkillPic, "UITexture", true);
        UIManager.SetCompValue(string.Empty, skillName, true, TitleBossSkillNameLabel, "UILabel");

        UIManager.SetCompValue(string.Empty, MapInfoData.Describe, true, TitleMapInfoLabel, "UILabel");

        if(TitleMapStar != null) TitleMapStar.SetStarNum(NowMapStar);

        // The sweep button shows at three stars, or at any star above MAPSTAR_NULL when this
        // player value is at least MAPSTAR_THREE.
        var sweepStat = (int) UIManager.PlayerNet.PersonDataArr[(int) NL2DEnumInfo.PLAYERINFOINDEX.PLAYERINFOINDEX_POINTADDLEVEL];
        if(NowMapStar == (int) NL2DEnumInfo.MAPSTAR.MAPSTAR_THREE || (NowMapStar > (int) NL2DEnumInfo.MAPSTAR.MAPSTAR_NULL && sweepStat >= (int) NL2DEnumInfo.MAPSTAR.MAPSTAR_THREE)) {
            TitleSweepButton.SetActive(true);
        } else {
            TitleSweepButton.SetActive(false);
        }

        // Each drop slot has one of three outcomes. A negative DropID clears the slot and hides
        // its card info. A card drop shows the card icon and card data. Any other type clears the
        // card icon with -1 and shows the skill icon and skill data.
        for(var iid = 0; iid < ItemPicTexMaxNum; iid++) {
            var itemRd = node.Drop.DropList[iid].DropID;
            if(itemRd < 0) {
                UIManager.SetCompValue(null, itemRd, (int) NL2DEnumInfo.ICONTYPE.ICONTYPE_BASICINFO, TitleItemPicTex[iid], "CardInfoTexture", true);
                TitleItemCardInfo[iid].SetShow(false);
            } else {
                TitleItemCardInfo[iid].SetShow(true);

                var itemType = node.Drop.DropList[iid].DropType;
                // A three-item array whose slot 1 receives the card or skill looked up below
                // before it is passed to SetData with the matching type name.
                var iteamArr = new UnityScript.Lang.Array(new object[] { null, null, -1 });
                if(itemType == (int) NL2DEnumInfo.REWRADTYPE.REWRADTYPE_CARD) {
                    UIManager.SetCompValue(null, itemRd, (int) NL2DEnumInfo.ICONTYPE.ICONTYPE_BASICINFO, TitleItemPicTex[iid], "CardInfoTexture", true);
                    iteamArr[1] = UIManager.PlayerPackData.CardInfoManager.GetCardInfo(itemRd);
                    TitleItemCardInfo[iid].SetData(iteamArr, UIManager, "CARD", false);
                } else {
                    UIManager.SetCompValue(null, -1, (int) NL2DEnumInfo.ICONTYPE.ICONTYPE_BASICINFO, TitleItemPicTex[iid], "CardInfoTexture", true);
                    UIManager.SetCompValue(null, itemRd, "Skill", TitleItemPicTex[iid], "UITexture", true);
                    iteamArr[1] = UIManager.PlayerPackData.SkillInfoManager.GetSkill(itemRd);
                    TitleItemCardInfo[iid].SetData(iteamArr, UIManager, "SKILL", false);
                }
            }
        }
    }

    /// <summary>
    /// Fills the info panel for NowInfoNodeID. It does nothing before a chapter is loaded or when
    /// the index is outside 0 to MaxID - 1.
    /// </summary>
    public virtual void FreshInfo() {
        if(MapInfoData == null) {
            return;
        }

        if(NowInfoNodeID < 0 || NowInfoNodeID >= MapInfoData.MaxID) {
            return;
        }

        var node = MapInfoData.NodeContentArr[NowInfoNodeID];

        UIManager.SetCompValue(string.Empty, node.BossInfo, true, InfoBossInfoLabel, "UILabel");
        UIManager.SetCompValue(string.Empty, node.BossContent, true, InfoNodeInfoLabel, "UILabel");
        UIManager.SetCompValue(string.Empty, InfoText.GetInfo().INFOTEXT_MAP_NAME_BOSSLV + node.BossLevel, true, InfoBossLevelLabel, "UILabel");
        UIManager.SetCompValue(string.Empty, node.Name, true, InfoBossNameLabel, "UILabel");
        UIManager.SetUIFromMapBossPicID(InfoBossHeadPic, MapID, NowInfoNodeID, (int) NL2DEnumInfo.TWEENERMAPPICTYPE.TWEENERMAPPICTYPE_SMALL, !UIManager.UseDynamicMapObj);

        Texture2D skillPic = UIManager.PlayerPackData.GetSkillIcon(node.SkillID);
        UIManager.SetCompValue(null, skillPic, "Texture2D", InfoBossSkillPic, "UITexture", true);

        // The head label appends the zero-based NowInfoNodeID as it is, so the first stage shows
        // 0.
        UIManager.SetCompValue(string.Empty, InfoText.GetInfo().INFOTEXT_MAP_NAME_NOWNODE + NowInfoNodeID, true, InfoNodeHeadLabel, "UILabel");

        // A negative type ID falls back to type 0. In static mode the type picks the even slot of
        // ObjTexList, for example type 2 uses slot 4.
        int objRd = node.TypeID;
        if(objRd < 0) objRd = 0;
        Texture2D objTex = null;
        if(UIManager.UseDynamicMapObj) {
            objTex = UIManager.PlayerPackData.GetMapObjPicFromPicID(objRd);
        } else {
            objTex = ObjTexList[objRd * 2];
        }
        UIManager.SetCompValue(null, objTex, "Texture2D", InfoNodeObjPic, "UITexture", true);

        // Each value shows as "0" unless it is above zero, so negative values also show as "0".
        var moneyText = InfoText.GetInfo().INFOTEXT_MAP_NAME_NODEINFOMONEY + "0";
        if(node.Money > 0) moneyText = InfoText.GetInfo().INFOTEXT_MAP_NAME_NODEINFOMONEY + string.Empty + node.Money;

        var expText = InfoText.GetInfo().INFOTEXT_MAP_NAME_NODEINFOEXP + "0";
        if(node.Exp > 0) expText = InfoText.GetInfo().INFOTEXT_MAP_NAME_NODEINFOEXP + string.Empty + node.Exp;

        string actionText = InfoText.GetInfo().INFOTEXT_MAP_NAME_NODEINFOACTION + "0";
        if(node.Action > 0) actionText = InfoText.GetInfo().INFOTEXT_MAP_NAME_NODEINFOACTION + string.Empty + node.Action;

        UIManager.SetCompValue(string.Empty, moneyText, true, InfoNodeMoneyLabel, "UILabel");
        UIManager.SetCompValue(string.Empty, expText, true, InfoNodeExpLabel, "UILabel");
        UIManager.SetCompValue(string.Empty, actionText, true, InfoNodeActionLabel, "UILabel");
        // Same drop slot rules as in FreshTitle, applied to the info panel's slots.
        for(var iid = 0; iid < ItemPicTexMaxNum; iid++) {
            var itemRd = node.Drop.DropList[iid].DropID;
            if(itemRd < 0) {
                UIManager.SetCompValue(null, itemRd, (int) NL2DEnumInfo.ICONTYPE.ICONTYPE_BASICINFO, ItemPicTex[iid], "CardInfoTexture", true);
                ItemCardInfo[iid].SetShow(false);
            } else {
                ItemCardInfo[iid].SetShow(true);

                int itemType = node.Drop.DropList[iid].DropType;
                var iteamArr = new UnityScript.Lang.Array(new object[] { null, null, -1 });
                if(itemType == (int) NL2DEnumInfo.REWRADTYPE.REWRADTYPE_CARD) {
                    UIManager.SetCompValue(null, itemRd, (int) NL2DEnumInfo.ICONTYPE.ICONTYPE_BASICINFO, ItemPicTex[iid], "CardInfoTexture", true);
                    iteamArr[1] = UIManager.PlayerPackData.CardInfoManager.GetCardInfo(itemRd);
                    ItemCardInfo[iid].SetData(iteamArr, UIManager, "CARD", false);
                } else {
                    UIManager.SetCompValue(null, -1, (int) NL2DEnumInfo.ICONTYPE.ICONTYPE_BASICINFO, ItemPicTex[iid], "CardInfoTexture", true);
                    UIManager.SetCompValue(null, itemRd, "Skill", ItemPicTex[iid], "UITexture", true);
                    iteamArr[1] = UIManager.PlayerPackData.SkillInfoManager.GetSkill(itemRd);
                    ItemCardInfo[iid].SetData(iteamArr, UIManager, "SKILL", false);
                }
            }
        }
    }

    /// <summary>
    /// Plays a tween group by type: APPEAR plays the node list, CLOSE plays the effect button and
    /// each active node button, and CHANGE plays the node fresh object. Any other value does
    /// nothing.
    /// </summary>
    public virtual void ShowEffect(int type) {
        if(type == (int) NL2DEnumInfo.TWEENERTYPE.TWEENERTYPE_APPEAR) {
            UIManager.CastTweeners(NodeListObject);
        }
        if(type == (int) NL2DEnumInfo.TWEENERTYPE.TWEENERTYPE_CLOSE) {
            UIManager.CastTweeners(NodeButtonEffect.Button.gameObject);
            for(int i = 1; i <= NodeButtonNumMax; i++) {
                // Buttons that are missing or inactive in the hierarchy are skipped, so hidden
                // stages do not tween.
                if(NodeButtonList[i - 1] == null || NodeButtonList[i - 1].Button == null || NodeButtonList[i - 1].Button.gameObject == null || !NodeButtonList[i - 1].Button.gameObject.activeInHierarchy) {
                    continue;
                }
                UIManager.CastTweeners(NodeButtonList[i - 1].Button.gameObject);
            }
        }
        if(type == (int) NL2DEnumInfo.TWEENERTYPE.TWEENERTYPE_CHANGE) {
            UIManager.CastTweeners(NodeFreshObject);
        }
    }

    /// <summary>
    /// After 1.5 seconds, sets the effect button to the current stage's label, boss picture and
    /// object textures. It reads MapInfoData and NowNodeID as they are when the wait ends.
    /// </summary>
    public virtual IEnumerator SetEffectButton() {
        yield return new WaitForSeconds(1.5f);

        var bosstex = UIManager.PlayerPackData.GetMapBossPicID(MapID, NowNodeID, (int) NL2DEnumInfo.TWEENERMAPPICTYPE.TWEENERMAPPICTYPE_EFFECT, !UIManager.UseDynamicMapObj);
        var node = MapInfoData.NodeContentArr[NowNodeID];

        var maxnode = MapInfoData.MaxID;
        var objtype = node.TypeID;
        if(objtype < 0) objtype = 0;
        // The last stage always uses object type 1, whatever its own TypeID.
        if(NowNodeID == maxnode - 1) objtype = 1;

        Texture2D texobj = null;
        int showCheck = NowNodeID + 1;
        NodeButtonEffect.SetLabel("(" + showCheck + " / " + maxnode + ")  " + MapInfoData.Name);

        // In dynamic mode the textures come from the pack data, with picture ID type + 1 as the
        // pressed image. In static mode they come from the ObjTexList pair.
        if(UIManager.UseDynamicMapObj) {
            texobj = UIManager.PlayerPackData.GetMapObjPicFromPicID(objtype);
            NodeButtonEffect.SetButtonNormal(texobj);
            NodeButtonEffect.SetButtonBack(texobj);
            texobj = UIManager.PlayerPackData.GetMapObjPicFromPicID(objtype + 1);
            NodeButtonEffect.SetButtonClick(texobj);
        } else {
            NodeButtonEffect.SetButtonBack(ObjTexList[objtype * 2]);
            if(!UseMapBarBack) NodeButtonEffect.SetButtonNormal(ObjTexList[objtype * 2]);
            if(!UseMapBarBack) NodeButtonEffect.SetButtonClick(ObjTexList[objtype * 2 + 1]);
        }

        // The area picture is set last, so it replaces any normal texture set above.
        NodeButtonEffect.SetButtonNormal(MapAreaPicArr[MapInfoData.AreaID]);
        NodeButtonEffect.SetButtonHead(bosstex);
    }

    /// <summary>
    /// Loads the chapter for MapID, works out the current stage from the save, and redraws the
    /// labels, stars, markers, stage buttons and fight info. It returns false without redrawing
    /// when CheckAction refuses the chapter's type; MapInfoData and NowNodeID are still updated.
    /// </summary>
    public virtual bool FreshData() {
        UnityScript.Lang.Array mapSaveArr = (UnityScript.Lang.Array) UIManager.PlayerNet.SaveArr[(int) NL2DEnumInfo.PLAYERSAVEARRINDEX.PLAYERSAVEARRINDEX_MAPSAVE];
        int localMapInfoID = (int) mapSaveArr[(int) NL2DEnumInfo.PLAYERMAPSAVEARRINDEX.PLAYERMAPSAVEARRINDEX_ID];

        var localNodeInfoID = (int) mapSaveArr[(int) NL2DEnumInfo.PLAYERMAPSAVEARRINDEX.PLAYERMAPSAVEARRINDEX_NODEID];
        var localMapStarT1 = (int) mapSaveArr[(int) NL2DEnumInfo.PLAYERMAPSAVEARRINDEX.PLAYERMAPSAVEARRINDEX_STAR1];
        var localMapStarT2 = (int) mapSaveArr[(int) NL2DEnumInfo.PLAYERMAPSAVEARRINDEX.PLAYERMAPSAVEARRINDEX_STAR2];
        // Progress counts only when at least one star value is non-negative and both the saved
        // chapter and the saved stage are non-negative.
        var hasProgress = (localMapStarT1 >= 0 || localMapStarT2 >= 0) && localMapInfoID >= 0 && localNodeInfoID >= 0;

        NowNodeID = 0;
        if(localMapInfoID == MapID) {
            // The save holds the last cleared stage, so the current stage is the next one: saved
            // stage 2 gives NowNodeID 3. A save from another chapter leaves stage 0.
            if(hasProgress) NowNodeID = localNodeInfoID + 1;
        }

        MapInfoData = UIManager.PlayerPackData.GetMapInfo(MapID);
        // Once the last stage is cleared, the current stage stays the last one.
        if(NowNodeID > MapInfoData.MaxID - 1) NowNodeID = MapInfoData.MaxID - 1;

        // When this check fails, SetData also skips the opening film, because it requires a true
        // result.
        if(!UIManager.CheckAction("Story", MapInfoData.TypeID)) {
            return false;
        }

        UIManager.SetCompValue(string.Empty, MapInfoData.Describe, true, MapInfoLabel, "UILabel");
        UIManager.SetCompValue(string.Empty, MapInfoData.Name, true, MapNameLabel, "UILabel");
        UIManager.SetCompValue(string.Empty, InfoText.GetInfo().INFOTEXT_MAP_NAME_MAPLV + MapInfoData.Level, true, MapLevelLabel, "UILabel");

        // Stars default to MAPSTAR_NULL when the chapter has no record.
        NowMapStar = (int) NL2DEnumInfo.MAPSTAR.MAPSTAR_NULL;
        UnityScript.Lang.Array mapRecord = UIManager.PlayerPackData.GetRecordData(MapID);
        if(mapRecord != null) NowMapStar = (int) mapRecord[(int) NL2DEnumInfo.PACKRECORDINDEX.PACKRECORDINDEX_STAR];
        if(MapStar != null) MapStar.SetStarNum(NowMapStar);

        NodeContent node = null;
        Texture2D objTex = null;
        int nid = 1;
        int maxnode = MapInfoData.MaxID;
        // TargetID is reset for every chapter, so fights and sweeps always target the last stage.
        TargetID = maxnode - 1;

        // Each index sets up one progress marker and, if that button has a normal texture, one
        // stage list button.
        for(nid = 1; nid <= NodeButtonNumMax; nid++) {
            if(nid > maxnode) {
                NodeStatList[nid - 1].SetShow(false);
            } else {
                NodeStatList[nid - 1].SetShow(true);
                // A marker is in its normal state for stages before the current one: with
                // NowNodeID 3, markers 1 to 3 are normal and the rest are not.
                if(nid < NowNodeID + 1) {
                    NodeStatList[nid - 1].SetStatNormal(true);
                } else {
                    NodeStatList[nid - 1].SetStatNormal(false);
                }
            }
            
            // A list button with no normal texture is skipped, so it is neither filled nor hidden.
            if(NodeButtonList[nid - 1].GetButtonNormal() == null) {
                continue;
            }

            // The list starts at the current stage. With 10 stages, NowNodeID 3 and NodeShowNum 4,
            // buttons 1 to 4 show stages 4 to 7 of 10. With NowNodeID 8, only buttons 1 and 2
            // show.
            var testNode = nid - 1 + NowNodeID;
            if(nid > maxnode || nid > NodeShowNum || testNode >= maxnode) {
                NodeButtonList[nid - 1].SetShow(false);
                continue;
            }

            NodeButtonList[nid - 1].SetStatClick(true);

            node = MapInfoData.NodeContentArr[testNode];

            var objRid = node.TypeID;
            if(objRid < 0) objRid = 0;
            // As in SetEffectButton, the last stage always uses object type 1.
            if(testNode == maxnode - 1) objRid = 1;

            int showCheck = testNode + 1;
            // The label is "(stage / total)  name", and stages not of the normal object type get
            // the boss suffix.
            if(objRid == (int) NL2DEnumInfo.MAPOBJTYPE.MAPOBJTYPE_NORMAL) {
                NodeButtonList[nid - 1].SetLabel("(" + showCheck + " / " + maxnode + ")  " + node.Name);
            } else {
                NodeButtonList[nid - 1].SetLabel("(" + showCheck + " / " + maxnode + ")  " + node.Name + InfoText.GetInfo().INFOTEXT_MAP_NAME_NODEBOSSADD);
            }

            var bossTex = UIManager.PlayerPackData.GetMapBossPicID(MapID, testNode, (int) NL2DEnumInfo.TWEENERMAPPICTYPE.TWEENERMAPPICTYPE_EFFECT, !UIManager.UseDynamicMapObj);
            if(UIManager.UseDynamicMapObj) {
                objTex = UIManager.PlayerPackData.GetMapObjPicFromPicID(objRid);
                NodeButtonList[nid - 1].SetButtonNormal(objTex);
                NodeButtonList[nid - 1].SetButtonBack(objTex);
                objTex = UIManager.PlayerPackData.GetMapObjPicFromPicID(objRid + 1);
                NodeButtonList[nid - 1].SetButtonClick(objTex);
            } else {
                NodeButtonList[nid - 1].SetButtonBack(ObjTexList[objRid * 2]);
                if(!UseMapBarBack) NodeButtonList[nid - 1].SetButtonNormal(ObjTexList[objRid * 2]);
                if(!UseMapBarBack) NodeButtonList[nid - 1].SetButtonClick(ObjTexList[objRid * 2 + 1]);
            }
            NodeButtonList[nid - 1].SetShow(true);
            NodeButtonList[nid - 1].SetActive(true);
            NodeButtonList[nid - 1].SetSelected(true);
            NodeButtonList[nid - 1].SetButtonCanPress(false);
            NodeButtonList[nid - 1].SetButtonHead(bossTex);

            // The first list button, the current stage, has click state off and takes the area
            // picture as its normal texture. Later buttons take it as their pressed texture. Both
            // need AreaID to be a valid index.
            var areaID = MapInfoData.AreaID;
            if(nid == 1) {
                NodeButtonList[nid - 1].SetStatClick(false);
                if(areaID > -1 && MapAreaPicArr.Length > areaID) NodeButtonList[nid - 1].SetButtonNormal(MapAreaPicArr[areaID]);
            } else if(nid > 1) {
                NodeButtonList[nid - 1].SetStatClick(true);
                if(areaID > -1 && MapAreaPicArr.Length > areaID) NodeButtonList[nid - 1].SetButtonClick(MapAreaPicArr[areaID]);
            }
        }

        // The fight panel always describes the current stage.
        node = MapInfoData.NodeContentArr[NowNodeID];

        UIManager.SetCompValue(string.Empty, node.Describe, true, FightInfoLabel, "UILabel");
        UIManager.SetCompValue(string.Empty, node.Name, true, FightNameLabel, "UILabel");

        Texture2D mapPicRd = UIManager.PlayerPackData.GetMapPic(MapID);
        // A chapter without its own picture keeps the background found in the scene at setup.
        if(mapPicRd == null) mapPicRd = OldBackTex;
        UIManager.SetUIFromMapBossPicID(FightHeadPic, MapID, NowNodeID, (int) NL2DEnumInfo.TWEENERMAPPICTYPE.TWEENERMAPPICTYPE_BIG, !UIManager.UseDynamicMapObj);
        UIManager.SetCompValue(null, mapPicRd, "Texture2D", MapBackTex, "UITexture", true);
        // The action cost is the stage's positive Action, plus the chapter's positive Action on
        // stage 0: 5 and 3 give "8". With neither positive it shows "0".
        int act = 0;
        if(node.Action > 0) act += node.Action;
        if(NowNodeID == 0 && MapInfoData.Action > 0) act += MapInfoData.Action;
        var add = "0";
        if(act > 0) add = string.Empty + act;
        UIManager.SetCompValue(string.Empty, add, true, MapActionLabel, "UILabel");

        // The effect button is filled 1.5 seconds later by the coroutine, not here.
        StartCoroutine(SetEffectButton());
        InfoObject.SetActive(ShowInfo);

        return true;
    }

    /// <summary>
    /// Back handler: it first closes the info panel if it is open. Otherwise it hides this screen
    /// and opens the area screen for AreaID, passing the chapter's type.
    /// </summary>
    public virtual void GoArea(GameObject button) {
        if(ShowInfo) {
            InfoBack(null);
        } else {
            UIManager.ShowUI("WorldMapUI", false);
            UIManager.WorldAreaUI.SetData(AreaID, MapInfoData.TypeID);
            UIManager.ShowUI("WorldAreaUI", true);
        }
    }

    /// <summary>
    /// Reloads the save first so that NowNodeID and NowMapStar are current, then checks leadership
    /// and whether the battle is empty before any state is written.
    /// </summary>
    public virtual void GoFight(GameObject button) {
        FreshData();
        if(!UIManager.PlayerPackData.CheckLeadrship(false)) {
            UIManager.InfoUI.ShowInfo(InfoText.GetInfo().INFOTEXT_DEFAULT_ERROR_LEADERSHIP);
            return;
        }

        if(UIManager.CheckBattleEmpty(true)) {
            return;
        }

        UIManager.OnBattleMapID = MapID;
        UIManager.OnBattleNodeID = NowNodeID;
        UIManager.OnBattleMapType = -1;
        // Passes the last stage as target and turns the film flag on when the chapter has fewer
        // than one star or the guide always shows films.
        StartCoroutine(UIManager.PlayerNet.DoStoryFight(TargetID, MapID, false, (NowMapStar < (int) NL2DEnumInfo.MAPSTAR.MAPSTAR_ONE || UIManager.GuideUI.SetAlwaysShowFilm > 0)));
    }

    /// <summary>
    /// Runs the same reload and checks as GoFight, then starts DoSweep.
    /// </summary>
    public virtual void GoSweep(GameObject button) {
        FreshData();
        if(!UIManager.PlayerPackData.CheckLeadrship(false)) {
            UIManager.InfoUI.ShowInfo(InfoText.GetInfo().INFOTEXT_DEFAULT_ERROR_LEADERSHIP);
            return;
        }

        if(UIManager.CheckBattleEmpty(true)) {
            return;
        }

        StartCoroutine(DoSweep());
    }

    /// <summary>
    /// Sends a sweep of the chapter with stage index -1, waits for the reply, shows the wipe reward
    /// and fade on success, and always clears OnRequest at the end.
    /// </summary>
    public virtual IEnumerator DoSweep() {
        UIManager.OnBattleMapID = MapID;
        UIManager.OnBattleNodeID = -1;
        UIManager.OnBattleMapType = -1;
        // Yielding on the nested coroutine holds this method until the request finishes, so the
        // reply state below is already set.
        yield return StartCoroutine(UIManager.PlayerNet.DoStoryFight(TargetID, MapID, true, false));
        if(UIManager.PlayerNet.GetPackStat(true) == PackStatEnum.PACK_STAT_SUCCESS) {
            var storyActionRd = (int) UIManager.PlayerNet.SaveCmdStat[(int) NL2DEnumInfo.STORYSTATINDEXORDER.STORYSTATINDEXORDER_ACTION];
            // The reward shows only when the action value in the reply is non-negative.
            if (storyActionRd >= 0) UIManager.RewardUI.ShowWipeReward(MapID);

            StartCoroutine(UIManager.WaitingUI.ShowStat((int) NL2DEnumInfo.WAITINGCONTROLLTYPE.WAITINGCONTROLLTYPE_FADE));
        }
        UIManager.PlayerNet.OnRequest = false;
    }

    /// <summary>
    /// Plays the whole chapter film (segment -1) and does nothing when no chapter has been set
    /// (negative MapID).
    /// </summary>
    public virtual void GoTitleFilm(GameObject button) {
        if(MapID < 0) {
            return;
        }
        UIManager.FilmUI.ShowFilm(MapID, -1, false);
    }

    /// <summary>
    /// Matches the pressed button to a test button by GameObject name. The lone button plays the
    /// whole film. The first button of pair fid plays segment fid - 1 with flag false, and the
    /// second plays it with flag true.
    /// </summary>
    public virtual void GoTestFilm(GameObject button) {
        if(FilmTestButton[0].Button && button.gameObject.name == FilmTestButton[0].Button.gameObject.name) {
            UIManager.FilmUI.ShowFilm(MapID, -1, false);
        } else {
            // The loop stops at the first name that matches.
            for(int fid = 1; fid <= FilmTestNodeNum; fid++) {
                int nid = 1 + (fid - 1) * 2;

                UIButton testButton = FilmTestButton[nid].Button;
                if(testButton && button.gameObject.name == testButton.gameObject.name) {
                    UIManager.FilmUI.ShowFilm(MapID, fid - 1, false);
                    break;
                }

                testButton = FilmTestButton[nid + 1].Button;
                if(testButton && button.gameObject.name == testButton.gameObject.name) {
                    UIManager.FilmUI.ShowFilm(MapID, fid - 1, true);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Opens the position screen for this screen, with GoArea as its back action.
    /// </summary>
    public virtual void OpenPosition(GameObject button) {
        UIManager.PositionUI.SetData(true, this, GoArea);
        UIManager.ShowUI("PositionUI", true);
    }

    public virtual void Empty(GameObject button) {
        return;
    }

    /// <summary>
    /// Binds the main screen buttons. It needs the button objects that SetObject creates, so Start
    /// calls it second.
    /// </summary>
    void BindEvent() {
        if(FightButton != null) {
            FightButton.InitButton(GoFight);
        }
        if(InfoButton != null) {
            InfoButton.InitButton(OpenNowInfo);
        }
        if(BossButton != null) {
            BossButton.InitButton(OpenTitle);
        }
        if(PositionButton != null) {
            PositionButton.InitButton(OpenPosition);
        }
        if(InfoBackButton != null) {
            InfoBackButton.InitButton(InfoBack);
        }
        if(InfoFightButton != null) {
            InfoFightButton.InitButton(GoFight);
        }
    }

    /// <summary>
    /// Showing this screen also hides the "DownUI" screen; hiding it leaves that screen unchanged.
    /// </summary>
    public override void ShowUI(bool active) {
        InitUI();
        if(active) UIManager.ShowUI("DownUI", false);
        CheckUI(active);
    }

    /// <summary>
    /// Builds the widgets first and then binds handlers, because BindEvent skips any button that is
    /// still null.
    /// </summary>
    public override void Start() {
        SetObject();
        BindEvent();
    }
}
