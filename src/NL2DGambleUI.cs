using System;

[Serializable]
public class NL2DGambleUI : NL2DBaseUI
{
	public GambleDataInfo GambleInfo;
	// True when an offer has a free draw (FreeCounter names its counter; no draw is made yet).
	[NonSerialized]
	public bool NewEvent;

	public virtual void FreshData()
	{
		NewEvent = false;
		for (int i = 0; i < GambleInfo.GambleItemNumArr.length; i++)
			if (GambleInfo.GambleItemContentArr[(int)GambleInfo.GambleItemNumArr[i]].FreeCounter > 0)
				NewEvent = true;
	}

	public override void ShowUI(bool active)
	{
		InitUI();
		if (PanelObject == null)
			PanelObject = UIObject;
		CheckUI(active);
	}
}
