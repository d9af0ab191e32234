/*
 * Drives the in-game guide. It reads and writes the sound settings kept in guide server flags, and
 * it plays an opening preface of pictures or text pages. It also checks which screen the player is
 * on, so the guide can show a focus marker and a one-time help page. Start builds every widget
 * reference in SetObject. The preface advances through NextPreface, started from ShowPreface, the
 * content button or the option buttons. Screen changes enter through FreshFlagShow, which passes
 * the active UI to CheckFlagUI, while SetFocus places the marker from a FlagSet entry.
 */
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using System;

[Serializable]
public class NL2DGuideUI : NL2DBaseUI
{

	public string UIObjectName  = "Guide UI";
	[NonSerialized]
	public GameObject FocusObject;
	[NonSerialized]
	public UITexture FocusTex;
	[NonSerialized]
	public GameObject HeadObject;
	[NonSerialized]
	public GameObject InfoObject;
	[NonSerialized]
	public UILabel InfoLabel;
	[NonSerialized]
	public GameObject ContentObject;
	[NonSerialized]
	public NL2DButtonUI ContentButton;
	[NonSerialized]
	public UITexture ContentBackTex;
	[NonSerialized]
	public TweenAlpha ContentBackTween;
	[NonSerialized]
	public UILabel ContentShowLabel;
	[NonSerialized]
	public TweenAlpha ContentShowTween;
	[NonSerialized]
	public NL2DButtonUI[] OptionButton;
	[NonSerialized]
	public TweenAlpha[] OptionTween;
	[NonSerialized]
	public UILabel[] OptionLabel;
	/// <summary>
	/// Index of the preface page on screen; ShowPreface sets it to -1 so the first NextPreface
	/// increments it to 0.
	/// </summary>
	public int NowShowTitleNum;
	/// <summary>
	/// Number of option slots; SetObject looks up widgets named "Option Label 0" followed by 1 to
	/// MaxOptionNum, so a value above 9 gives names like "Option Label 010".
	/// </summary>
	public int MaxOptionNum  = 4;
	/// <summary>
	/// Seconds of each fade wait in NextPreface; a picture page waits twice, 2.4 s at the default.
	/// </summary>
	public float FadeTime  = 1.2f;
	/// <summary>
	/// True while NextPreface is fading, so further clicks are dropped until the page has settled.
	/// </summary>
	public bool OnShowNext;
	[NonSerialized]
	public NL2DButtonUI FreshButton;
	public Guide GameGuide;
	/// <summary>
	/// Set by SetFocus once a marker has been placed.
	/// </summary>
	public bool OnActive;
	/// <summary>
	/// Volumes as stored in the guide flags, where 0 is full volume and 10 is silent (see
	/// ApplyAllSet).
	/// </summary>
	public int SetVoiceVolume;
	public int SetMusicVolume;
	public int SetEffectVolume;
	public int SetAlwaysShowFilm;
	/// <summary>
	/// Screens the guide tracks; a screen's index here is both its help page number and its offset
	/// from UIFlagStartNum.
	/// </summary>
	public NL2DBaseUI[] UseUIArr;
	/// <summary>
	/// Last screen, stat and level checked by CheckFlagUI; null and -1 mean nothing has been
	/// checked yet.
	/// </summary>
	public NL2DBaseUI OnFocusUI;
	public int OnFocusStat  = -1;
	public int OnFocusLevel  = -1;
	/// <summary>
	/// True only while CheckFlagUI is inside GameGuide.CheckFlagDone; FreshFlagShow returns early
	/// during that window, so it is not re-entered.
	/// </summary>
	private bool OnCheckDone;

	/// <summary>
	/// Reads four consecutive flags starting at SetFlagStartNum, in the order music, effect, voice,
	/// always-show-film; SaveAllSet writes the same slots in the same order.
	/// </summary>
	public virtual void  GetAllSet (){
		int flagStart = GameGuide.SetFlagStartNum;
		SetMusicVolume = GameGuide.GetUserServerFlag( flagStart );
		SetEffectVolume = GameGuide.GetUserServerFlag( flagStart + 1 );
		SetVoiceVolume = GameGuide.GetUserServerFlag( flagStart + 2 );
		SetAlwaysShowFilm = GameGuide.GetUserServerFlag( flagStart + 3 );
	}

