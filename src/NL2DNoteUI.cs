/*
 * Note screen: SetData joins the given notes into one label, and the close button hides the screen
 * through DoClose.
 */
using System;
using UnityEngine;

[Serializable]
public class NL2DNoteUI : NL2DBaseUI
{
	[NonSerialized]
	public UILabel NoteLabel;
	[NonSerialized]
	public NL2DButtonUI CloseButton;

	public override void StartUI()
	{
		NoteLabel = UIObject.transform.Find("Note Label").GetComponent<UILabel>();
		CloseButton = new NL2DButtonUI(null, UIObject, "Close Btn");
		// DoClose calls ShowUI(false), so pressing the button hides the note screen.
		CloseButton.InitButton(DoClose);
	}

	// Each note is [id, title, text]; one line a note.
	public virtual void SetData(UnityScript.Lang.Array infoArr)
	{
		InitUI();
		string text = string.Empty;
		for (int i = 0; i < infoArr.length; i++)
		{
			UnityScript.Lang.Array note = (UnityScript.Lang.Array)infoArr[i];
			// Each note is written as title, full-width colon, text; for example,
			// [[1,"A","x"],[2,"B","y"]] gives "A：x", a newline, then "B：y". An empty array leaves
			// the label empty.
			text += (i > 0 ? "\n" : "") + note[1] + "：" + note[2];
		}
		NoteLabel.text = text;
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
