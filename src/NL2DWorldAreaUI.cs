using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class NL2DWorldAreaUI : NL2DBaseUI
{
	public int MapButtonNumMax = 4;
	[NonSerialized]
	public NL2DButtonUI[] MapButton;
	[NonSerialized]
	public int AreaID = 0;
	// Rights sub id of the maps listed (-1 plain story maps).
	[NonSerialized]
	public int TypeID = -1;
	// Map id on each button.
	[NonSerialized]
	public int[] MapIDArr;

	public override void StartUI()
	{
		MapButton = new NL2DButtonUI[MapButtonNumMax];
		MapIDArr = new int[MapButtonNumMax];
		for (int i = 1; i <= MapButtonNumMax; i++)
		{
			MapButton[i - 1] = new NL2DButtonUI(null, UIObject, "Map Btn 0" + i);
			MapButton[i - 1].InitButton(GoMap);
		}
	}

	public virtual void SetData(int areaID, int typeID)
	{
		AreaID = areaID;
		TypeID = typeID;
		Refresh();
	}

	// Lists the area's opened maps of TypeID, in level order, one a button.
	public override void Refresh()
	{
		InitUI();
		PackData pdata = UIManager.PlayerPackData;
		pdata.FreshAreaMapArr();
		Array open = (Array)pdata.AreaMapArr[AreaID];
		int n = 0;
		for (int i = 0; i < open.length && n < MapButtonNumMax; i++)
		{
			MapContent map = pdata.GetMapInfo((int)open[i]);
			if (map.TypeID != TypeID)
				continue;
			MapIDArr[n] = map.ID;
			MapButton[n].SetLabel(map.Name);
			MapButton[n].SetShow(true);
			n++;
		}
		for (; n < MapButtonNumMax; n++)
			MapButton[n].SetShow(false);
	}

	public virtual void GoMap(GameObject button)
	{
		int mapID = MapIDArr[int.Parse(button.name.Substring(8)) - 1];
		// A map the rights refuse (SetData false) leaves this screen up with the message.
		if (!UIManager.WorldMapUI.SetData(AreaID, mapID))
			return;
		UIManager.ShowUI("WorldAreaUI", false);
		UIManager.ShowUI("WorldMapUI", true);
	}

	public override void ShowUI(bool active)
	{
		InitUI();
		if (PanelObject == null)
			PanelObject = UIObject;
		CheckUI(active);
	}
}