	public virtual void  ApplyAllSet (){
		if (UIManager.Sound){
			// Stored values are inverted into a 0..1 volume: a flag of 0 gives 1.0, 3 gives 0.7
			// and 10 gives 0.0.
			float ApplyValue = ( 10 - SetMusicVolume ) / 10f;
			UIManager.Sound.SetMusicVolume( ApplyValue );
			ApplyValue = ( 10 - SetEffectVolume ) / 10f;
			UIManager.Sound.SetEffectVolume( ApplyValue );
			ApplyValue = ( 10 - SetVoiceVolume ) / 10f;
			UIManager.Sound.SetVoiceVolume( ApplyValue );
		}
	}

	public virtual void  SaveAllSet (){
		int flagStart = GameGuide.SetFlagStartNum;
		GameGuide.SetUserServerFlag( flagStart, SetMusicVolume );
		GameGuide.SetUserServerFlag( flagStart + 1, SetEffectVolume );
		GameGuide.SetUserServerFlag( flagStart + 2, SetVoiceVolume );
		GameGuide.SetUserServerFlag( flagStart + 3, SetAlwaysShowFilm );
		// Persists the flags only after all four are written.
		GameGuide.SaveGuideData();
	}

	public virtual void  FreshFlagShow (){
		this.FreshFlagShow( false );
	}

	/// <summary>
	/// A true fresh clears the remembered screen, so CheckFlagUI cannot skip the next check as a
	/// repeat.
	/// </summary>
	public virtual void  FreshFlagShow ( bool fresh ){
		this.InitUI();
		if ( fresh ){
			this.OnFocusUI = null;
			this.OnFocusStat = -1;
			this.OnFocusLevel = -1;
		}
		// Skipped with no manager, or while a CheckFlagDone call from CheckFlagUI is running.
		if ( !this.UIManager ||  OnCheckDone ) return ;
		NL2DBaseUI nowui = UIManager.GetActiveUI();
		if ( !nowui ) return ;
		this.CheckFlagUI( nowui);
	}

	public virtual void  CheckFlagUI ( NL2DBaseUI ui ){
		if ( this.GameGuide == null ) return ;
		int nowstat = ui.GetStat();
		// A change of the player level (PersonDataArr[7]) re-evaluates the guide flags.
		int nowlevel = RuntimeServices.UnboxInt32( this.UIManager.PlayerNet.PersonDataArr[ 7 ] );
		int i = 0;
		int uicount = this.UseUIArr.Length;
		// Nothing to do when the same screen, stat and player level were already checked.
		if ( ui != null && this.OnFocusUI != null && ui == this.OnFocusUI && nowstat == this.OnFocusStat && nowlevel == this.OnFocusLevel ) return ;
		i = 0;
		// First pass: when a tracked screen at index i has flag UIFlagStartNum + i still clear,
		// help page i is shown. The flag is set and saved only if ShowHelp reports a page. With
		// UIFlagStartNum 10, the screen at index 2 uses flag 12 and page 2.
		while ( i < uicount ){
			if ( this.UseUIArr[ i ] == ui ){
				int flagid = i + this.GameGuide.UIFlagStartNum;
				if ( !this.GameGuide.CheckUserServerFlag( flagid ) && this.UIManager.HelpUI.ShowHelp( i ) ){
					this.GameGuide.SetUserServerFlag( flagid, 1 );
					this.GameGuide.SaveGuideData();
				}
				break;
			}
			i++;
		}
		// Compared before OnFocusLevel is overwritten; on a level change, ProcFlag runs once with
		// -1, -1 and true before the per-screen check.
		bool levelchanged = this.OnFocusLevel != nowlevel;
		this.OnFocusUI = ui;
		this.OnFocusStat = nowstat;
		this.OnFocusLevel = nowlevel;
		if ( levelchanged ) this.GameGuide.ProcFlag( -1, -1, true );
		i = 0;
		// Second pass: for a tracked screen, CheckFlagDone runs with the OnCheckDone guard raised.
		// The focus marker is then shown when ProcFlag returns true, and otherwise left as it was.
		while ( i < uicount ){
			if ( this.UseUIArr[ i ] == ui ){
				this.OnCheckDone = true;
				this.GameGuide.CheckFlagDone( i, nowstat, -i, null );
				this.OnCheckDone = false;
				if ( this.GameGuide.ProcFlag( i, nowstat, false ) ) this.FocusObject.SetActive( true );
				return ;
			}
			i++;
		}
		// Screens not in UseUIArr hide the focus marker.
		this.FocusObject.SetActive( false );
	}

