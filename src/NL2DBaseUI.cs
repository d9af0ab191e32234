/*
 * Base component for a UI screen that shows or hides its UIObject and reports each change to a
 * shared NL2DBaseUIManager. CheckUI starts a coroutine that toggles the object, registers the
 * screen and finds its top back position on the first pass, then notifies the manager, moves the
 * top UI's back button on activation and informs the guide UI. InitUI runs StartUI once per
 * instance.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

using System;

[System.Serializable]
public class NL2DBaseUI : MonoBehaviour {

	public NL2DBaseUIManager UIManager;

	public GameObject UIObject;
	public bool CommonUI = true;

	[System.NonSerialized]
	public GameObject PanelObject;

	[System.NonSerialized]
	public UIPanel Panel;

	public string PanelName;

	bool ToFade;
	bool LastTopFade;
	bool SetLast;
	Vector3 LastTopBackPosition;
	/// <summary>
	/// 0 means the lookup has not run yet, 1 means a Top Back Position object was found and its
	/// position saved, and -1 means none was found.
	/// </summary>
	int SetTopBack = 0;
	Vector3 SetTopBackPosition;

	[System.NonSerialized]
	public bool Inited;

	public bool Started;

	public virtual void Refresh()
	{
	}

	public virtual int GetStat()
	{
		return 0;
	}

	public virtual void FreshTopBack()
	{
		if (UIManager && UIManager.TopUI && UIManager.TopUI.BackButton != null && UIManager.BaseClass && UIManager.BaseClass.GUIActive && !UIManager.BaseClass.GUIInit) {
			LastTopBackPosition = UIManager.TopUI.BackButton.Button.gameObject.transform.localPosition;

			SetLast = UIManager.TopUI.SetBackPosition(SetTopBack == -1 ,SetTopBackPosition);
			if (!SetLast)
				LastTopBackPosition = UIManager.TopUI.BackButtonPosition;
		}
	}

	public virtual void CheckUI(bool active)
	{
		// The overload with checkui true also notifies the manager and moves the back button.
		StartCoroutine(CheckUI(active, true));
	}

	public virtual void ShowUI(bool active)
	{
		if(UIObject)
			UIObject.SetActive(active);
	}

	public virtual IEnumerator CheckUI(bool active, bool checkui)
	{
		if(UIObject && UIManager)
		{
			UIToggle toggle = UIObject.GetComponent<UIToggle>();
			if (toggle)
			{ 
				if(active || !UIManager.UseToggleMode)
				{
					UIObject.SetActive(active);
					ToFade = false;
				}

				// In toggle mode the hide waits ToggleTime, and a later activation clears ToFade
				// so the pending hide is skipped.
				if(!active && UIManager.UseToggleMode)
				{
					ToFade = true;
					yield return new WaitForSeconds(UIManager.ToggleTime);
					if(ToFade)
						UIObject.SetActive(false);
				}

				if(active)
					toggle.value = true;
			}
			else
				UIObject.SetActive(active);
		}

		// Runs only until SetTopBack leaves 0, so the screen joins CommonUIList once.
		if(UIManager && (SetTopBack == 0) )
		{
			if(CommonUI)
				UIManager.CommonUIList.push(this);

			GameObject obj = UIManager.FindUIObject(UIObject,PanelName + "Position/Top Back Position");
			if(obj)
			{
				SetTopBackPosition = obj.transform.localPosition;
				SetTopBack = 1;
			}
			else
				SetTopBack = -1;
		}

		if (PanelObject && Panel == null)
			Panel = PanelObject.GetComponent<UIPanel>();

		if(UIManager)
		{
			if(checkui)
			{
				// LastTopFade is recorded only on activation, so a hide passes the value saved
				// when the screen was shown.
				if (active && UIManager.TopUI)
					LastTopFade = UIManager.TopUI.TopFade;

				UIManager.CheckUI(this, active, LastTopFade);

				if(UIManager && UIManager.TopUI && UIManager.TopUI.BackButton != null && UIManager.BaseClass && UIManager.BaseClass.GUIActive && !UIManager.BaseClass.GUIInit)
				if(active)
				{
					LastTopBackPosition = UIManager.TopUI.BackButton.Button.gameObject.transform.localPosition;
					
					// The first argument is true when no Top Back Position was found.
					SetLast = UIManager.TopUI.SetBackPosition(SetTopBack == -1, SetTopBackPosition);
					if (!SetLast)
						LastTopBackPosition = UIManager.TopUI.BackButtonPosition;
				}
				else
					SetLast = false;
			}
		}

	if(CommonUI) {
	
		if (active && UIManager && UIManager.GuideUI && UIManager.GuideUI.OnActive)
						UIManager.GuideUI.CheckFlagUI(this);
		}
	}

	public virtual void StartUI()
	{
	}

	public virtual void InitUI()
	{
		// Started ensures StartUI and the InitNum increment happen once per instance.
		if(!Started)
		{
			Started = true;
			StartUI();
			if(UIManager == null)
				UIManager = GameObject.Find("Data Logic Root").GetComponent<NL2DBaseUIManager>();

			UIManager.InitNum++;
		}
	}

	public virtual void Start()
	{

	}

	public virtual void Main()
	{

	}
}
