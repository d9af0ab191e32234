/*
 * Tracks whether any opened map still lacks a play record. FreshData rebuilds each area's list of
 * opened maps. It then sets NewEvent when any of those maps has no record.
 */
using System;
using Array = UnityScript.Lang.Array;

[Serializable]
public class NL2DWorldGlobalUI : NL2DBaseUI
{
	// True while an opened map has not been played yet.
	[NonSerialized]
	public bool NewEvent;

	public virtual void FreshData()
	{
		PackData pdata = UIManager.PlayerPackData;
		pdata.FreshAreaMapArr();
		// Reset first, so the flag reflects only the current records.
		NewEvent = false;
		for (int a = 0; a < pdata.AreaMapArr.length; a++)
		{
			Array open = (Array)pdata.AreaMapArr[a];
			for (int i = 0; i < open.length; i++)
				if (pdata.GetRecordData((int)open[i]) == null)
					NewEvent = true;
		}
	}

	public override void ShowUI(bool active)
	{
		InitUI();
		if (PanelObject == null)
			PanelObject = UIObject;
		CheckUI(active);
	}
}