	/// <summary>
	/// Copies only x and y from the FlagSet arrays at index id, keeping each object's z. The head
	/// is shown only when UseHeadArr[id] is true, and the info box only when InfoArr[id] is not the
	/// empty string.
	/// </summary>
	public virtual void  SetFocus ( FlagSet fset, int id ){
		Vector3 pos = this.FocusTex.transform.localPosition;
		pos.x = fset.PosArr[ id ].x;
		pos.y = fset.PosArr[ id ].y;
		this.FocusTex.transform.localPosition = pos;
		if ( fset.UseHeadArr[ id ] ){
			this.HeadObject.SetActive( true );
			pos = this.HeadObject.transform.localPosition;
			pos.x = fset.HeadPosArr[ id ].x;
			pos.y = fset.HeadPosArr[ id ].y;
			this.HeadObject.transform.localPosition = pos;
		}
		else {
			this.HeadObject.SetActive( false );
		}
		if ( fset.InfoArr[ id ] != String.Empty ){
			this.InfoObject.SetActive( true );
			pos = this.InfoObject.transform.localPosition;
			pos.x = fset.InfoPosArr[ id ].x;
			pos.y = fset.InfoPosArr[ id ].y;
			this.InfoObject.transform.localPosition = pos;
			this.InfoLabel.text = fset.InfoArr[ id ];
		}
		else {
			this.InfoObject.SetActive( false );
		}
		this.OnActive = true;
	}

	public virtual void  SetNoFocus (){
		this.InitUI();
		this.FocusObject.SetActive( false );
	}

