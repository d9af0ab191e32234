using UnityEngine;

[System.Serializable]
public class SkillData : MonoBehaviour {

	public int SkillID = 0;//skill id of the battle data (0 plain attack and -1 stun have none)
	public SkillBaseData BaseData = new SkillBaseData();
	public Texture2D FinalPic = null;//skill name picture of the final cast

	public virtual Texture2D GetFinalPic()
	{
		return FinalPic;
	}
}
