/*
 * Shop screen; ShowUI falls back to its root object as the panel.
 */
using System;

[Serializable]
public class NL2DShopUI : NL2DBaseUI
{
	public override void ShowUI(bool active)
	{
		InitUI();
		if (PanelObject == null)
			PanelObject = UIObject;
		CheckUI(active);
	}
}