	private void  SetObject (){
		// Finds the manager on the object named "Data Logic Root" when none is assigned; every
		// lookup below goes through it.
		if ( this.UIManager == null ) this.UIManager = GameObject.Find( "Data Logic Root" ).GetComponent<NL2DBaseUIManager>();
		if ( this.UIObject == null ) this.UIObject = this.UIManager.FindUIObject( this.UIObject, this.UIObjectName);
		this.ShowUI( true );
		// Each lookup below keeps a reference that is already assigned, except the option arrays,
		// which are rebuilt on every call.
		string uiname = "Guide Panel/";
		this.PanelName = uiname;
		if ( this.PanelObject == null ) this.PanelObject = this.UIManager.FindUIObject( this.UIObject, uiname);
		string contentname = uiname + "Content/";
		if ( this.ContentObject == null ) this.ContentObject = this.UIManager.FindUIObject( this.UIObject, contentname);
		if ( this.ContentButton == null ) this.ContentButton = new NL2DButtonUI( this.UIManager, this.UIObject, contentname + "Back Tex");
		// Clicking the content background advances the preface.
		this.ContentButton.InitButton( this.GoPrefaceNext );
		if ( this.ContentBackTex == null ) this.ContentBackTex = ( UITexture )this.UIManager.FindUIComponent( this.UIObject, contentname + "Back Tex", "UITexture");
		if ( this.ContentBackTex ) this.ContentBackTween = this.ContentBackTex.gameObject.GetComponent<TweenAlpha>();
		if ( this.ContentShowLabel == null ) this.ContentShowLabel = ( UILabel )this.UIManager.FindUIComponent( this.UIObject, contentname + "Info Label", "UILabel");
		if ( this.ContentShowLabel ) this.ContentShowTween = this.ContentShowLabel.gameObject.GetComponent<TweenAlpha>();
		// Option slot k (0-based) uses the widget "Option Label 0" + (k + 1), so slot 0 is "Option
		// Label 01"; each option button also advances the preface through OnOption.
		this.OptionButton = new NL2DButtonUI[this.MaxOptionNum];
		this.OptionLabel = new UILabel[this.MaxOptionNum];
		this.OptionTween = new TweenAlpha[this.MaxOptionNum];
		int i = 1;
		while ( i <= this.MaxOptionNum ){
			this.OptionButton[ i - 1] = new NL2DButtonUI( this.UIManager, this.UIObject, contentname + "Option Label 0" + i);
			this.OptionLabel[ i - 1] = ( UILabel )this.UIManager.FindUIComponent( this.UIObject, contentname + "Option Label 0" + i, "UILabel");
			if ( this.OptionButton[ i - 1] != null ){
				this.OptionButton[ i - 1].InitButton( this.OnOption );
			}
			if ( this.OptionLabel[ i - 1] ) this.OptionTween[ i - 1] = this.OptionLabel[ i - 1].gameObject.GetComponent<TweenAlpha>();
			i++;
		}
		// The content stays hidden until ShowPreface.
		this.ContentObject.SetActive( false );
		if ( this.FreshButton == null ) this.FreshButton = new NL2DButtonUI( this.UIManager, this.UIObject, uiname + "Fresh Btn");
		this.FreshButton.InitButton( this.GoFresh );
		string focusname = uiname + "Focus/";
		if ( this.FocusObject == null ) this.FocusObject = this.UIManager.FindUIObject( this.UIObject, focusname);
		if ( this.FocusTex == null ) this.FocusTex = ( UITexture )this.UIManager.FindUIComponent( this.UIObject, focusname + "Focus Tex", "UITexture");
		if ( this.HeadObject == null ) this.HeadObject = this.UIManager.FindUIObject( this.UIObject, focusname + "Head Tex");
		if ( this.InfoObject == null ) this.InfoObject = this.UIManager.FindUIObject( this.UIObject, focusname + "Info Tex");
		if ( this.InfoLabel == null ) this.InfoLabel = ( UILabel )this.UIManager.FindUIComponent( this.UIObject, focusname + "Info Tex/Info Label", "UILabel");
		// Passes a null texture to the content background, then hides the focus marker and its
		// head and info parts until they are needed.
		this.UIManager.SetCompValue( null, null, "Texture2D", this.ContentBackTex, "UITexture", true, true );
		this.FocusObject.SetActive( false );
		this.HeadObject.SetActive( false );
		this.InfoObject.SetActive( false );
	}

	public virtual void  OnOption ( GameObject button ){
		this.StartCoroutine( this.NextPreface() );
	}

	/// <summary>
	/// True when there is no guide, or when flags 0 and 1 are both set; flag 0 clear, or flag 0 set
	/// with flag 1 clear, gives false.
	/// </summary>
	public virtual bool  CheckTitle (){
		bool check;
		if ( this.GameGuide == null ) check = true;
		else  {
			bool FlagAlready = this.GameGuide.CheckUserServerFlag( 0);
			bool FlagWatched = this.GameGuide.CheckUserServerFlag( 1);
			if ( !FlagAlready ) check = false;
			else if ( !FlagWatched && FlagAlready ) check = false;
			else check = true;
		}
		return check;
	}

	public virtual void  ShowPreface (){
		this.ContentObject.SetActive( true );
		// Music 0 plays during the preface; NextPreface switches to music 1 after the last page.
		this.UIManager.Sound.CastTypeMusic( 0, false );
		this.NowShowTitleNum = -1;
		this.StartCoroutine( this.NextPreface() );
	}

