using System;

[Serializable]
public class NL2DMainPageUI : NL2DBaseUI
{
	[NonSerialized]
	public NL2DButtonUI TaskButton;
	[NonSerialized]
	public NL2DButtonUI GambleButton;
	[NonSerialized]
	public NL2DButtonUI MailButton;

	public override void StartUI()
	{
		// InitButton finds each button's parts, its "New" marker among them.
		TaskButton = new NL2DButtonUI(null, UIObject, "Task Btn");
		TaskButton.InitButton(null);
		GambleButton = new NL2DButtonUI(null, UIObject, "Gamble Btn");
		GambleButton.InitButton(null);
		MailButton = new NL2DButtonUI(null, UIObject, "Mail Btn");
		MailButton.InitButton(null);
	}

	// Sets the page's new-markers from the screens they lead to.
	public virtual void SetData()
	{
		InitUI();
		UIManager.CheckUINew("ALL");
	}

	public override void ShowUI(bool active)
	{
		InitUI();
		if (PanelObject == null)
			PanelObject = UIObject;
		CheckUI(active);
	}
}
