using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class NL2DHelpUI : NL2DBaseUI
{

	public string UIObjectName  = "Help UI";
	[NonSerialized]
	public NL2DButtonUI CloseButton;
	[NonSerialized]
	public GameObject[] HelpUIObjectArr;
	/// <summary>
	/// Children are named "Help UI 00" to "Help UI 09", then "Help UI 10" onwards without the zero.
	/// </summary>
	public int MaxHelpUINum  = 20;

	private void  SetObject (){
		if ( (UnityEngine.Object)this.UIManager == (UnityEngine.Object)null ) this.UIManager = GameObject.Find( "Data Logic Root" ).GetComponent<NL2DBaseUIManager>();
		if ( (UnityEngine.Object)this.UIObject == (UnityEngine.Object)null ) this.UIObject = this.UIManager.FindUIObject( this.UIObject, this.UIObjectName);
		this.ShowUI( (bool)( true ));
		string _p0 = "Help Panel/";
		this.PanelName = _p0;
		if ( (UnityEngine.Object)this.PanelObject == (UnityEngine.Object)null ) this.PanelObject = this.UIManager.FindUIObject( this.UIObject, _p0);
		if ( this.CloseButton == null ) this.CloseButton = new NL2DButtonUI( this.UIManager, this.UIObject, _p0 + "Close Btn");
		this.CloseButton.InitButton( this.DoClose );
		string _p4 = _p0 + "Content/";
		int i = 0;
		this.HelpUIObjectArr = new GameObject[this.MaxHelpUINum];
		i = 0;
		while ( i < this.MaxHelpUINum ){
			if ( i < 10 ) this.HelpUIObjectArr[i] = this.UIManager.FindUIObject( this.UIObject, _p4 + "Help UI 0" + i);
			else this.HelpUIObjectArr[i] = this.UIManager.FindUIObject( this.UIObject, _p4 + "Help UI " + i);
			i++;
		}
		// Starts with all pages hidden and the guide layer shown.
		this.DoClose( null);
		return ;
	}

	/// <summary>
	/// Returns false for an index out of range or a missing page, and leaves everything unchanged;
	/// the caller only marks the page seen on true.
	/// </summary>
	public virtual bool  ShowHelp ( int iid ){
		this.InitUI();
		bool _p0;
		if ( iid < 0 || iid >= this.MaxHelpUINum ) _p0 = false;
		else if ( (UnityEngine.Object)this.HelpUIObjectArr[iid] == (UnityEngine.Object)null ) _p0 = false;
		else  {
			this.HelpUIObjectArr[iid].SetActive( (bool)( true ));
			// The guide layer is hidden while a help page is open and shown again by DoClose.
			this.UIManager.GuideUI.ShowUI( (bool)( false ));
			this.CloseButton.SetShow( (bool)( true ));
			_p0 = true;
		}
		bool check = _p0;
		return check;
	}

	public virtual void  DoClose ( GameObject button ){
		// Checked for null because DoClose also runs during setup, before the guide may exist.
		if ( (bool)( (UnityEngine.Object)this.UIManager ) && (bool)( (UnityEngine.Object)this.UIManager.GuideUI ) ) this.UIManager.GuideUI.ShowUI( (bool)( true ));
		this.CloseButton.SetShow( (bool)( false ));
		int i = 0;
		while ( i < this.MaxHelpUINum ){
			if ( (bool)( (UnityEngine.Object)this.HelpUIObjectArr[i] ) ) this.HelpUIObjectArr[i].SetActive( (bool)( false ));
			i++;
		}
		return ;
	}

	public override void  ShowUI ( bool active ){
		this.InitUI();
		this.UIObject.SetActive( (bool)( active ));
		return ;
	}

	public override void  Start (){
		NL2DHelpUI _p0 = this;
		_p0.SetObject();
		return ;
	}
}
