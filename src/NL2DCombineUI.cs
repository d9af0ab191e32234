/*
 * Combine screen: finds a recipe in CombineDataInfo.CombineDataList by the card it yields and
 * writes its name and content to the two labels looked up in StartUI.
 */
using System;
using UnityEngine;

[Serializable]
public class NL2DCombineUI : NL2DBaseUI
{
	public CombineDataInfo CombineInfoData;
	[NonSerialized]
	public UILabel NameLabel;
	[NonSerialized]
	public UILabel ContentLabel;

	public override void StartUI()
	{
		NameLabel = UIObject.transform.Find("Name Label").GetComponent<UILabel>();
		ContentLabel = UIObject.transform.Find("Content Label").GetComponent<UILabel>();
	}

	// Whether a recipe makes card id; its recipe is shown when asked.
	public virtual bool FindCard(int id, bool show)
	{
		InitUI();
		for (int i = 0; i < CombineInfoData.CombineDataList.length; i++)
		{
			CombineInfo info = (CombineInfo)CombineInfoData.CombineDataList[i];
			// The first list entry whose CardBackInfoID equals id wins, so later recipes for the
			// same card are never reached.
			if (info.CardBackInfoID != id)
				continue;
			if (show)
			{
				NameLabel.text = info.Name;
				ContentLabel.text = info.Content;
				// The labels are filled before the screen is shown, so it opens with the found
				// recipe.
				UIManager.ShowUI("CombineUI", true);
			}
			return true;
		}
		return false;
	}

	public override void ShowUI(bool active)
	{
		InitUI();
		if (PanelObject == null)
			PanelObject = UIObject;
		CheckUI(active);
	}
}
