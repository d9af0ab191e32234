/*
 * Skill table built on first lookup from the entries written in InitSkillInfo. GetSkill fills the
 * array lazily and returns null for ids outside it. CountPower reads the skill id from state
 * [2][0] and the level from [1], then multiplies the skill's AT by that level.
 */
using System;
using Array = UnityScript.Lang.Array;

// The skill table (PackData.SkillInfoManager).
[Serializable]
public class SkillDataInfo
{
	private SkillInfoContent[] SkillInfoArr;

	public virtual SkillInfoContent GetSkill(int id)
	{
		if (SkillInfoArr == null)
			InitSkillInfo();
		if (id < 0 || id >= SkillInfoArr.Length)
			return null;
		return SkillInfoArr[id];
	}

	// The skill's attack times its level; 0 without a skill.
	public virtual int CountPower(Array skillState)
	{
		if (skillState == null)
			return 0;
		SkillInfoContent cont = GetSkill((int)((Array)skillState[2])[0]);
		// For example, id 0 (AT 120) at level 3 gives 360; an unknown id gives 0.
		return cont == null ? 0 : cont.AT * (int)skillState[1];
	}

	private void InitSkillInfo()
	{
		SkillInfoArr = new SkillInfoContent[] {
			NewSkill(0, "烈焰斩", "挥剑引出烈焰，重创一名敌人。", 5, 0, 120, true, "伤害", "主动释放"),
			NewSkill(1, "玄冰护体", "寒冰护住全身，减少受到的伤害。", 5, 1, 80, false, "减伤", "被动生效")
		};
	}

	private static SkillInfoContent NewSkill(int id, string name, string describe, int maxLevel, int area, int at, bool active, string atDescribe, string exDescribe)
	{
		SkillInfoContent s = new SkillInfoContent();
		s.ID = id;
		s.Name = name;
		s.Describe = describe;
		s.MaxLevel = maxLevel;
		s.AreaID = area;
		s.AT = at;
		s.ActiveType = active;
		s.ATDescribe = atDescribe;
		s.EXDescribe = exDescribe;
		// One entry per level from 0 to maxLevel, rising 20 a step: maxLevel 5 gives " 100%" up to
		// " 200%".
		s.LVDescribe = new string[maxLevel + 1];
		for (int i = 0; i <= maxLevel; i++)
			s.LVDescribe[i] = " " + (100 + 20 * i) + "%";
		return s;
	}
}
