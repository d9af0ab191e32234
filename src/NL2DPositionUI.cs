using System;
using UnityEngine;

[Serializable]
public class NL2DPositionUI : NL2DBaseUI
{
	// The caller's back handler, run after this screen closes.
	[NonSerialized]
	public NL2DTopUI.TopUIBackEvent BackFunc;

	// bindBack puts GoBack on the top bar's back button.
	public virtual void SetData(bool bindBack, NL2DBaseUI lastUI, NL2DTopUI.TopUIBackEvent backFunc)
	{
		InitUI();
		BackFunc = backFunc;
		if (bindBack)
			UIManager.BindBackBtn(this, GoBack);
	}

	public virtual void GoBack(GameObject button)
	{
		UIManager.ShowUI("PositionUI", false);
		if (BackFunc != null)
			BackFunc(button);
	}

	public override void ShowUI(bool active)
	{
		InitUI();
		if (PanelObject == null)
			PanelObject = UIObject;
		CheckUI(active);
	}
}
