using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class NL2DCardBookUI : NL2DBaseUI
{
	// The card shown when a card is found.
	public string CardInfoName = "CardBook UI/Card Info";
	[NonSerialized]
	public NL2DCardInfo CardInfo;

	// The book holds the player's cards: whether one is of card type id, shown on the book when asked.
	public virtual bool FindCard(int id, bool show)
	{
		InitUI();
		Array cards = UIManager.PlayerNet.CardArr;
		for (int i = 0; i < cards.length; i++)
		{
			Array card = (Array)cards[i];
			if ((int)card[2] != id)
				continue;
			if (show)
			{
				UIManager.ShowUI("CardBookUI", true);
				if (CardInfo == null)
					CardInfo = new NL2DCardInfo(UIManager, UIObject, CardInfoName, 0);
				CardInfo.SetData(new Array(new object[] { card, UIManager.PlayerPackData.CardInfoManager.GetCardTypeIDData(id), -1 }), UIManager, "CARD", true);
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
