/*
 * Exit screen with nothing beyond the shared ShowUI panel fallback.
 */
using System;

[Serializable]
public class NL2DExitUI : NL2DBaseUI
{
	public override void ShowUI(bool active)
	{
		InitUI();
		if (PanelObject == null)
			PanelObject = UIObject;
		CheckUI(active);
	}
}