	/// <summary>
	/// Advances one preface page. With UseTitlePic, pages are pictures from TitlePicArr; otherwise
	/// they are text pages from TitleDataArr, counted by OnUseTitleDataNum. Passing the last page
	/// hides the content and marks flag 0 done through CheckFlagDone.
	/// </summary>
	public virtual IEnumerator  NextPreface (){
		// A click during a fade is dropped without advancing NowShowTitleNum.
		if ( this.OnShowNext ) yield break;
		this.NowShowTitleNum++;
		if ( this.GameGuide.UseTitlePic ){
			this.GameGuide.PrepareTitleData();
			if ( this.NowShowTitleNum > 0 && this.NowShowTitleNum >= this.GameGuide.TitlePicArr.Length ){
				// After the last picture, the background texture is cleared and the picture data
				// is released.
				this.ContentObject.SetActive( false );
				if ( this.GameGuide == null ) yield break;
				this.GameGuide.CheckFlagDone( 0, -1, 0, null );
				this.UIManager.Sound.CastTypeMusic( 1, false );
				this.UIManager.SetCompValue( null, null, "Texture2D", this.ContentBackTex, "UITexture", true, true );
				this.GameGuide.ReleaseTitleData();
				yield break;
			}
			// Fade out, swap the picture, fade in; with FadeTime 1.2, one click takes 2.4 s before
			// another is accepted.
			this.OnShowNext = true;
			this.ContentBackTween.Play( false );
			yield return new WaitForSeconds( this.FadeTime );
			if ( this.NowShowTitleNum < 0 ) this.NowShowTitleNum = 0;
			if ( this.ContentBackTex ) this.UIManager.SetCompValue( null, this.GameGuide.TitlePicArr[ this.NowShowTitleNum ], "Texture2D", this.ContentBackTex, "UITexture", true );
			this.ContentBackTween.Play( true );
			yield return new WaitForSeconds( this.FadeTime );
			this.OnShowNext = false;
			yield break;
		}
		if ( this.NowShowTitleNum >= this.GameGuide.OnUseTitleDataNum ){
			this.ContentObject.SetActive( false );
			if ( this.GameGuide == null ) yield break;
			this.GameGuide.CheckFlagDone( 0, -1, 0, null );
			this.UIManager.Sound.CastTypeMusic( 1, false );
			yield break;
		}
		this.OnShowNext = true;
		int i = 0;
		// Page 0 clears the texts at once; later pages first fade the old text and options out and
		// wait FadeTime.
		if ( this.NowShowTitleNum == 0 ){
			this.ContentShowLabel.text = String.Empty;
			for ( i = 0; i < this.MaxOptionNum; i++ ){
				if ( this.OptionLabel[ i ] ) this.OptionLabel[ i ].text = String.Empty;
			}
		}
		else {
			if ( this.ContentShowTween ) this.ContentShowTween.Play( false );
			for ( i = 0; i < this.MaxOptionNum; i++ ){
				if ( this.OptionTween[ i ] ) this.OptionTween[ i ].Play( false );
			}
			yield return new WaitForSeconds( this.FadeTime );
		}
		TitleData data = this.GameGuide.TitleDataArr[ this.NowShowTitleNum ];
		// Only pages of Type 1 show the option widgets.
		bool optionshow = data.Type == 1;
		i = 0;
		while ( i < this.MaxOptionNum ){
			if ( this.OptionLabel[ i ] ) this.OptionLabel[ i ].gameObject.SetActive( optionshow );
			if ( this.OptionButton[ i ] != null ) this.OptionButton[ i ].SetShow( optionshow );
			if ( this.OptionTween[ i ] && optionshow ) this.OptionTween[ i ].Play( true );
			i++;
		}
		if ( this.ContentShowTween ) this.ContentShowTween.Play( true );
		this.ContentShowLabel.text = data.Info;
		i = 0;
		while ( i < this.MaxOptionNum ){
			// An empty option string leaves its label text unchanged and hides its button.
			if ( this.OptionLabel[ i ] && !String.IsNullOrEmpty( data.Options[ i ] ) ) this.OptionLabel[ i ].text = data.Options[ i ];
			if ( data.Options[ i ] == String.Empty ) this.OptionButton[ i ].SetShow( false );
			i++;
		}
		// The final wait keeps OnShowNext set until the fade-in has had FadeTime to run.
		yield return new WaitForSeconds( this.FadeTime );
		this.OnShowNext = false;
	}

	public virtual void  GoPrefaceNext ( GameObject btn ){
		this.StartCoroutine( this.NextPreface() );
	}

	/// <summary>
	/// Calls ReinitAllFlag on the guide; does nothing without a guide.
	/// </summary>
	public virtual void  GoFresh ( GameObject btn ){
		if ( this.GameGuide == null ) return ;
		this.GameGuide.ReinitAllFlag();
		MonoBehaviour.print("reset all flag");
	}

	public override void  ShowUI ( bool active ){
		this.InitUI();
		this.UIObject.SetActive( active );
	}

	public override void  Start (){
		this.SetObject();
	}
}
