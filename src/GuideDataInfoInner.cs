/*
 * Builds and holds the data for a level-gated guide: a table of guide flags, each a numbered
 * series of UI steps with a bound UI id, pointer and head positions and a text, plus a short list
 * of title entries. On the first SetData call without XML, InitFlag allocates both tables, SetFlag
 * fills them with built-in content, the flags whose StartLevel is above -1 are gathered into
 * SaveFlagDataArr, and CreateDataDict finishes the pass. On later calls, or when XML is used,
 * CreateDataDict instead rebuilds the full flag table from SaveFlagDataArr. Either way SetData
 * then copies the limits and the array references onto the Guide it is given, so the Guide and
 * this object share the same arrays.
 */
using UnityEngine;

/// <summary>
/// Marked serializable so the public fields below, SaveFlagDataArr and TitleDataArr among them, can
/// be stored with this object; Unity's serializer stores only public or [SerializeField] fields, so
/// the private FlagDataArr is not kept and is rebuilt from SaveFlagDataArr.
/// </summary>
[System.Serializable]
public class GuideDataInfoInner
{
	/// <summary>
	/// Passed on to the Guide unchanged; nothing in this class reads it, and the flag table is
	/// sized by MaxGuideFlagNum rather than by this value.
	/// </summary>
	public int MaxFlagNum;
	/// <summary>
	/// Length of FlagDataArr in both InitFlag and CreateDataDict(true); every saved flag ID must be
	/// below it, or the copy in CreateDataDict indexes past the end of the array.
	/// </summary>
	public int MaxGuideFlagNum;
	/// <summary>
	/// Like MaxFlagNum, this and SetFlagStartNum are only forwarded to the Guide in SetData and are
	/// not used here.
	/// </summary>
	public int UIFlagStartNum;
	public int SetFlagStartNum;

	/// <summary>
	/// Full flag table indexed by flag ID, unused slots included. It reaches the Guide only through
	/// SetData, which hands over this reference rather than a copy.
	/// </summary>
	FlagData[] FlagDataArr;
	/// <summary>
	/// Compact list of the flags that carry content, those with StartLevel above -1, in ascending
	/// ID order when InitFlag builds it; CreateDataDict puts each one back at FlagDataArr[ID], so
	/// this list is what the full table is restored from.
	/// </summary>
	public FlagData[] SaveFlagDataArr;

	/// <summary>
	/// Length of TitleDataArr and the upper bound on the count taken in CreateDataDict.
	/// </summary>
	public int MaxTitleDataNum;
	public TitleData[] TitleDataArr;
	/// <summary>
	/// Length of the leading run of title entries whose Type is zero or more, recomputed on every
	/// CreateDataDict call.
	/// </summary>
	public int	OnUseTitleDataNum;

	/// <summary>
	/// Becomes true after the first built-in initialisation; from then on SetData skips InitFlag
	/// and restores from SaveFlagDataArr instead.
	/// </summary>
	public bool Inited;

	/// <summary>
	/// Only sets the limits; the arrays stay null until InitFlag runs or they are assigned from
	/// outside, so a first SetData call with usexml true needs SaveFlagDataArr and TitleDataArr
	/// filled beforehand.
	/// </summary>
	public GuideDataInfoInner()
	{
		MaxFlagNum = 1000;
		MaxGuideFlagNum = 500;
		UIFlagStartNum = 500;
		SetFlagStartNum = 700;
		MaxTitleDataNum = 30;
	}

	/// <summary>
	/// Prepares the tables and publishes them to the given Guide. usexml or an earlier
	/// initialisation means the data already sits in SaveFlagDataArr and TitleDataArr, so only the
	/// flag table is rebuilt; otherwise the built-in content is generated once. Example: a first
	/// call with usexml false runs InitFlag and sets Inited, and a second call with false then
	/// takes the CreateDataDict(true) path.
	/// </summary>
	public virtual void SetData(bool usexml, Guide cinfo)
	{
		if (usexml || Inited)
			CreateDataDict(true);
		else
		{
			InitFlag();
			// Set only after InitFlag has finished, so later calls never regenerate the content
			// over the saved list.
			Inited = true;
		}
		
		// Called on the Guide before its title array reference is replaced further down.
		cinfo.ReleaseTitleData();
		
		// GameObject.Find searches active objects by name and returns null when none matches, so
		// while either reference is unset a scene object named data must exist and carry these
		// components. References that are already set are left alone.
		if (cinfo.PlayerPackData == null)
			cinfo.PlayerPackData = GameObject.Find("data").GetComponent<PackData>();
		if (cinfo.PlayerPackNet == null)
			cinfo.PlayerPackNet = GameObject.Find("data").GetComponent<PackNet>();
		// The limits and counts are copied by value; the two arrays are passed as references, so
		// later changes made through either the Guide or this object show up in both.
		cinfo.MaxFlagNum = MaxFlagNum;
		cinfo.MaxGuideFlagNum = MaxGuideFlagNum;
		cinfo.UIFlagStartNum = UIFlagStartNum;
		cinfo.SetFlagStartNum = SetFlagStartNum;
		cinfo.FlagDataArr = FlagDataArr;
		cinfo.MaxTitleDataNum = MaxTitleDataNum;
		cinfo.TitleDataArr = TitleDataArr;
		cinfo.OnUseTitleDataNum = OnUseTitleDataNum;
	}

	/// <summary>
	/// Recounts the title entries in use and makes FlagDataArr match SaveFlagDataArr. With rebuild
	/// true a fresh table of default entries is built first, so each slot missing from the saved
	/// list loses what it held. With rebuild false the existing table is reused, which InitFlag
	/// relies on because its saved entries are the very objects already in that table.
	/// </summary>
	public virtual void CreateDataDict(bool rebuild)
	{
		int i = 0;
		// Counts from the front and stops at the first negative Type, so only a leading run
		// counts. Example: if entries 0 to 8 have Type 0 or 1 and entry 9 is negative, the count
		// is 9 even when later entries are non-negative. TitleDataArr needs at least
		// MaxTitleDataNum entries unless a negative Type ends the loop earlier.
		OnUseTitleDataNum = 0;
		for(i = 0; i < MaxTitleDataNum; i++)		
			if (TitleDataArr[i].Type >= 0)
				OnUseTitleDataNum++;
			else
			{
				break;
			}

		if (rebuild)
		{
			// Slots made here get no ID, unlike those made in InitFlag; only the saved entries
			// copied in below carry their IDs.
			FlagDataArr = new FlagData[MaxGuideFlagNum];
			for(i = 0; i < MaxGuideFlagNum; i++)
				FlagDataArr[i] = new FlagData();
		}
		
		// SaveFlagDataArr must be non-null here, and every saved entry's ID must lie between 0 and
		// MaxGuideFlagNum - 1. If two entries share an ID, the later one stays in the slot, though
		// SetData is called on both.
		int l = SaveFlagDataArr.Length;
		for(i = 0; i < l; i++)
		{
			int id = SaveFlagDataArr[i].ID;
			FlagDataArr[id] = SaveFlagDataArr[i];
			// Runs for each saved entry after it is placed, on both the rebuild path and the
			// InitFlag path; entries outside the saved list are never passed to it.
			FlagDataArr[id].Setting.SetData();
		}
	}

