using System;
using Array = UnityScript.Lang.Array;

[Serializable]
public class CardInfoContent
{
	// Stat keys in the order of BaseArr, GrowArr and the state's stat bonus array.
	public static string[] StatKeyArr = new string[] { "HP", "ATTACK", "DEFENSE", "MAGIC", "RESIST", "CRITRATE", "HITRATE", "DODGERATE", "HEAL", "CRITRESISTRATE" };

	public int CardID = -1;
	// The picture (CardManager) id.
	public int ShowID = -1;
	public string Name = string.Empty;
	public int ClassID;
	public string ClassName = string.Empty;
	public int AreaID;
	public int Star;
	// 0 a fighting card, 1 an exp card.
	public int UsefulID;
	public int ActType = -1;
	public int ActNum;
	public int MaxLevel = 1;
	// The skill the card carries, -1 none.
	public int SkillID = -1;
	public string Describe = string.Empty;
	public string ATDescribe = string.Empty;
	public string EXDescribe = string.Empty;
	public int[] BaseArr = new int[10];
	public int[] GrowArr = new int[10];

	// Level 1 value plus the growth per level; each add count above 1 gives 10%, the attack bonus adds to
	// ATTACK, each equip level gives 10%, then the state's own bonus for the stat.
	public virtual int GetTypeLevelBaseData(int orgLevel, string statKey, int cardAT, float equipLv, int level, Array confirm2)
	{
		int k = System.Array.IndexOf(StatKeyArr, statKey);
		if (k < 0)
			return 0;
		float v = BaseArr[k] + GrowArr[k] * (orgLevel - 1);
		v *= 1f + 0.1f * (level - 1);
		if (k == 1)
			v += cardAT;
		v *= 1f + equipLv / 10f;
		if (confirm2 != null && k < confirm2.length)
			v += Convert.ToSingle(confirm2[k]);
		return (int)v;
	}
}
