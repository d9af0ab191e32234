using System;
using UnityEngine;

[Serializable]
public class NL2DTopUI : NL2DBaseUI
{
	public delegate void TopUIBackEvent(GameObject button);

	[NonSerialized]
	public NL2DButtonUI BackButton;
	// Where the back button sits for screens without a "Top Back Position" anchor.
	[NonSerialized]
	public Vector3 BackButtonPosition;
	[NonSerialized]
	public bool TopFade;
	[NonSerialized]
	public UILabel LevelLabel;
	[NonSerialized]
	public UILabel VipLabel;
	[NonSerialized]
	public GameObject FadeObject;

	public override void StartUI()
	{
		BackButton = new NL2DButtonUI(null, UIObject, "Back Btn");
		BackButtonPosition = BackButton.Button.transform.localPosition;
		LevelLabel = UIObject.transform.Find("Level Label").GetComponent<UILabel>();
		VipLabel = UIObject.transform.Find("Vip Label").GetComponent<UILabel>();
		FadeObject = UIObject.transform.Find("Fade").gameObject;
	}

	public virtual void SetPlayerData(UnityScript.Lang.Array personData)
	{
		InitUI();
		// The manager's layout of PersonDataArr: [7] level, [4] vip.
		LevelLabel.text = "" + personData[7];
		VipLabel.text = "" + personData[4];
	}

	// Returns false when the screen has no anchor: the button then goes back to its own place.
	public virtual bool SetBackPosition(bool noAnchor, Vector3 pos)
	{
		InitUI();
		BackButton.Button.transform.localPosition = noAnchor ? BackButtonPosition : pos;
		return !noAnchor;
	}

	public virtual void SetFade(bool fade)
	{
		InitUI();
		TopFade = fade;
		FadeObject.SetActive(fade);
	}

	public override void ShowUI(bool active)
	{
		InitUI();
		if (PanelObject == null)
			PanelObject = UIObject;
		CheckUI(active);
	}
}