	/// <summary>
	/// Generates the built-in data, and the order of steps matters. The tables must exist with
	/// their IDs before SetFlag writes into them. SetFlag must run before the StartLevel filter
	/// decides which flags are saved, and SaveFlagDataArr must exist before CreateDataDict reads
	/// it.
	/// </summary>
	void InitFlag()
	{
		FlagDataArr = new FlagData[MaxGuideFlagNum];
		for(int i = 0; i < MaxGuideFlagNum; i++)
		{
			FlagDataArr[i] = new FlagData();
			// FlagData.ID and Setting.ID both take the array index, so each entry's ID matches its
			// slot; CreateDataDict relies on this when it puts saved entries back by ID.
			FlagDataArr[i].ID = i;
			FlagDataArr[i].Setting.ID = i;
		}
		TitleDataArr = new TitleData[MaxTitleDataNum];
		for(int i = 0; i < MaxTitleDataNum; i++)
		{
			TitleDataArr[i] = new TitleData();
			// As with the flags, each title entry's ID equals its index.
			TitleDataArr[i].ID = i;
		}

		SetFlag();

		// Two passes use the same StartLevel > -1 test: the first sizes the array exactly and the
		// second fills it in ID order. Changing the test in only one loop would leave null slots
		// or run past the end of the array.
		int n = 0;
		for(int i = 0; i < MaxGuideFlagNum; i++)
		if (FlagDataArr[i].Setting.StartLevel > -1)
			n++;
		
		SaveFlagDataArr = new FlagData[n];
		int c = 0;
		for(int i = 0; i < MaxGuideFlagNum; i++)
		if (FlagDataArr[i].Setting.StartLevel > -1)
		{
			// Stores the same object that sits in the table, not a copy, so edits to a saved entry
			// also appear in FlagDataArr.
			SaveFlagDataArr[c] = FlagDataArr[i];
			c++;
		}
		
		// Passing false keeps the table just built; CreateDataDict's loop then writes each saved
		// entry back into its own slot and calls SetData on its settings.
		CreateDataDict(false);
	}

