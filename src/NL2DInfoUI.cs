using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class NL2DInfoUI : NL2DBaseUI
{

	public string UIObjectName  = "Info UI";
	[NonSerialized]
	public UILabel StatLabel;
	[NonSerialized]
	public NL2DButtonUI OkeyButton;

	private void  SetObject (){
		if ( (UnityEngine.Object)this.UIManager == (UnityEngine.Object)null ) this.UIManager = GameObject.Find( "Data Logic Root" ).GetComponent<NL2DBaseUIManager>();
		// Found as a top-level object, not under a parent like the other layers.
		if ( (UnityEngine.Object)this.UIObject == (UnityEngine.Object)null ) this.UIObject = this.UIManager.FindTopObject( this.UIObjectName);
		this.ShowUI( (bool)( true ));
		string _p0 = "Info UI Panel/";
		this.PanelName = _p0;
		if ( (UnityEngine.Object)this.PanelObject == (UnityEngine.Object)null ) this.PanelObject = this.UIManager.FindUIObject( this.UIObject, _p0);
		if ( (UnityEngine.Object)this.StatLabel == (UnityEngine.Object)null ) this.StatLabel = ( UILabel )this.UIManager.FindUIComponent( this.UIObject, _p0 + "Stat Label", "UILabel");
		if ( this.OkeyButton == null ) this.OkeyButton = new NL2DButtonUI( this.UIManager, this.UIObject, _p0 + "Back Tex");
		// Shown for the lookups above, then hidden until ShowInfo is called.
		this.ShowUI( (bool)( false ));
		return ;
	}

	public virtual void  ShowInfo ( string info ){
		this.InitUI();
		this.ShowUI( (bool)( true ));
		string _p0 = String.Empty;
		// Concatenating onto an empty string turns a null info into empty text.
		string _p1 = _p0 + info;
		this.StatLabel.text = _p1;
		return ;
	}

	public virtual void  OnPress ( GameObject button ){
		this.ShowUI( (bool)( false ));
		return ;
	}

	private void  BindEvent (){
		if ( this.OkeyButton != null ){
			this.OkeyButton.InitButton( this.OnPress );
		}
		return ;
	}

	public override void  ShowUI ( bool active ){
		// Showing and hiding go through a coroutine, so the change may not be visible right after
		// this call returns.
		this.StartCoroutine( this.CheckUI( active, false ));
		return ;
	}

	public override void  Start (){
		NL2DInfoUI _p0 = this;
		_p0.SetObject();
		// Runs after SetObject because it needs the button that SetObject creates.
		_p0.BindEvent();
		return ;
	}
}
