/*
 * Shows a status message in a panel found as a top-level object and hides it when its button is
 * pressed; ShowUI goes through the base CheckUI coroutine.
 */
using System;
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
		if ( this.UIManager == null ) this.UIManager = GameObject.Find( "Data Logic Root" ).GetComponent<NL2DBaseUIManager>();
		if ( this.UIObject == null ) this.UIObject = this.UIManager.FindTopObject( this.UIObjectName);
		// The panel is shown while its parts are looked up, then hidden at the end.
		this.ShowUI( true );
		string uiname = "Info UI Panel/";
		this.PanelName = uiname;
		if ( this.PanelObject == null ) this.PanelObject = this.UIManager.FindUIObject( this.UIObject, uiname);
		if ( this.StatLabel == null ) this.StatLabel = ( UILabel )this.UIManager.FindUIComponent( this.UIObject, uiname + "Stat Label", "UILabel");
		if ( this.OkeyButton == null ) this.OkeyButton = new NL2DButtonUI( this.UIManager, this.UIObject, uiname + "Back Tex");
		this.ShowUI( false );
	}

	public virtual void  ShowInfo ( string info ){
		this.InitUI();
		this.ShowUI( true );
		// Concatenating with String.Empty turns a null message into an empty label.
		this.StatLabel.text = String.Empty + info;
	}

	public virtual void  OnPress ( GameObject button ){
		this.ShowUI( false );
	}

	/// <summary>
	/// Must run after SetObject, which creates the button; pressing the button hides the panel.
	/// </summary>
	private void  BindEvent (){
		if ( this.OkeyButton != null ){
			this.OkeyButton.InitButton( this.OnPress );
		}
	}

	public override void  ShowUI ( bool active ){
		this.StartCoroutine( this.CheckUI( active, false ));
	}

	public override void  Start (){
		this.SetObject();
		this.BindEvent();
	}
}