	/// <summary>
	/// Writes the built-in content: title entries 0 to 8 and guide flags 0 to 15. Each flag gets a
	/// name, a StartLevel to EndLevel range and numbered steps, where index j of UIBindIDArr,
	/// PosArr, UseHeadArr, HeadPosArr, InfoArr, InfoPosArr, and UIBindStatArr when set, together
	/// describe one step. The highest step index used is 7, in flag 5, so the per-step arrays need
	/// at least 8 slots.
	/// </summary>
	void SetFlag()
	{
		// Title entries 0 to 3 and 5 to 8 use Type 0 with text only; entry 4 is the only Type 1
		// entry and the only one given Options. Since none of the nine Types written here is
		// negative, all nine fall inside the leading run that CreateDataDict counts.
		TitleDataArr[0].Type = 0;
		TitleDataArr[0].Info = "\n“沉睡的英雄，大地的期盼，快苏醒吧………”";

		TitleDataArr[1].Type = 0;
		TitleDataArr[1].Info = "\n哎……居然真的醒了？\n\n（小声）刚想说，再不醒就随便扔下去好啦~";

		TitleDataArr[2].Type = 0;
		TitleDataArr[2].Info = "\n咳咳，忘记说明了，我是天神女娲，也是这次“英灵招引”的主办人~";

		TitleDataArr[3].Type = 0;
		TitleDataArr[3].Info = "\n诶？别在意细节啦，你似乎，应该是……还没有死，只是因为出色的潜能，有幸成了被选择的英灵唷。\n\n是不是很高兴呢~";

		// The four options fill Options indices 0 to 3, so TitleData's Options array needs at
		// least four slots.
		TitleDataArr[4].Type = 1;
		TitleDataArr[4].Info = "\n来，看看你的降世选择吧~";
		TitleDataArr[4].Options[0] = "Normal(普通)模式——加澳韩日";
		TitleDataArr[4].Options[1] = "Hard(困难)模式——天朝";
		TitleDataArr[4].Options[2] = "Hell(地狱)模式——苏丹，刚果等等";
		TitleDataArr[4].Options[3] = "Professional(专家)模式——伊拉克";

		TitleDataArr[5].Type = 0;
		TitleDataArr[5].Info = "\n哎呀，居然这么有挑战欲望，不愧是被选择的英灵呢！\n\n既然这样，我们就从简单轻松愉快的天朝开始吧~";

		TitleDataArr[6].Type = 0;
		TitleDataArr[6].Info = "嘻嘻，不要傲娇啦，您对天朝明明充满了爱意，咱们这就开始吧~\n\n" +
			"根据刚刚选项的指引来看，您选择的生存难度为hard，地点是目前正受到严重污染的天朝。\n\n英灵大人现在的任务就是——净化她^_^";
		
		TitleDataArr[7].Type = 0;
		TitleDataArr[7].Info = "\n另外是我个人的爱心提示：\n\n\t亲，hard有风险，入世需谨慎，一定要努力勇敢的活下去哦~~~~~";
		
		TitleDataArr[8].Type = 0;
		TitleDataArr[8].Info = "\n“就这样，天轮转动，日星闪耀。\n\n一颗闪烁的流星落入了正处于Hard模式的天朝……”";

		// Flag 0 gets only a name and a level range of 1 to 100, with no CMD, StartID or steps;
		// its StartLevel of 1 is enough to place it in SaveFlagDataArr.
		FlagDataArr[0].Setting.Name = "开场动画";
		FlagDataArr[0].Setting.StartLevel = 1;
		FlagDataArr[0].Setting.EndLevel = 100;
		
		FlagDataArr[1].Setting.Name = "上阵介绍";
		FlagDataArr[1].Setting.StartLevel = 1;
		FlagDataArr[1].Setting.EndLevel = 1;
		
		// TargetUI is assigned only in flags whose CMD is 0, namely flags 1, 13, 14 and 15; flags
		// with any other CMD leave it at its default.
		FlagDataArr[1].Setting.CMD = 0;
		FlagDataArr[1].Setting.TargetUI = 4;
		
		FlagDataArr[1].Setting.UIBindIDArr[0] = 0;
		FlagDataArr[1].Setting.PosArr[0] = new Vector2(-44, -445);
		FlagDataArr[1].Setting.UseHeadArr[0] = true;
		FlagDataArr[1].Setting.HeadPosArr[0] = new Vector2(208, -320);
		FlagDataArr[1].Setting.InfoArr[0] = "欢迎进入困难模式的天朝仙境，我会向您提供最新的天朝生存法则*^__^*第一步，点击“魔典”按钮。";
		FlagDataArr[1].Setting.InfoPosArr[0] = new Vector2(0, -320);
		
		FlagDataArr[2].Setting.Name = "上阵介绍";
		FlagDataArr[2].Setting.StartLevel = 1;
		FlagDataArr[2].Setting.EndLevel = 1;
		// From flag 2 through flag 15, StartID is always the index of the previous flag (2 to 1, 3
		// to 2, up to 15 to 14), so inserting or renumbering a flag means updating the next
		// entry's StartID as well.
		FlagDataArr[2].Setting.StartID = 1;
		
		FlagDataArr[2].Setting.CMD = 4;
		FlagDataArr[2].Setting.UIBindIDArr[0] = 0;
		FlagDataArr[2].Setting.PosArr[0] = new Vector2(-44, -445);
		FlagDataArr[2].Setting.UseHeadArr[0] = true;
		FlagDataArr[2].Setting.HeadPosArr[0] = new Vector2(140, -320);
		FlagDataArr[2].Setting.InfoArr[0] = "点击“魔典”按钮查看阵形";
		FlagDataArr[2].Setting.InfoPosArr[0] = new Vector2(0, -320);
		
		FlagDataArr[2].Setting.UIBindIDArr[1] = 4;
		FlagDataArr[2].Setting.PosArr[1] = new Vector2(0, 195);
		FlagDataArr[2].Setting.UseHeadArr[1] = true;
		FlagDataArr[2].Setting.HeadPosArr[1] = new Vector2(208, -81);
		FlagDataArr[2].Setting.InfoArr[1] = "阵型是战斗的第一步。请看界面上方，这是当前阵型。点击上方阵型位置则会进入选择界面";
		FlagDataArr[2].Setting.InfoPosArr[1] = new Vector2(0, -81);

		FlagDataArr[2].Setting.UIBindIDArr[2] = 5;
		FlagDataArr[2].Setting.PosArr[2] = new Vector2(-107, 286);
		FlagDataArr[2].Setting.UseHeadArr[2] = true;
		FlagDataArr[2].Setting.HeadPosArr[2] = new Vector2(208, -81);
		FlagDataArr[2].Setting.InfoArr[2] = "现在点击下方您的盟友（小声）也可以看作小弟哦~让他们上阵作战吧~";
		FlagDataArr[2].Setting.InfoPosArr[2] = new Vector2(0, -81);
		
		// Steps 2 and 3 share UIBindID 5 and the same text; only step 3 sets UIBindStatArr, here
		// to 2.
		FlagDataArr[2].Setting.UIBindIDArr[3] = 5;
		FlagDataArr[2].Setting.UIBindStatArr[3] = 2;
		FlagDataArr[2].Setting.PosArr[3] = new Vector2(187, -35);
		FlagDataArr[2].Setting.UseHeadArr[3] = true;
		FlagDataArr[2].Setting.HeadPosArr[3] = new Vector2(208, -320);
		FlagDataArr[2].Setting.InfoArr[3] = "现在点击下方您的盟友（小声）也可以看作小弟哦~让他们上阵作战吧~";
		FlagDataArr[2].Setting.InfoPosArr[3] = new Vector2(0, -320);
		
		FlagDataArr[2].Setting.UIBindIDArr[4] = 1;
		FlagDataArr[2].Setting.PosArr[4] = new Vector2(-44, -445);
		FlagDataArr[2].Setting.UseHeadArr[4] = true;
		FlagDataArr[2].Setting.HeadPosArr[4] = new Vector2(140, -320);
		FlagDataArr[2].Setting.InfoArr[4] = "点击“魔典”按钮查看阵形";
		FlagDataArr[2].Setting.InfoPosArr[4] = new Vector2(0, -320);

		// Flags 3 and 4 repeat flag 2's five-step layout with the same UIBindIDs (0, 4, 5, 5, 1).
		// They differ in positions, texts and the UIBindStat of step 3, which is 1 here, 3 in flag
		// 4 and 2 in flag 2.
		FlagDataArr[3].Setting.Name = "上阵介绍";
		FlagDataArr[3].Setting.StartLevel = 1;
		FlagDataArr[3].Setting.EndLevel = 1;
		FlagDataArr[3].Setting.StartID = 2;
		
		FlagDataArr[3].Setting.CMD = 4;
		FlagDataArr[3].Setting.UIBindIDArr[0] = 0;
		FlagDataArr[3].Setting.PosArr[0] = new Vector2(-44, -445);
		FlagDataArr[3].Setting.UseHeadArr[0] = true;
		FlagDataArr[3].Setting.HeadPosArr[0] = new Vector2(140, -320);
		FlagDataArr[3].Setting.InfoArr[0] = "点击“魔典”按钮查看阵形";
		FlagDataArr[3].Setting.InfoPosArr[0] = new Vector2(0, -320);
		
		FlagDataArr[3].Setting.UIBindIDArr[1] = 4;
		FlagDataArr[3].Setting.PosArr[1] = new Vector2(-171, 195);
		FlagDataArr[3].Setting.UseHeadArr[1] = true;
		FlagDataArr[3].Setting.HeadPosArr[1] = new Vector2(140, -81);
		FlagDataArr[3].Setting.InfoArr[1] = "界面上方是当前阵形，点击上方阵形位置进入选择界面";
		FlagDataArr[3].Setting.InfoPosArr[1] = new Vector2(0, -81);
		
		FlagDataArr[3].Setting.UIBindIDArr[2] = 5;
		FlagDataArr[3].Setting.PosArr[2] = new Vector2(-197, 275);
		FlagDataArr[3].Setting.UseHeadArr[2] = true;
		FlagDataArr[3].Setting.HeadPosArr[2] = new Vector2(140, -81);
		FlagDataArr[3].Setting.InfoArr[2] = "请点击上排的左边1号位";
		FlagDataArr[3].Setting.InfoPosArr[2] = new Vector2(0, -81);
		
		FlagDataArr[3].Setting.UIBindIDArr[3] = 5;
		FlagDataArr[3].Setting.UIBindStatArr[3] = 1;
		FlagDataArr[3].Setting.PosArr[3] = new Vector2(187, -35);
		FlagDataArr[3].Setting.UseHeadArr[3] = true;
		FlagDataArr[3].Setting.HeadPosArr[3] = new Vector2(208, -320);
		FlagDataArr[3].Setting.InfoArr[3] = "好的，就是这样。现在您可以指令下一位盟友上阵了~";
		FlagDataArr[3].Setting.InfoPosArr[3] = new Vector2(0, -320);
		
		FlagDataArr[3].Setting.UIBindIDArr[4] = 1;
		FlagDataArr[3].Setting.PosArr[4] = new Vector2(-44, -445);
		FlagDataArr[3].Setting.UseHeadArr[4] = true;
		FlagDataArr[3].Setting.HeadPosArr[4] = new Vector2(126, -320);
		FlagDataArr[3].Setting.InfoArr[4] = "点击“魔典”按钮查看阵形";
		FlagDataArr[3].Setting.InfoPosArr[4] = new Vector2(0, -320);
		
		FlagDataArr[4].Setting.Name = "上阵介绍";
		FlagDataArr[4].Setting.StartLevel = 1;
		FlagDataArr[4].Setting.EndLevel = 1;
		FlagDataArr[4].Setting.StartID = 3;
		
		FlagDataArr[4].Setting.CMD = 4;
		FlagDataArr[4].Setting.UIBindIDArr[0] = 0;
		FlagDataArr[4].Setting.PosArr[0] = new Vector2(-44, -445);
		FlagDataArr[4].Setting.UseHeadArr[0] = true;
		FlagDataArr[4].Setting.HeadPosArr[0] = new Vector2(140, -320);
		FlagDataArr[4].Setting.InfoArr[0] = "点击“魔典”按钮查看阵形";
		FlagDataArr[4].Setting.InfoPosArr[0] = new Vector2(0, -320);
		
		FlagDataArr[4].Setting.UIBindIDArr[1] = 4;
		FlagDataArr[4].Setting.PosArr[1] = new Vector2(167, 195);
		FlagDataArr[4].Setting.UseHeadArr[1] = true;
		FlagDataArr[4].Setting.HeadPosArr[1] = new Vector2(126, -81);
		FlagDataArr[4].Setting.InfoArr[1] = "界面上方是当前阵形，点击上方阵形位置进入选择界面";
		FlagDataArr[4].Setting.InfoPosArr[1] = new Vector2(0, -81);
		
		FlagDataArr[4].Setting.UIBindIDArr[2] = 5;
		FlagDataArr[4].Setting.PosArr[2] = new Vector2(-37, 275);
		FlagDataArr[4].Setting.UseHeadArr[2] = true;
		FlagDataArr[4].Setting.HeadPosArr[2] = new Vector2(140, -81);
		FlagDataArr[4].Setting.InfoArr[2] = "请点击上排的右边3号位";
		FlagDataArr[4].Setting.InfoPosArr[2] = new Vector2(0, -81);
		
		FlagDataArr[4].Setting.UIBindIDArr[3] = 5;
		FlagDataArr[4].Setting.UIBindStatArr[3] = 3;
		FlagDataArr[4].Setting.PosArr[3] = new Vector2(-112, -140);
		FlagDataArr[4].Setting.UseHeadArr[3] = true;
		FlagDataArr[4].Setting.HeadPosArr[3] = new Vector2(208, -320);
		FlagDataArr[4].Setting.InfoArr[3] = "您现在可以指挥的盟友最多有三位，随着等级提升还可以增加。现在让第三位盟友上阵吧~";
		FlagDataArr[4].Setting.InfoPosArr[3] = new Vector2(0, -320);
		
		FlagDataArr[4].Setting.UIBindIDArr[4] = 1;
		FlagDataArr[4].Setting.PosArr[4] = new Vector2(-44, -445);
		FlagDataArr[4].Setting.UseHeadArr[4] = true;
		FlagDataArr[4].Setting.HeadPosArr[4] = new Vector2(140, -320);
		FlagDataArr[4].Setting.InfoArr[4] = "点击“魔典”按钮查看阵形";
		FlagDataArr[4].Setting.InfoPosArr[4] = new Vector2(0, -320);
		
		FlagDataArr[5].Setting.Name = "执行副本01";
		FlagDataArr[5].Setting.StartLevel = 1;
		FlagDataArr[5].Setting.EndLevel = 1;
		FlagDataArr[5].Setting.StartID = 4;
		
		// Flag 5 has eight steps, more than any other flag; steps 0 to 2 repeat one position and
		// one text under UIBindIDs 5, 4 and 0.
		FlagDataArr[5].Setting.CMD = 6;
		FlagDataArr[5].Setting.UIBindIDArr[0] = 5;
		FlagDataArr[5].Setting.PosArr[0] = new Vector2(-138, -445);
		FlagDataArr[5].Setting.UseHeadArr[0] = true;
		FlagDataArr[5].Setting.HeadPosArr[0] = new Vector2(208, -320);
		FlagDataArr[5].Setting.InfoArr[0] = "有了这几位可靠的盟友，现在可以放心地开始探索仙境天朝了。点击副本按钮，或回到首页点击地球";
		FlagDataArr[5].Setting.InfoPosArr[0] = new Vector2(0, -320);
		
		FlagDataArr[5].Setting.UIBindIDArr[1] = 4;
		FlagDataArr[5].Setting.PosArr[1] = new Vector2(-138, -445);
		FlagDataArr[5].Setting.UseHeadArr[1] = true;
		FlagDataArr[5].Setting.HeadPosArr[1] = new Vector2(208, -320);
		FlagDataArr[5].Setting.InfoArr[1] = "有了这几位可靠的盟友，现在可以放心地开始探索仙境天朝了。点击副本按钮，或回到首页点击地球";
		FlagDataArr[5].Setting.InfoPosArr[1] = new Vector2(0, -320);
		
		FlagDataArr[5].Setting.UIBindIDArr[2] = 0;
		FlagDataArr[5].Setting.PosArr[2] = new Vector2(-138, -445);
		FlagDataArr[5].Setting.UseHeadArr[2] = true;
		FlagDataArr[5].Setting.HeadPosArr[2] = new Vector2(208, -320);
		FlagDataArr[5].Setting.InfoArr[2] = "有了这几位可靠的盟友，现在可以放心地开始探索仙境天朝了。点击副本按钮，或回到首页点击地球";
		FlagDataArr[5].Setting.InfoPosArr[2] = new Vector2(0, -320);
		
		FlagDataArr[5].Setting.UIBindIDArr[3] = 1;
		FlagDataArr[5].Setting.PosArr[3] = new Vector2(-170, 54);
		FlagDataArr[5].Setting.UseHeadArr[3] = true;
		FlagDataArr[5].Setting.HeadPosArr[3] = new Vector2(208, -81);
		FlagDataArr[5].Setting.InfoArr[3] = "根据我们的线索，帝都似乎出现了妖魔的踪迹，就从帝都开始吧~请点击地球上的北京^_^";
		FlagDataArr[5].Setting.InfoPosArr[3] = new Vector2(0, -81);
		
		FlagDataArr[5].Setting.UIBindIDArr[4] = 2;
		FlagDataArr[5].Setting.PosArr[4] = new Vector2(170, 70);
		FlagDataArr[5].Setting.UseHeadArr[4] = true;
		FlagDataArr[5].Setting.HeadPosArr[4] = new Vector2(208, -160);
		FlagDataArr[5].Setting.InfoArr[4] = "呀，北京的路况似乎一如既往地富有挑战性呢……就请点击第一个按钮，开始英灵大人的征途吧！事";
		FlagDataArr[5].Setting.InfoPosArr[4] = new Vector2(0, -180);
		
		FlagDataArr[5].Setting.UIBindIDArr[5] = 3;
		FlagDataArr[5].Setting.UIBindStatArr[5] = 2;
		FlagDataArr[5].Setting.PosArr[5] = new Vector2(233, 319.5f);
		FlagDataArr[5].Setting.UseHeadArr[5] = true;
		FlagDataArr[5].Setting.HeadPosArr[5] = new Vector2(208, -425);
		FlagDataArr[5].Setting.InfoArr[5] = "嘻嘻，这点小困难，对于英灵大人来说，应该还是很容易解决的吧？点击右上角关闭悬赏，开始吧~";
		FlagDataArr[5].Setting.InfoPosArr[5] = new Vector2(0, -425);
		
		FlagDataArr[5].Setting.UIBindIDArr[6] = 3;
		FlagDataArr[5].Setting.UIBindStatArr[6] = 0;
		FlagDataArr[5].Setting.PosArr[6] = new Vector2(7, 25);
		FlagDataArr[5].Setting.UseHeadArr[6] = true;
		FlagDataArr[5].Setting.HeadPosArr[6] = new Vector2(163, -425);
		FlagDataArr[5].Setting.InfoArr[6] = "点击第一个副本，请英灵大人自由地开始愉快的旅途吧~";
		FlagDataArr[5].Setting.InfoPosArr[6] = new Vector2(0, -425);
		
		FlagDataArr[5].Setting.UIBindIDArr[7] = 3;
		FlagDataArr[5].Setting.UIBindStatArr[7] = 1;
		FlagDataArr[5].Setting.PosArr[7] = new Vector2(152, -290);
		FlagDataArr[5].Setting.UseHeadArr[7] = true;
		FlagDataArr[5].Setting.HeadPosArr[7] = new Vector2(208, -493);
		FlagDataArr[5].Setting.InfoArr[7] = "呃，只是小偷而已（小声）何况您也没什么可以被偷的……我是说，战斗胜利，可以获得路费奖励！";
		FlagDataArr[5].Setting.InfoPosArr[7] = new Vector2(0, -425);

		// Flags 6 and 7 each hold a single step laid out exactly like flag 5's step 6 (UIBindID 3,
		// UIBindStat 0, same positions), with new text.
		FlagDataArr[6].Setting.Name = "执行副本02";
		FlagDataArr[6].Setting.StartLevel = 1;
		FlagDataArr[6].Setting.EndLevel = 1;
		FlagDataArr[6].Setting.StartID = 5;
		
		FlagDataArr[6].Setting.CMD = 6;
		FlagDataArr[6].Setting.UIBindIDArr[0] = 3;
		FlagDataArr[6].Setting.UIBindStatArr[0] = 0;
		FlagDataArr[6].Setting.PosArr[0] = new Vector2(7, 25);
		FlagDataArr[6].Setting.UseHeadArr[0] = true;
		FlagDataArr[6].Setting.HeadPosArr[0] = new Vector2(163, -425);
		FlagDataArr[6].Setting.InfoArr[0] = "不愧是被选中的英灵！现在您有打车费了，快继续下一步旅程吧~";
		FlagDataArr[6].Setting.InfoPosArr[0] = new Vector2(0, -425);

		FlagDataArr[7].Setting.Name = "执行副本03";
		FlagDataArr[7].Setting.StartLevel = 1;
		FlagDataArr[7].Setting.EndLevel = 1;
		FlagDataArr[7].Setting.StartID = 6;
		
		FlagDataArr[7].Setting.CMD = 6;
		FlagDataArr[7].Setting.UIBindIDArr[0] = 3;
		FlagDataArr[7].Setting.UIBindStatArr[0] = 0;
		FlagDataArr[7].Setting.PosArr[0] = new Vector2(7, 25);
		FlagDataArr[7].Setting.UseHeadArr[0] = true;
		FlagDataArr[7].Setting.HeadPosArr[0] = new Vector2(163, -425);
		FlagDataArr[7].Setting.InfoArr[0] = "嗯嗯，连黄牛都能说服，好厉害！接下来，赶紧上车去机场吧！";
		FlagDataArr[7].Setting.InfoPosArr[0] = new Vector2(0, -425);

		FlagDataArr[8].Setting.Name = "加载技能";
		FlagDataArr[8].Setting.StartLevel = 2;
		FlagDataArr[8].Setting.EndLevel = 2;
		FlagDataArr[8].Setting.StartID = 7;
		
		// Flag 8 is the only CMD 9 flag and the first with StartLevel 2; its five steps bind UI
		// ids 2, 4, 16, 16 and 17.
		FlagDataArr[8].Setting.CMD = 9;
		FlagDataArr[8].Setting.UIBindIDArr[0] = 2;
		FlagDataArr[8].Setting.PosArr[0] = new Vector2(-45, -440);
		FlagDataArr[8].Setting.UseHeadArr[0] = true;
		FlagDataArr[8].Setting.HeadPosArr[0] = new Vector2(208, -320);
		FlagDataArr[8].Setting.InfoArr[0] = "好啦，有没有注意到刚刚几战，除了可爱的软妹币以外，还掉落了技能卡呢？快来魔典看看~";
		FlagDataArr[8].Setting.InfoPosArr[0] = new Vector2(0, -320);
		
		FlagDataArr[8].Setting.UIBindIDArr[1] = 4;
		FlagDataArr[8].Setting.PosArr[1] = new Vector2(0, 240);
		FlagDataArr[8].Setting.UseHeadArr[1] = true;
		FlagDataArr[8].Setting.HeadPosArr[1] = new Vector2(140, -320);
		FlagDataArr[8].Setting.InfoArr[1] = "您希望哪位队友学会这个技能呢？那就选中他吧！";
		FlagDataArr[8].Setting.InfoPosArr[1] = new Vector2(0, -320);

		FlagDataArr[8].Setting.UIBindIDArr[2] = 16;
		FlagDataArr[8].Setting.PosArr[2] = new Vector2(220, -28);
		FlagDataArr[8].Setting.UseHeadArr[2] = true;
		FlagDataArr[8].Setting.HeadPosArr[2] = new Vector2(167, -425);
		FlagDataArr[8].Setting.InfoArr[2] = "点击这里，选择主动技能装载。";
		FlagDataArr[8].Setting.InfoPosArr[2] = new Vector2(0, -425);
		
		FlagDataArr[8].Setting.UIBindIDArr[3] = 16;
		FlagDataArr[8].Setting.UIBindStatArr[3] = 1;
		FlagDataArr[8].Setting.PosArr[3] = new Vector2(150, -220);
		FlagDataArr[8].Setting.UseHeadArr[3] = true;
		FlagDataArr[8].Setting.HeadPosArr[3] = new Vector2(167, -425);
		FlagDataArr[8].Setting.InfoArr[3] = "点击这里，选择主动技能装载。";
		FlagDataArr[8].Setting.InfoPosArr[3] = new Vector2(0, -425);
		
		FlagDataArr[8].Setting.UIBindIDArr[4] = 17;
		FlagDataArr[8].Setting.PosArr[4] = new Vector2(-120, 228);
		FlagDataArr[8].Setting.UseHeadArr[4] = true;
		FlagDataArr[8].Setting.HeadPosArr[4] = new Vector2(208, -320);
		FlagDataArr[8].Setting.InfoArr[4] = "现在装上刚刚获得的技能卡，有没有觉得强大了好多呢？";
		FlagDataArr[8].Setting.InfoPosArr[4] = new Vector2(0, -320);

		FlagDataArr[9].Setting.Name = "继续执行副本01";
		FlagDataArr[9].Setting.StartLevel = 2;
		FlagDataArr[9].Setting.EndLevel = 5;
		FlagDataArr[9].Setting.StartID = 8;
		
		// Steps 0 to 4 match flag 5's first five steps in positions and in UIBindIDs, except that
		// step 2 binds 16 where flag 5 binds 0; only the texts are new.
		FlagDataArr[9].Setting.CMD = 6;
		FlagDataArr[9].Setting.UIBindIDArr[0] = 5;
		FlagDataArr[9].Setting.PosArr[0] = new Vector2(-138, -445);
		FlagDataArr[9].Setting.UseHeadArr[0] = true;
		FlagDataArr[9].Setting.HeadPosArr[0] = new Vector2(208, -320);
		FlagDataArr[9].Setting.InfoArr[0] = "好啦，现在让我们回到帝都机场。还记得回去的方法吗？点击副本按钮，或者回到首页的地球。";
		FlagDataArr[9].Setting.InfoPosArr[0] = new Vector2(0, -320);
		
		FlagDataArr[9].Setting.UIBindIDArr[1] = 4;
		FlagDataArr[9].Setting.PosArr[1] = new Vector2(-138, -445);
		FlagDataArr[9].Setting.UseHeadArr[1] = true;
		FlagDataArr[9].Setting.HeadPosArr[1] = new Vector2(208, -320);
		FlagDataArr[9].Setting.InfoArr[1] = "好啦，现在让我们回到帝都机场。还记得回去的方法吗？点击副本按钮，或者回到首页的地球。";
		FlagDataArr[9].Setting.InfoPosArr[1] = new Vector2(0, -320);
		
		FlagDataArr[9].Setting.UIBindIDArr[2] = 16;
		FlagDataArr[9].Setting.PosArr[2] = new Vector2(-138, -445);
		FlagDataArr[9].Setting.UseHeadArr[2] = true;
		FlagDataArr[9].Setting.HeadPosArr[2] = new Vector2(208, -320);
		FlagDataArr[9].Setting.InfoArr[2] = "好啦，现在让我们回到帝都机场。还记得回去的方法吗？点击副本按钮，或者回到首页的地球。";
		FlagDataArr[9].Setting.InfoPosArr[2] = new Vector2(0, -320);
		
		FlagDataArr[9].Setting.UIBindIDArr[3] = 1;
		FlagDataArr[9].Setting.PosArr[3] = new Vector2(-170, 54);
		FlagDataArr[9].Setting.UseHeadArr[3] = true;
		FlagDataArr[9].Setting.HeadPosArr[3] = new Vector2(208, -81);
		FlagDataArr[9].Setting.InfoArr[3] = "然后点击北京，回到您刚刚战斗过的帝都~";
		FlagDataArr[9].Setting.InfoPosArr[3] = new Vector2(0, -81);
		
		FlagDataArr[9].Setting.UIBindIDArr[4] = 2;
		FlagDataArr[9].Setting.PosArr[4] = new Vector2(170, 70);
		FlagDataArr[9].Setting.UseHeadArr[4] = true;
		FlagDataArr[9].Setting.HeadPosArr[4] = new Vector2(208, -160);
		FlagDataArr[9].Setting.InfoArr[4] = "糟了，看来在我给您讲解的这段时间里，帝都又出现了需要您的新状况啊！";
		FlagDataArr[9].Setting.InfoPosArr[4] = new Vector2(0, -180);
		
		// Steps 5 and 6 keep the UIBindID, UIBindStat and pointer x values of flag 5's steps 6 and
		// 7, but every y value here is 10000 or -10000.
		FlagDataArr[9].Setting.UIBindIDArr[5] = 3;
		FlagDataArr[9].Setting.UIBindStatArr[5] = 0;
		FlagDataArr[9].Setting.PosArr[5] = new Vector2(7, 10000);
		FlagDataArr[9].Setting.UseHeadArr[5] = true;
		FlagDataArr[9].Setting.HeadPosArr[5] = new Vector2(163, -10000);
		FlagDataArr[9].Setting.InfoArr[5] = "第一个副本";
		FlagDataArr[9].Setting.InfoPosArr[5] = new Vector2(0, -10000);
		
		FlagDataArr[9].Setting.UIBindIDArr[6] = 3;
		FlagDataArr[9].Setting.UIBindStatArr[6] = 1;
		FlagDataArr[9].Setting.PosArr[6] = new Vector2(152, -10000);
		FlagDataArr[9].Setting.UseHeadArr[6] = true;
		FlagDataArr[9].Setting.HeadPosArr[6] = new Vector2(163, -10000);
		FlagDataArr[9].Setting.InfoArr[6] = "点击开始战斗";
		FlagDataArr[9].Setting.InfoPosArr[6] = new Vector2(0, -10000);

		FlagDataArr[10].Setting.Name = "继续执行副本02";
		FlagDataArr[10].Setting.StartLevel = 2;
		FlagDataArr[10].Setting.EndLevel = 5;
		FlagDataArr[10].Setting.StartID = 9;
		
		// Flags 10 and 11 are single steps laid out like flag 9's step 5, and they share the same
		// text.
		FlagDataArr[10].Setting.CMD = 6;
		FlagDataArr[10].Setting.UIBindIDArr[0] = 3;
		FlagDataArr[10].Setting.UIBindStatArr[0] = 0;
		FlagDataArr[10].Setting.PosArr[0] = new Vector2(7, 10000);
		FlagDataArr[10].Setting.UseHeadArr[0] = true;
		FlagDataArr[10].Setting.HeadPosArr[0] = new Vector2(163, -10000);
		FlagDataArr[10].Setting.InfoArr[0] = "第二个副本。。。";
		FlagDataArr[10].Setting.InfoPosArr[0] = new Vector2(0, -10000);

		FlagDataArr[11].Setting.Name = "继续执行副本03";
		FlagDataArr[11].Setting.StartLevel = 2;
		FlagDataArr[11].Setting.EndLevel = 5;
		FlagDataArr[11].Setting.StartID = 10;
		
		FlagDataArr[11].Setting.CMD = 6;
		FlagDataArr[11].Setting.UIBindIDArr[0] = 3;
		FlagDataArr[11].Setting.UIBindStatArr[0] = 0;
		FlagDataArr[11].Setting.PosArr[0] = new Vector2(7, 10000);
		FlagDataArr[11].Setting.UseHeadArr[0] = true;
		FlagDataArr[11].Setting.HeadPosArr[0] = new Vector2(163, -10000);
		FlagDataArr[11].Setting.InfoArr[0] = "第二个副本。。。";
		FlagDataArr[11].Setting.InfoPosArr[0] = new Vector2(0, -10000);

		FlagDataArr[12].Setting.Name = "卡牌升级";
		FlagDataArr[12].Setting.StartLevel = 2;
		FlagDataArr[12].Setting.EndLevel = 5;
		FlagDataArr[12].Setting.StartID = 11;
		
		// Flag 12 is the only CMD 3 flag; its first step binds UI id 19, which no other step in
		// this table uses.
		FlagDataArr[12].Setting.CMD = 3;
		FlagDataArr[12].Setting.UIBindIDArr[0] = 19;
		FlagDataArr[12].Setting.PosArr[0] = new Vector2(0, -281);
		FlagDataArr[12].Setting.UseHeadArr[0] = true;
		FlagDataArr[12].Setting.HeadPosArr[0] = new Vector2(163, -493);
		FlagDataArr[12].Setting.InfoArr[0] = "恭喜你升级了。。。";
		FlagDataArr[12].Setting.InfoPosArr[0] = new Vector2(0, -425);
		
		FlagDataArr[12].Setting.UIBindIDArr[1] = 2;
		FlagDataArr[12].Setting.PosArr[1] = new Vector2(-45, -440);
		FlagDataArr[12].Setting.UseHeadArr[1] = true;
		FlagDataArr[12].Setting.HeadPosArr[1] = new Vector2(208, -320);
		FlagDataArr[12].Setting.InfoArr[1] = "您真是太棒了！让我看看，这次您获得了卡牌，可以让您收服的小弟们升级哦！";
		FlagDataArr[12].Setting.InfoPosArr[1] = new Vector2(0, -320);
		
		FlagDataArr[12].Setting.UIBindIDArr[2] = 4;
		FlagDataArr[12].Setting.PosArr[2] = new Vector2(0, 240);
		FlagDataArr[12].Setting.UseHeadArr[2] = true;
		FlagDataArr[12].Setting.HeadPosArr[2] = new Vector2(140, -320);
		FlagDataArr[12].Setting.InfoArr[2] = "和之前一样，先选择需要升级的英雄";
		FlagDataArr[12].Setting.InfoPosArr[2] = new Vector2(0, -320);

		FlagDataArr[12].Setting.UIBindIDArr[3] = 16;
		FlagDataArr[12].Setting.PosArr[3] = new Vector2(-222, 194);
		FlagDataArr[12].Setting.UseHeadArr[3] = true;
		FlagDataArr[12].Setting.HeadPosArr[3] = new Vector2(167, -425);
		FlagDataArr[12].Setting.InfoArr[3] = "没错，然后点击升级按钮";
		FlagDataArr[12].Setting.InfoPosArr[3] = new Vector2(0, -425);
		
		FlagDataArr[12].Setting.UIBindIDArr[4] = 6;
		FlagDataArr[12].Setting.PosArr[4] = new Vector2(-100, -40);
		FlagDataArr[12].Setting.UseHeadArr[4] = true;
		FlagDataArr[12].Setting.HeadPosArr[4] = new Vector2(140, -320);
		FlagDataArr[12].Setting.InfoArr[4] = "再选择刚刚获得的卡牌，看，升级了！";
		FlagDataArr[12].Setting.InfoPosArr[4] = new Vector2(0, -320);
		
		FlagDataArr[12].Setting.UIBindIDArr[5] = 6;
		FlagDataArr[12].Setting.UIBindStatArr[5] = 2;
		FlagDataArr[12].Setting.PosArr[5] = new Vector2(162, 159);
		FlagDataArr[12].Setting.UseHeadArr[5] = true;
		FlagDataArr[12].Setting.HeadPosArr[5] = new Vector2(208, -320);
		FlagDataArr[12].Setting.InfoArr[5] = "嗯，天朝生存法则的第一课，就到这里~有机会我们还会再见面的！我先告辞啦，嘻嘻~";
		FlagDataArr[12].Setting.InfoPosArr[5] = new Vector2(0, -320);

		FlagDataArr[13].Setting.Name = "卡牌强化";
		FlagDataArr[13].Setting.StartLevel = 3;
		FlagDataArr[13].Setting.EndLevel = 5;
		FlagDataArr[13].Setting.StartID = 12;
		// Flag 13 sets TargetUI together with CMD 0, and its six steps bind UI ids 0, 1, 4, 16, 2
		// and 6 in that order.
		FlagDataArr[13].Setting.CMD = 0;
		FlagDataArr[13].Setting.TargetUI = 7;
		FlagDataArr[13].Setting.UIBindIDArr[0] = 0;
		FlagDataArr[13].Setting.PosArr[0] = new Vector2(-45, -440);
		FlagDataArr[13].Setting.UseHeadArr[0] = true;
		FlagDataArr[13].Setting.HeadPosArr[0] = new Vector2(200, -280);
		FlagDataArr[13].Setting.InfoArr[0] = "看来您获得了不少钱,这么多钱可以去强化增强实力了。";
		FlagDataArr[13].Setting.InfoPosArr[0] = new Vector2(0, -300);
		
		FlagDataArr[13].Setting.UIBindIDArr[1] = 1;
		FlagDataArr[13].Setting.PosArr[1] = new Vector2(-45, -440);
		FlagDataArr[13].Setting.UseHeadArr[1] = true;
		FlagDataArr[13].Setting.HeadPosArr[1] = new Vector2(200, -280);
		FlagDataArr[13].Setting.InfoArr[1] = "看来您获得了不少钱,这么多钱可以去强化增强实力了。";
		FlagDataArr[13].Setting.InfoPosArr[1] = new Vector2(0, -300);
		
		FlagDataArr[13].Setting.UIBindIDArr[2] = 4;
		FlagDataArr[13].Setting.PosArr[2] = new Vector2(0, 230);
		FlagDataArr[13].Setting.UseHeadArr[2] = true;
		FlagDataArr[13].Setting.HeadPosArr[2] = new Vector2(190, -320);
		FlagDataArr[13].Setting.InfoArr[2] = "和之前一样，先选择需要强化的英雄";
		FlagDataArr[13].Setting.InfoPosArr[2] = new Vector2(0, -300);
		
		FlagDataArr[13].Setting.UIBindIDArr[3] = 16;
		FlagDataArr[13].Setting.PosArr[3] = new Vector2(-222, 89);
		FlagDataArr[13].Setting.UseHeadArr[3] = true;
		FlagDataArr[13].Setting.HeadPosArr[3] = new Vector2(190, -320);
		FlagDataArr[13].Setting.InfoArr[3] = "没错，然后点击强化按钮";
		FlagDataArr[13].Setting.InfoPosArr[3] = new Vector2(0, -300);
		
		FlagDataArr[13].Setting.UIBindIDArr[4] = 2;
		FlagDataArr[13].Setting.PosArr[4] = new Vector2(-45, -440);
		FlagDataArr[13].Setting.UseHeadArr[4] = true;
		FlagDataArr[13].Setting.HeadPosArr[4] = new Vector2(200, -280);
		FlagDataArr[13].Setting.InfoArr[4] = "看来您获得了不少钱,这么多钱可以去强化增强实力了。";
		FlagDataArr[13].Setting.InfoPosArr[4] = new Vector2(0, -300);
		
		FlagDataArr[13].Setting.UIBindIDArr[5] = 6;
		FlagDataArr[13].Setting.PosArr[5] = new Vector2(-45, -440);
		FlagDataArr[13].Setting.UseHeadArr[5] = true;
		FlagDataArr[13].Setting.HeadPosArr[5] = new Vector2(200, -280);
		FlagDataArr[13].Setting.InfoArr[5] = "看来您获得了不少钱,这么多钱可以去强化增强实力了,返回到魔典";
		FlagDataArr[13].Setting.InfoPosArr[5] = new Vector2(0, -300);

		FlagDataArr[14].Setting.Name = "合成界面";
		FlagDataArr[14].Setting.StartLevel = 4;
		FlagDataArr[14].Setting.EndLevel = 10;
		FlagDataArr[14].Setting.StartID = 13;
		// Flag 14's range of 4 to 10 overlaps flag 13's range of 3 to 5 and flag 15's range of 10
		// to 20; steps 1 to 3 share one position and one text under UIBindIDs 4, 1 and 2.
		FlagDataArr[14].Setting.CMD = 0;
		FlagDataArr[14].Setting.TargetUI = 20;
		FlagDataArr[14].Setting.UIBindIDArr[0] = 0;
		FlagDataArr[14].Setting.PosArr[0] = new Vector2(0, -325);
		FlagDataArr[14].Setting.UseHeadArr[0] = true;
		FlagDataArr[14].Setting.HeadPosArr[0] = new Vector2(195, -148);
		FlagDataArr[14].Setting.InfoArr[0] = "点击合成按钮,就可以合成经验卡啦，这样升级就容易了。";
		FlagDataArr[14].Setting.InfoPosArr[0] = new Vector2(0, -161);
		
		FlagDataArr[14].Setting.UIBindIDArr[1] = 4;
		FlagDataArr[14].Setting.PosArr[1] = new Vector2(-230, -450);
		FlagDataArr[14].Setting.UseHeadArr[1] = true;
		FlagDataArr[14].Setting.HeadPosArr[1] = new Vector2(200, -280);
		FlagDataArr[14].Setting.InfoArr[1] = "想要卡牌等级升的更快些，我们需要去合成经验卡让我带您去吧。";
		FlagDataArr[14].Setting.InfoPosArr[1] = new Vector2(0, -300);
		
		FlagDataArr[14].Setting.UIBindIDArr[2] = 1;
		FlagDataArr[14].Setting.UIBindStatArr[2] = 0;
		FlagDataArr[14].Setting.PosArr[2] = new Vector2(-230, -450);
		FlagDataArr[14].Setting.UseHeadArr[2] = true;
		FlagDataArr[14].Setting.HeadPosArr[2] = new Vector2(200, -280);
		FlagDataArr[14].Setting.InfoArr[2] = "想要卡牌等级升的更快些，我们需要去合成经验卡让我带您去吧。";
		FlagDataArr[14].Setting.InfoPosArr[2] = new Vector2(0, -300);
		
		FlagDataArr[14].Setting.UIBindIDArr[3] = 2;
		FlagDataArr[14].Setting.PosArr[3] = new Vector2(-230, -450);
		FlagDataArr[14].Setting.UseHeadArr[3] = true;
		FlagDataArr[14].Setting.HeadPosArr[3] = new Vector2(200, -280);
		FlagDataArr[14].Setting.InfoArr[3] = "想要卡牌等级升的更快些，我们需要去合成经验卡让我带您去吧。";
		FlagDataArr[14].Setting.InfoPosArr[3] = new Vector2(0, -300);

		// Flag 15 is the last flag written and has the highest range, 10 to 20; slots 16 and above
		// keep only the IDs set in InitFlag and FlagData's defaults.
		FlagDataArr[15].Setting.Name = "10级上阵";
		FlagDataArr[15].Setting.StartLevel = 10;
		FlagDataArr[15].Setting.EndLevel = 20;
		FlagDataArr[15].Setting.StartID = 14;
		FlagDataArr[15].Setting.CMD = 0;
		FlagDataArr[15].Setting.TargetUI = 5;
		FlagDataArr[15].Setting.UIBindIDArr[0] = 0;
		FlagDataArr[15].Setting.PosArr[0] = new Vector2(-44, -445);
		FlagDataArr[15].Setting.UseHeadArr[0] = true;
		FlagDataArr[15].Setting.HeadPosArr[0] = new Vector2(200, -320);
		FlagDataArr[15].Setting.InfoArr[0] = "您已经到达了10级，现在可以带6个队友作战啦，点击“魔典”按钮查看阵形";
		FlagDataArr[15].Setting.InfoPosArr[0] = new Vector2(0, -320);
		
		FlagDataArr[15].Setting.UIBindIDArr[1] = 4;
		FlagDataArr[15].Setting.PosArr[1] = new Vector2(0, -28);
		FlagDataArr[15].Setting.UseHeadArr[1] = true;
		FlagDataArr[15].Setting.HeadPosArr[1] = new Vector2(200, -150);
		FlagDataArr[15].Setting.InfoArr[1] = "您已经到达了10级，现在可以带6个队友作战啦。";
		FlagDataArr[15].Setting.InfoPosArr[1] = new Vector2(0, -150);
		
		FlagDataArr[15].Setting.UIBindIDArr[2] = 1;
		FlagDataArr[15].Setting.UIBindStatArr[2] = 0;
		FlagDataArr[15].Setting.PosArr[2] = new Vector2(-44, -445);
		FlagDataArr[15].Setting.UseHeadArr[2] = true;
		FlagDataArr[15].Setting.HeadPosArr[2] = new Vector2(200, -320);
		FlagDataArr[15].Setting.InfoArr[2] = "您已经到达了10级，现在可以带6个队友作战啦，点击“魔典”按钮查看阵形";
		FlagDataArr[15].Setting.InfoPosArr[2] = new Vector2(0, -320);
		
		FlagDataArr[15].Setting.UIBindIDArr[3] = 2;
		FlagDataArr[15].Setting.PosArr[3] = new Vector2(-45, -440);
		FlagDataArr[15].Setting.UseHeadArr[3] = true;
		FlagDataArr[15].Setting.HeadPosArr[3] = new Vector2(200, -320);
		FlagDataArr[15].Setting.InfoArr[3] = "您已经到达了10级，现在可以带6个队友作战啦，现在就去GO~";
		FlagDataArr[15].Setting.InfoPosArr[3] = new Vector2(0, -320);
	}
}
