/*
 * Battle reward panel that fills its labels from the net layer's last reward array. StartUI finds
 * the map, money, exp and card labels and binds the close button to DoClose. Refresh shows the
 * reward of UIManager.OnBattleMapID only while Prepare is set. ShowWipeReward shows a given map's
 * reward without that check. Both paths reach ShowReward, which writes the labels and then opens
 * the panel.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class NL2DRewardUI : NL2DBaseUI
{
	// Set when a story fight is accepted: the battle's reward is shown once the battle ends.
	[NonSerialized]
	public bool Prepare;
	[NonSerialized]
	public UILabel MapLabel;
	[NonSerialized]
	public UILabel MoneyLabel;
	[NonSerialized]
	public UILabel ExpLabel;
	[NonSerialized]
	public UILabel CardLabel;
	[NonSerialized]
	public NL2DButtonUI CloseButton;

	public override void StartUI()
	{
		MapLabel = UIObject.transform.Find("Map Label").GetComponent<UILabel>();
		MoneyLabel = UIObject.transform.Find("Money Label").GetComponent<UILabel>();
		ExpLabel = UIObject.transform.Find("Exp Label").GetComponent<UILabel>();
		CardLabel = UIObject.transform.Find("Card Label").GetComponent<UILabel>();
		CloseButton = new NL2DButtonUI(null, UIObject, "Close Btn");
		CloseButton.InitButton(DoClose);
	}

	public override void Refresh()
	{
		InitUI();
		if (!Prepare)
			return;
		// Cleared before showing, so a later Refresh does not show the same reward again.
		Prepare = false;
		ShowReward(UIManager.OnBattleMapID);
	}

	public virtual void ShowWipeReward(int mapID)
	{
		InitUI();
		ShowReward(mapID);
	}

	// PackNet.RewardArr: [money, exp, Array of the card type ids won].
	public virtual void ShowReward(int mapID)
	{
		PackData pdata = UIManager.PlayerPackData;
		Array reward = UIManager.PlayerNet.RewardArr;
		MapLabel.text = pdata.GetMapInfo(mapID).Name;
		MoneyLabel.text = InfoText.GetInfo().INFOTEXT_MAP_NAME_NODEINFOMONEY + reward[0];
		ExpLabel.text = InfoText.GetInfo().INFOTEXT_MAP_NAME_NODEINFOEXP + reward[1];
		string cards = string.Empty;
		Array cardArr = (Array)reward[2];
		for (int i = 0; i < cardArr.length; i++)
		{
			// Names are joined by single spaces, so two card ids give "A B" with no trailing
			// space.
			cards += (i > 0 ? " " : "") + pdata.CardInfoManager.GetCardTypeIDData((int)cardArr[i]).Name;
		}
		CardLabel.text = cards;
		ShowUI(true);
	}

	public virtual void DoClose(GameObject button)
	{
		ShowUI(false);
	}

	public override void ShowUI(bool active)
	{
		InitUI();
		if (PanelObject == null)
			PanelObject = UIObject;
		CheckUI(active);
	}
}
