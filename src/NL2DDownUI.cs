using System;

[Serializable]
public class NL2DDownUI : NL2DBaseUI
{
	[NonSerialized]
	public NL2DButtonUI WorldButton;

	public override void StartUI()
	{
		WorldButton = new NL2DButtonUI(null, UIObject, "World Btn");
		// Finds the button's parts, its "New" marker among them.
		WorldButton.InitButton(null);
	}

	public override void ShowUI(bool active)
	{
		InitUI();
		if (PanelObject == null)
			PanelObject = UIObject;
		CheckUI(active);
	}
}
