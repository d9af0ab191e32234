using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using System;

/// <summary>
/// Guide overlay for one screen: plays the intro story pages, highlights elements for new players,
/// opens each help page once, and keeps the sound settings in saved player flags.
/// </summary>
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
	public int NowShowTitleNum;
	public int MaxOptionNum  = 4;
	public float FadeTime  = 1.2f;
	public bool OnShowNext;
	[NonSerialized]
	public NL2DButtonUI FreshButton;
	public Guide GameGuide;
	public bool OnActive;
	public int SetVoiceVolume;
	public int SetMusicVolume;
	public int SetEffectVolume;
	public int SetAlwaysShowFilm;
	public NL2DBaseUI[] UseUIArr;
	public NL2DBaseUI OnFocusUI;
	public int OnFocusStat  = -1;
	public int OnFocusLevel  = -1;
	private bool OnCheckDone;

	public virtual void  GetAllSet (){
		// Four consecutive flags from SetFlagStartNum hold music, effect, voice and the
		// always-show-film setting, in that order; SaveAllSet writes them back in the same order.
		int _p0 = 0 + GameGuide.SetFlagStartNum;
		SetMusicVolume = GameGuide.GetUserServerFlag( _p0 + 0 );
		SetEffectVolume = GameGuide.GetUserServerFlag( _p0 + 1 );
		SetVoiceVolume = GameGuide.GetUserServerFlag( _p0 + 2 );
		SetAlwaysShowFilm = GameGuide.GetUserServerFlag( _p0 + 3 );
		return ;
	}

	public virtual void  ApplyAllSet (){
		// Skipped when no sound component exists, so the stored values stay unapplied until a
		// later call.
		if ((bool)( (UnityEngine.Object)UIManager.Sound )){
			double _p0 = 1.0;
			// The stored value counts down from full volume: a flag of 0 gives 1.0, a flag of 3
			// gives (10 - 3) / 10 = 0.7, and a flag of 10 gives 0.
			int _p1 = 10 - SetMusicVolume;
			float _p2 = Convert.ToSingle( _p0 * _p1 );
			double _p3 = 10f;
			float _p4 = Convert.ToSingle( _p2 / _p3 );
			float ApplyValue = _p4;
			UIManager.Sound.SetMusicVolume( ApplyValue );
			double _p5 = 1.0;
			int _p6 = 10 - SetEffectVolume;
			float _p7 = Convert.ToSingle( _p5 * _p6 );
			double _p8 = 10f;
			float _p9 = Convert.ToSingle( _p7 / _p8 );
			ApplyValue = _p9;
			UIManager.Sound.SetEffectVolume( ApplyValue );
			double _p10 = 1.0;
			int _p11 = 10 - SetVoiceVolume;
			float _p12 = Convert.ToSingle( _p10 * _p11 );
			double _p13 = 10f;
			float _p14 = Convert.ToSingle( _p12 / _p13 );
			ApplyValue = _p14;
			UIManager.Sound.SetVoiceVolume( ApplyValue );
		}
		return ;
	}

	public virtual void  SaveAllSet (){
		int _p0 = 0 + GameGuide.SetFlagStartNum;
		GameGuide.SetUserServerFlag( _p0 + 0, SetMusicVolume );
		GameGuide.SetUserServerFlag( _p0 + 1, SetEffectVolume );
		GameGuide.SetUserServerFlag( _p0 + 2, SetVoiceVolume );
		GameGuide.SetUserServerFlag( _p0 + 3, SetAlwaysShowFilm );
		// Flags are changed first and saved together in one call.
		GameGuide.SaveGuideData();
		return ;
	}

	public virtual void  FreshFlagShow (){
		this.FreshFlagShow( false);
		return ;
	}

	/// <summary>
	/// With fresh set, the remembered screen, state and level are cleared, so the next check runs
	/// again even on the same screen.
	/// </summary>
	public virtual void  FreshFlagShow ( bool fresh ){
		this.InitUI();
		if ( fresh ){
			this.OnFocusUI = null;
			this.OnFocusStat = -1;
			this.OnFocusLevel = -1;
		}
		// OnCheckDone is true while CheckFlagDone runs, so a refresh it triggers does not start a
		// second, nested check.
		if ( !(bool)( (UnityEngine.Object)this.UIManager ) ||  OnCheckDone ) return ;
		NL2DBaseUI _p0 = UIManager.GetActiveUI();
		NL2DBaseUI nowui = _p0;
		if ( !(bool)( (UnityEngine.Object)nowui ) ) return ;
		this.CheckFlagUI( nowui);
		return ;
	}

	public virtual void  CheckFlagUI ( NL2DBaseUI ui ){
		if ( (UnityEngine.Object)this.GameGuide == (UnityEngine.Object)null ) return ;
		int nowstat = ui.GetStat();
		// A change of the player level (PersonDataArr[7]) re-evaluates the guide flags.
		int nowlevel = RuntimeServices.UnboxInt32( this.UIManager.PlayerNet.PersonDataArr[ 7 ] );
		int i = 0;
		int uicount = this.UseUIArr.Length;
		// Nothing to do when the screen, its state and the level all match the last check.
		if ( (UnityEngine.Object)ui != (UnityEngine.Object)null && (UnityEngine.Object)this.OnFocusUI != (UnityEngine.Object)null && (UnityEngine.Object)ui == (UnityEngine.Object)this.OnFocusUI && nowstat == this.OnFocusStat && nowlevel == this.OnFocusLevel ) return ;
		i = 0;
		while ( i < uicount ){
			if ( (UnityEngine.Object)this.UseUIArr[ i ] == (UnityEngine.Object)ui ){
				// Help flags start at UIFlagStartNum, one per entry of UseUIArr, so the order of
				// that array fixes which flag each screen uses.
				int flagid = i + this.GameGuide.UIFlagStartNum;
				// The help page opens only if this screen's flag is unset and ShowHelp succeeds;
				// the flag is set only after a successful show, so a missing page is tried again
				// next time.
				if ( !this.GameGuide.CheckUserServerFlag( flagid ) && this.UIManager.HelpUI.ShowHelp( i ) ){
					this.GameGuide.SetUserServerFlag( flagid, 1 );
					this.GameGuide.SaveGuideData();
				}
				break;
			}
			i++;
		}
		// Read before the remembered level is overwritten below.
		bool levelchanged = this.OnFocusLevel != nowlevel;
		this.OnFocusUI = ui;
		this.OnFocusStat = nowstat;
		this.OnFocusLevel = nowlevel;
		if ( levelchanged ) this.GameGuide.ProcFlag( -1, -1, true );
		i = 0;
		while ( i < uicount ){
			if ( (UnityEngine.Object)this.UseUIArr[ i ] == (UnityEngine.Object)ui ){
				// Guards against re-entry into this check through FreshFlagShow while flags are
				// processed.
				this.OnCheckDone = true;
				this.GameGuide.CheckFlagDone( i, nowstat, -i, null );
				this.OnCheckDone = false;
				if ( this.GameGuide.ProcFlag( i, nowstat, false ) ) this.FocusObject.SetActive( true );
				return ;
			}
			i++;
		}
		// Screens not listed in UseUIArr never show the focus highlight.
		this.FocusObject.SetActive( false );
		return ;
	}

	public virtual void  SetFocus ( FlagSet fset, int id ){
		// PosArr, UseHeadArr, InfoArr, HeadPosArr and InfoPosArr are all read with the same id, so
		// each needs an entry at it.
		float SetX = fset.PosArr[ id ].x;
		Vector3 _p0 = ((Component)this.FocusTex).transform.localPosition;
		_p0.x = SetX;
		((Component)this.FocusTex).transform.localPosition = _p0;
		float SetY = fset.PosArr[ id ].y;
		Vector3 _p1 = ((Component)this.FocusTex).transform.localPosition;
		_p1.y = SetY;
		((Component)this.FocusTex).transform.localPosition = _p1;
		if ( fset.UseHeadArr[ id ] ){
			this.HeadObject.SetActive( (bool)( true ));
			float SetHeadX = fset.HeadPosArr[ id ].x;
			Vector3 _p2 = this.HeadObject.transform.localPosition;
			_p2.x = SetHeadX;
			this.HeadObject.transform.localPosition = _p2;
			float SetHeadY = fset.HeadPosArr[ id ].y;
			Vector3 _p3 = this.HeadObject.transform.localPosition;
			_p3.y = SetHeadY;
			this.HeadObject.transform.localPosition = _p3;
		}
		else {
			this.HeadObject.SetActive( (bool)( false ));
		}
		// An empty info text hides the info box and leaves the previous label text in place.
		if ( fset.InfoArr[ id ] != String.Empty ){
			this.InfoObject.SetActive( (bool)( true ));
			float SetInfoX = fset.InfoPosArr[ id ].x;
			Vector3 _p4 = this.InfoObject.transform.localPosition;
			_p4.x = SetInfoX;
			this.InfoObject.transform.localPosition = _p4;
			float SetInfoY = fset.InfoPosArr[ id ].y;
			Vector3 _p5 = this.InfoObject.transform.localPosition;
			_p5.y = SetInfoY;
			this.InfoObject.transform.localPosition = _p5;
			this.InfoLabel.text = fset.InfoArr[ id ];
		}
		else {
			this.InfoObject.SetActive( (bool)( false ));
		}
		this.OnActive = (bool)( true );
		return ;
	}

	public virtual void  SetNoFocus (){
		this.InitUI();
		this.FocusObject.SetActive( (bool)( false ));
		return ;
	}

	private void  SetObject (){
		if ( (UnityEngine.Object)this.UIManager == (UnityEngine.Object)null ) this.UIManager = GameObject.Find( "Data Logic Root" ).GetComponent<NL2DBaseUIManager>();
		if ( (UnityEngine.Object)this.UIObject == (UnityEngine.Object)null ) this.UIObject = this.UIManager.FindUIObject( this.UIObject, this.UIObjectName);
		this.ShowUI( (bool)( true ));
		string _p0 = "Guide Panel/";
		this.PanelName = _p0;
		if ( (UnityEngine.Object)this.PanelObject == (UnityEngine.Object)null ) this.PanelObject = this.UIManager.FindUIObject( this.UIObject, _p0);
		string _p2 = _p0 + "Content/";
		if ( (UnityEngine.Object)this.ContentObject == (UnityEngine.Object)null ) this.ContentObject = this.UIManager.FindUIObject( this.UIObject, _p2);
		// Button wrappers are created only once, but their handlers are bound again on every call.
		if ( this.ContentButton == null ) this.ContentButton = new NL2DButtonUI( this.UIManager, this.UIObject, _p2 + "Back Tex");
		this.ContentButton.InitButton( this.GoPrefaceNext );
		if ( (UnityEngine.Object)this.ContentBackTex == (UnityEngine.Object)null ) this.ContentBackTex = ( UITexture )this.UIManager.FindUIComponent( this.UIObject, _p2 + "Back Tex", "UITexture");
		if ( (bool)( (UnityEngine.Object)this.ContentBackTex ) ) this.ContentBackTween = ((Component)this.ContentBackTex).gameObject.GetComponent<TweenAlpha>();
		if ( (UnityEngine.Object)this.ContentShowLabel == (UnityEngine.Object)null ) this.ContentShowLabel = ( UILabel )this.UIManager.FindUIComponent( this.UIObject, _p2 + "Info Label", "UILabel");
		if ( (bool)( (UnityEngine.Object)this.ContentShowLabel ) ) this.ContentShowTween = ((Component)this.ContentShowLabel).gameObject.GetComponent<TweenAlpha>();
		// Option arrays are rebuilt with MaxOptionNum entries each time; children are named
		// "Option Label 01" onwards, so this naming holds only up to 9 options.
		this.OptionButton = new NL2DButtonUI[this.MaxOptionNum];
		this.OptionLabel = new UILabel[this.MaxOptionNum];
		this.OptionTween = new TweenAlpha[this.MaxOptionNum];
		int i = 1;
		while ( i <= this.MaxOptionNum ){
			this.OptionButton[ i - 1] = new NL2DButtonUI( this.UIManager, this.UIObject, _p2 + "Option Label 0" + i);
			this.OptionLabel[ i - 1] = ( UILabel )this.UIManager.FindUIComponent( this.UIObject, _p2 + "Option Label 0" + i, "UILabel");
			if ( this.OptionButton[ i - 1] != null ){
				this.OptionButton[ i - 1].InitButton( this.OnOption );
			}
			if ( (bool)( (UnityEngine.Object)this.OptionLabel[ i - 1] ) ) this.OptionTween[ i - 1] = ((Component)this.OptionLabel[ i - 1]).gameObject.GetComponent<TweenAlpha>();
			i++;
		}
		this.ContentObject.SetActive( (bool)( false ));
		if ( this.FreshButton == null ) this.FreshButton = new NL2DButtonUI( this.UIManager, this.UIObject, _p0 + "Fresh Btn");
		this.FreshButton.InitButton( this.GoFresh );
		string _p12 = _p0 + "Focus/";
		if ( (UnityEngine.Object)this.FocusObject == (UnityEngine.Object)null ) this.FocusObject = this.UIManager.FindUIObject( this.UIObject, _p12);
		if ( (UnityEngine.Object)this.FocusTex == (UnityEngine.Object)null ) this.FocusTex = ( UITexture )this.UIManager.FindUIComponent( this.UIObject, _p12 + "Focus Tex", "UITexture");
		if ( (UnityEngine.Object)this.HeadObject == (UnityEngine.Object)null ) this.HeadObject = this.UIManager.FindUIObject( this.UIObject, _p12 + "Head Tex");
		if ( (UnityEngine.Object)this.InfoObject == (UnityEngine.Object)null ) this.InfoObject = this.UIManager.FindUIObject( this.UIObject, _p12 + "Info Tex");
		if ( (UnityEngine.Object)this.InfoLabel == (UnityEngine.Object)null ) this.InfoLabel = ( UILabel )this.UIManager.FindUIComponent( this.UIObject, _p12 + "Info Tex/Info Label", "UILabel");
		// Clears the content background texture at start-up.
		this.UIManager.SetCompValue( null, null, "Texture2D", this.ContentBackTex, "UITexture", (bool)( true ), (bool)( true ));
		this.FocusObject.SetActive( (bool)( false ));
		this.HeadObject.SetActive( (bool)( false ));
		this.InfoObject.SetActive( (bool)( false ));
		return ;
	}

	public virtual void  OnOption ( GameObject button ){
		this.StartCoroutine( this.NextPreface() );
		return ;
	}

	/// <summary>
	/// The title intro is due (false) until flag 0 and flag 1 are both set; with no guide it is
	/// treated as done.
	/// </summary>
	public virtual bool  CheckTitle (){
		bool _p1;
		if ( (UnityEngine.Object)this.GameGuide == (UnityEngine.Object)null ) _p1 = true;
		else  {
			bool FlagAlready = this.GameGuide.CheckUserServerFlag( 0);
			bool FlagWatched = this.GameGuide.CheckUserServerFlag( 1);
			if ( !FlagAlready ) _p1 = false;
			else if ( !FlagWatched && FlagAlready ) _p1 = false;
			else _p1 = true;
		}
		bool checkboolvalue = _p1;
		return checkboolvalue;
	}

	public virtual void  ShowPreface (){
		this.ContentObject.SetActive( (bool)( true ));
		this.UIManager.Sound.CastTypeMusic( 0, (bool)( false ));
		// Set to -1 because NextPreface increments before it shows, so the first page is index 0.
		this.NowShowTitleNum = -1;
		this.StartCoroutine( this.NextPreface() );
		return ;
	}

	public virtual IEnumerator  NextPreface (){
		// Clicks during a fade are ignored; OnShowNext stays true until the fade-in wait ends.
		if ( this.OnShowNext ) yield break;
		this.NowShowTitleNum++;
		if ( this.GameGuide.UseTitlePic ){
			this.GameGuide.PrepareTitleData();
			// Past the last picture the intro ends: flag 0 is marked done, music type 1 starts,
			// and the texture and title data are released.
			if ( this.NowShowTitleNum > 0 && this.NowShowTitleNum >= this.GameGuide.TitlePicArr.Length ){
				this.ContentObject.SetActive( false );
				if ( (UnityEngine.Object)this.GameGuide == (UnityEngine.Object)null ) yield break;
				this.GameGuide.CheckFlagDone( 0, -1, 0, null );
				this.UIManager.Sound.CastTypeMusic( 1, false );
				this.UIManager.SetCompValue( null, null, "Texture2D", this.ContentBackTex, "UITexture", true, true );
				this.GameGuide.ReleaseTitleData();
				yield break;
			}
			this.OnShowNext = true;
			this.ContentBackTween.Play( false );
			yield return new WaitForSeconds( this.FadeTime );
			if ( this.NowShowTitleNum < 0 ) this.NowShowTitleNum = 0;
			// TitlePicArr must hold an entry at NowShowTitleNum here, since the bound check above
			// lets index 0 through even when the array is empty.
			if ( (bool)( (UnityEngine.Object)this.ContentBackTex ) ) this.UIManager.SetCompValue( null, this.GameGuide.TitlePicArr[ this.NowShowTitleNum ], "Texture2D", this.ContentBackTex, "UITexture", true );
			this.ContentBackTween.Play( true );
			yield return new WaitForSeconds( this.FadeTime );
			this.OnShowNext = false;
			yield break;
		}
		if ( this.NowShowTitleNum >= this.GameGuide.OnUseTitleDataNum ){
			this.ContentObject.SetActive( false );
			if ( (UnityEngine.Object)this.GameGuide == (UnityEngine.Object)null ) yield break;
			this.GameGuide.CheckFlagDone( 0, -1, 0, null );
			this.UIManager.Sound.CastTypeMusic( 1, false );
			yield break;
		}
		this.OnShowNext = true;
		int i = 0;
		// The first page clears the old text at once; later pages fade the old text out before the
		// new one is set.
		if ( this.NowShowTitleNum == 0 ){
			this.ContentShowLabel.text = String.Empty;
			for ( i = 0; i < this.MaxOptionNum; i++ ){
				if ( (bool)( (UnityEngine.Object)this.OptionLabel[ i ] ) ) this.OptionLabel[ i ].text = String.Empty;
			}
		}
		else {
			if ( (bool)( (UnityEngine.Object)this.ContentShowTween ) ) this.ContentShowTween.Play( false );
			for ( i = 0; i < this.MaxOptionNum; i++ ){
				if ( (bool)( (UnityEngine.Object)this.OptionTween[ i ] ) ) this.OptionTween[ i ].Play( false );
			}
			yield return new WaitForSeconds( this.FadeTime );
		}
		TitleData data = this.GameGuide.TitleDataArr[ this.NowShowTitleNum ];
		// Answer options are shown only for pages of Type 1.
		bool optionshow = data.Type == 1;
		i = 0;
		while ( i < this.MaxOptionNum ){
			if ( (bool)( (UnityEngine.Object)this.OptionLabel[ i ] ) ) ((Component)this.OptionLabel[ i ]).gameObject.SetActive( optionshow );
			if ( this.OptionButton[ i ] != null ) this.OptionButton[ i ].SetShow( optionshow );
			if ( (bool)( (UnityEngine.Object)this.OptionTween[ i ] ) && optionshow ) this.OptionTween[ i ].Play( true );
			i++;
		}
		if ( (bool)( (UnityEngine.Object)this.ContentShowTween ) ) this.ContentShowTween.Play( true );
		this.ContentShowLabel.text = data.Info;
		i = 0;
		while ( i < this.MaxOptionNum ){
			// Options needs at least MaxOptionNum entries; an empty entry hides its button and
			// keeps the label's old text.
			if ( (bool)( (UnityEngine.Object)this.OptionLabel[ i ] ) && !String.IsNullOrEmpty( data.Options[ i ] ) ) this.OptionLabel[ i ].text = data.Options[ i ];
			if ( data.Options[ i ] == String.Empty ) this.OptionButton[ i ].SetShow( false );
			i++;
		}
		yield return new WaitForSeconds( this.FadeTime );
		this.OnShowNext = false;
	}

	public virtual void  GoPrefaceNext ( GameObject btn ){
		this.StartCoroutine( this.NextPreface() );
		return ;
	}

	public virtual void  GoFresh ( GameObject btn ){
		if ( (UnityEngine.Object)this.GameGuide == (UnityEngine.Object)null ) return ;
		this.GameGuide.ReinitAllFlag();
		// Clears every guide flag, so intro and help pages play again.
		MonoBehaviour.print("reset all flag");
		return ;
	}

	public override void  ShowUI ( bool active ){
		this.InitUI();
		this.UIObject.SetActive( (bool)( active ));
		return ;
	}

	public override void  Start (){
		NL2DGuideUI _p0 = this;
		_p0.SetObject();
		return ;
	}
}
