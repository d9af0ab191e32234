using System;

[Serializable]
public class NL2DSkillPackUI : NL2DBaseUI
{
	// The pack lists the player's skills in the shared list screen.
	public virtual void SetData()
	{
		InitUI();
		UIManager.ListUI.SetListUI("SKILL", "PACKLIST", UIManager.GetCardStackNum(), -1, -1, -1, -1);
	}

	public override void ShowUI(bool active)
	{
		InitUI();
		if (PanelObject == null)
			PanelObject = UIObject;
		CheckUI(active);
	}
}
