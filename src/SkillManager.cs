using UnityEngine;

// The battle skills are the SkillData of this object's children.
[System.Serializable]
public class SkillManager : MonoBehaviour {

	public virtual SkillData GetSkillData(int skillID)
	{
		foreach(Transform child in transform)
		{
			SkillData data = child.GetComponent(typeof(SkillData)) as SkillData;
			if(data && data.SkillID == skillID)
				return data;
		}
		return null;
	}
}
