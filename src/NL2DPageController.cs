using System;
using System.Collections;
using UnityEngine;

// Pages a list: NowPageNum (1-based) of MaxPageNum, the page label, previous/next buttons and swipes.
[Serializable]
public class NL2DPageController : MonoBehaviour
{
	public int NowPageNum = 1;
	int MaxPageNum = 1;
	UILabel PageLabel;
	NL2DButtonUI PrevButton;
	NL2DButtonUI NextButton;
	PageSetting Setting;
	CompilerGenerated.Callback FreshFunc;
	CompilerGenerated.Callback FreshOldFunc;
	float DragValue;

	public static NL2DPageController AddPageController(NL2DListUI owner)
	{
		NL2DPageController page = owner.gameObject.GetComponent<NL2DPageController>();
		if (page == null)
			page = owner.gameObject.AddComponent<NL2DPageController>();
		return page;
	}

	public virtual void InitObject(NL2DBaseUIManager mgr, string pagePath, string listPath)
	{
		PageLabel = (UILabel)mgr.FindUIComponent(null, pagePath + "Page Label", "UILabel");
		PrevButton = new NL2DButtonUI(mgr, null, pagePath + "Prev Btn");
		NextButton = new NL2DButtonUI(mgr, null, pagePath + "Next Btn");
		PrevButton.InitButton(OnPrev);
		NextButton.InitButton(OnNext);
	}

	// fresh fills the list with page NowPageNum; freshOld keeps the page being left on the old list.
	public virtual void InitData(CompilerGenerated.Callback fresh, PageSetting set, CompilerGenerated.Callback freshOld, GameObject oldListObj)
	{
		FreshFunc = fresh;
		FreshOldFunc = freshOld;
		SetPage(set);
	}

	public virtual void SetPage(PageSetting set)
	{
		Setting = set;
	}

	// Pages of perPage for total entries (at least one page); NowPageNum is kept in range.
	public virtual IEnumerator FreshData(int perPage, int total)
	{
		MaxPageNum = Math.Max(1, (total + perPage - 1) / perPage);
		NowPageNum = Math.Min(Math.Max(NowPageNum, 1), MaxPageNum);
		PageLabel.text = NowPageNum + " / " + MaxPageNum;
		PrevButton.SetShow(NowPageNum > 1);
		NextButton.SetShow(NowPageNum < MaxPageNum);
		yield break;
	}

	bool ChangePage(int step)
	{
		int page = NowPageNum + step;
		if (page < 1 || page > MaxPageNum)
			return false;
		FreshOldFunc();
		NowPageNum = page;
		FreshFunc();
		return true;
	}

	public virtual void OnPrev(GameObject button)
	{
		ChangePage(-1);
	}

	public virtual void OnNext(GameObject button)
	{
		ChangePage(1);
	}

	// Up/down paging: a swipe up of half a page step or more shows the next page, down the previous.
	public virtual void OnDrag(GameObject obj, Vector2 delta)
	{
		DragValue += delta.y;
	}

	public virtual void OnPress(GameObject obj, bool pressed)
	{
		if (!pressed && DragValue != 0 && Math.Abs(DragValue) >= Setting.ChangePositionValue / 2)
			ChangePage(DragValue > 0 ? 1 : -1);
		DragValue = 0;
	}
}
