/*
 * Holds a fixed set of help pages and shows one over the guide. ShowHelp activates a page, hides
 * the guide UI and shows the close button. DoClose hides every page and the close button, then
 * shows the guide UI again. SetObject finds the pages once in Start and closes them all.
 */
using System;
using UnityEngine;

[Serializable]
public class NL2DHelpUI : NL2DBaseUI
{

	public string UIObjectName  = "Help UI";
	[NonSerialized]
	public NL2DButtonUI CloseButton;
	[NonSerialized]
	public GameObject[] HelpUIObjectArr;
	public int MaxHelpUINum  = 20;

	private void  SetObject (){
		if ( this.UIManager == null ) this.UIManager = GameObject.Find( "Data Logic Root" ).GetComponent<NL2DBaseUIManager>();
		if ( this.UIObject == null ) this.UIObject = this.UIManager.FindUIObject( this.UIObject, this.UIObjectName);
		this.ShowUI( true );
		string uiname = "Help Panel/";
		this.PanelName = uiname;
		if ( this.PanelObject == null ) this.PanelObject = this.UIManager.FindUIObject( this.UIObject, uiname);
		if ( this.CloseButton == null ) this.CloseButton = new NL2DButtonUI( this.UIManager, this.UIObject, uiname + "Close Btn");
		this.CloseButton.InitButton( this.DoClose );
		string contentname = uiname + "Content/";
		int i = 0;
		this.HelpUIObjectArr = new GameObject[this.MaxHelpUINum];
		i = 0;
		// Page names are padded to two digits: index 3 is "Help UI 03" and index 12 is "Help UI
		// 12".
		while ( i < this.MaxHelpUINum ){
			if ( i < 10 ) this.HelpUIObjectArr[i] = this.UIManager.FindUIObject( this.UIObject, contentname + "Help UI 0" + i);
			else this.HelpUIObjectArr[i] = this.UIManager.FindUIObject( this.UIObject, contentname + "Help UI " + i);
			i++;
		}
		// Starts with every page hidden and the guide UI shown.
		this.DoClose( null);
	}

	/// <summary>
	/// Returns false, changing nothing, for an id outside 0 to MaxHelpUINum - 1 or for a page that
	/// was not found; NL2DGuideUI then sets no flag for it. Pages already open are not hidden.
	/// </summary>
	public virtual bool  ShowHelp ( int iid ){
		this.InitUI();
		bool check;
		if ( iid < 0 || iid >= this.MaxHelpUINum ) check = false;
		else if ( this.HelpUIObjectArr[iid] == null ) check = false;
		else  {
			this.HelpUIObjectArr[iid].SetActive( true );
			this.UIManager.GuideUI.ShowUI( false );
			this.CloseButton.SetShow( true );
			check = true;
		}
		return check;
	}

	public virtual void  DoClose ( GameObject button ){
		if ( this.UIManager && this.UIManager.GuideUI ) this.UIManager.GuideUI.ShowUI( true );
		this.CloseButton.SetShow( false );
		int i = 0;
		while ( i < this.MaxHelpUINum ){
			if ( this.HelpUIObjectArr[i] ) this.HelpUIObjectArr[i].SetActive( false );
			i++;
		}
	}

	public override void  ShowUI ( bool active ){
		this.InitUI();
		this.UIObject.SetActive( active );
	}

	public override void  Start (){
		this.SetObject();
	}
}
