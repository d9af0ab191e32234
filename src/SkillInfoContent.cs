/*
 * Data record of one skill, with defaults of ID -1, MaxLevel 1, empty texts and no level
 * descriptions.
 */
using System;

[Serializable]
public class SkillInfoContent
{
	public int ID = -1;
	public string Name = string.Empty;
	public string Describe = string.Empty;
	public int MaxLevel = 1;
	public int AreaID;
	public int AT;
	public bool ActiveType;
	// Indexed by level, 0..MaxLevel.
	public string[] LVDescribe = new string[0];
	public string ATDescribe = string.Empty;
	public string EXDescribe = string.Empty;
}
