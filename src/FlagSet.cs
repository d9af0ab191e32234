using System;
using UnityEngine;

/// <summary>
/// One guide flag's setting: its level range, the flag it follows, how it is done, and its steps.
/// Index k of UIBindIDArr, UIBindStatArr, PosArr, UseHeadArr, HeadPosArr, InfoArr and InfoPosArr
/// describe step k: the screen (index in NL2DGuideUI.UseUIArr) and screen state it binds, and where
/// the focus, head and text show.
/// </summary>
[Serializable]
public class FlagSet
{
	public int MaxStepNum = 8;
	public int ID;
	public string Name = String.Empty;
	// -1: not in the table (StartLevel), no flag before it (StartID).
	public int StartLevel = -1;
	public int EndLevel = -1;
	public int StartID = -1;
	// CMD 0: the flag is done when the player reaches the screen TargetUI.
	public int CMD;
	public int TargetUI;
	public int[] UIBindIDArr;
	public int[] UIBindStatArr;
	public Vector2[] PosArr;
	public bool[] UseHeadArr;
	public Vector2[] HeadPosArr;
	public string[] InfoArr;
	public Vector2[] InfoPosArr;
	[NonSerialized]
	public int StepNum;

	public FlagSet()
	{
		UIBindIDArr = new int[MaxStepNum];
		UIBindStatArr = new int[MaxStepNum];
		PosArr = new Vector2[MaxStepNum];
		UseHeadArr = new bool[MaxStepNum];
		HeadPosArr = new Vector2[MaxStepNum];
		InfoArr = new string[MaxStepNum];
		InfoPosArr = new Vector2[MaxStepNum];
		for (int i = 0; i < MaxStepNum; i++)
		{
			UIBindIDArr[i] = -1;
			InfoArr[i] = String.Empty;
		}
	}

	/// <summary>
	/// Counts the steps: they are filled from index 0 on, and a step binds a screen.
	/// </summary>
	public virtual void SetData()
	{
		StepNum = 0;
		while (StepNum < UIBindIDArr.Length && UIBindIDArr[StepNum] > -1)
			StepNum++;
	}
}
