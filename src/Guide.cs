using System;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// The guide: the player's user flags (kept by the game server, read at logon through PackNet), the
/// tutorial flags of GuideDataInfoInner and the intro pages. User flags 0..MaxGuideFlagNum-1 are the
/// guide flags, UIFlagStartNum+i the help page of NL2DGuideUI.UseUIArr[i], SetFlagStartNum+0..3 the
/// settings.
/// </summary>
[Serializable]
public class Guide : MonoBehaviour
{
	public int MaxFlagNum;
	public int MaxGuideFlagNum;
	public int UIFlagStartNum;
	public int SetFlagStartNum;
	[NonSerialized]
	public FlagData[] FlagDataArr;
	public int MaxTitleDataNum;
	[NonSerialized]
	public TitleData[] TitleDataArr;
	public int OnUseTitleDataNum;
	public bool UseTitlePic;
	[NonSerialized]
	public Texture2D[] TitlePicArr;
	public PackData PlayerPackData;
	public PackNet PlayerPackNet;

	// The open flag whose steps are shown, chosen again at a level change and at each screen report.
	private int NowFlagID = -1;
	private GuideDataInfoInner CInner;
	private NL2DGuideUI GuideUI;

	// Builds the table at load, before any Start.
	public virtual void Main()
	{
		CInner = new GuideDataInfoInner();
		CInner.SetData(false, this);
	}

	public virtual int GetUserServerFlag(int flagid)
	{
		return RuntimeServices.UnboxInt32(PlayerPackNet.FlagArr[flagid]);
	}

	// Only the value changes; SaveGuideData sends the flags.
	public virtual void SetUserServerFlag(int flagid, int value)
	{
		PlayerPackNet.FlagArr[flagid] = value;
	}

	public virtual bool CheckUserServerFlag(int flagid)
	{
		return GetUserServerFlag(flagid) > 0;
	}

	public virtual void SaveGuideData()
	{
		PlayerPackNet.SaveFlag();
	}

	/// <summary>
	/// With fresh the open flag is chosen again. Focuses the open flag's step that binds screen uiid
	/// in state stat and returns true; with no such step the focus is hidden.
	/// </summary>
	public virtual bool ProcFlag(int uiid, int stat, bool fresh)
	{
		if (fresh)
			FindFlag();
		if (NowFlagID > -1)
		{
			FlagSet fset = FlagDataArr[NowFlagID].Setting;
			for (int i = 0; i < fset.StepNum; i++)
				if (fset.UIBindIDArr[i] == uiid && fset.UIBindStatArr[i] == stat)
				{
					GetGuideUI().SetFocus(fset, i);
					return true;
				}
		}
		GetGuideUI().SetNoFocus();
		return false;
	}

	/// <summary>
	/// Reports that screen uiid was reached: the open flag, if of CMD 0 with that TargetUI, is done,
	/// saved, and the next flag is chosen. The intro reports screen 0, the TargetUI of flag 0.
	/// </summary>
	public virtual void CheckFlagDone(int uiid, int stat, int cmd, object data)
	{
		FindFlag();
		if (NowFlagID < 0)
			return;
		FlagSet fset = FlagDataArr[NowFlagID].Setting;
		if (fset.CMD != 0 || fset.TargetUI != uiid)
			return;
		SetUserServerFlag(NowFlagID, 1);
		SaveGuideData();
		FindFlag();
		GetGuideUI().FreshFlagShow(true);
	}

	/// <summary>
	/// Loads the intro pictures, one per intro page, unless they are loaded.
	/// </summary>
	public virtual void PrepareTitleData()
	{
		if (TitlePicArr != null)
			return;
		TitlePicArr = new Texture2D[OnUseTitleDataNum];
		for (int i = 0; i < OnUseTitleDataNum; i++)
			TitlePicArr[i] = (Texture2D)Resources.Load("Title/Title " + i, typeof(Texture2D));
	}

	public virtual void ReleaseTitleData()
	{
		TitlePicArr = null;
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Clears every user flag and saves them, so the intro, the tutorial and the help pages play again.
	/// </summary>
	public virtual void ReinitAllFlag()
	{
		for (int i = 0; i < MaxFlagNum; i++)
			SetUserServerFlag(i, 0);
		SaveGuideData();
		GetGuideUI().FreshFlagShow(true);
	}

	// The open flag: the first flag not done whose level range holds the player's level and whose
	// StartID flag (if any) is done.
	private void FindFlag()
	{
		// PersonDataArr[7] is the level (NL2DBaseUIManager.CheckAction).
		int level = RuntimeServices.UnboxInt32(PlayerPackNet.PersonDataArr[7]);
		NowFlagID = -1;
		for (int i = 0; i < MaxGuideFlagNum && NowFlagID < 0; i++)
		{
			FlagSet fset = FlagDataArr[i].Setting;
			if (!CheckUserServerFlag(i) && level >= fset.StartLevel && level <= fset.EndLevel && (fset.StartID < 0 || CheckUserServerFlag(fset.StartID)))
				NowFlagID = i;
		}
	}

	private NL2DGuideUI GetGuideUI()
	{
		if (GuideUI == null)
			GuideUI = GameObject.Find("Data Logic Root").GetComponent<NL2DBaseUIManager>().GuideUI;
		return GuideUI;
	}
}
