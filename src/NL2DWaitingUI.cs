using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class NL2DWaitingUI : NL2DBaseUI
{
	// 0 none (fading out), 1 waiting for a reply, 2 the request failed.
	[NonSerialized]
	public int NowStat = 0;
	public float FadeTime = 0.5f;
	[NonSerialized]
	public GameObject WaitingObject;
	[NonSerialized]
	public GameObject ErrorObject;

	public override void StartUI()
	{
		WaitingObject = UIObject.transform.Find("Waiting Tex").gameObject;
		ErrorObject = UIObject.transform.Find("Error Tex").gameObject;
	}

	public virtual bool CheckShow()
	{
		return UIObject.activeSelf;
	}

	public virtual IEnumerator ShowStat(int stat)
	{
		InitUI();
		// A fade already under way is not restarted.
		if (stat == 0 && NowStat == 0)
			yield break;
		NowStat = stat;
		WaitingObject.SetActive(stat == 1);
		ErrorObject.SetActive(stat == 2);
		if (stat > 0)
		{
			ShowUI(true);
			yield break;
		}
		UIManager.CastTweeners(UIObject);
		yield return new WaitForSeconds(FadeTime);
		// A new state during the fade keeps the screen.
		if (NowStat == 0)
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
