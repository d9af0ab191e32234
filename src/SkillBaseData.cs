using UnityEngine;

// The show data of a battle skill (SkillData.BaseData). A negative time keeps the BattleCore default.
[System.Serializable]
public class SkillBaseData {

	public bool UseFrontAction = false;//final cast: front close-up, the action waits for its effect to end

	public string SrcActionName = "";
	public string DestActionName = "";
	public string BulletEffectName = "";
	public string SrcEffectName = "";
	public string DestEffectName = "";
	public string MapEffectName = "";
	public string SrcMapEffectName = "";
	public string DestMapEffectName = "";
	public string[] SrcActionNameGroup = new string[0];//[down side, up side]
	public string[] DestActionNameGroup = new string[0];

	public float SrcActionDelayTime = -1;
	public float DestActionDelayTime = -1;
	public float SrcActionLastTime = -1;
	public float DestActionLastTime = -1;
	public float SrcDelayTime = -1;
	public float SrcLastTime = -1;
	public float BulletDelayTime = -1;
	public float BulletLastTime = -1;
	public float DestDelayTime = -1;
	public float DestLastTime = -1;
	public float MapDelayTime = -1;
	public float MapLastTime = -1;
	public float NumEffectDelayTime = -1;
	public float HPEffectDelayTime = -1;
	public float SrcMapEffectDelayTime = -1;
	public float SrcMapEffectLastTime = -1;
	public float DestMapEffectDelayTime = -1;
	public float DestMapEffectLastTime = -1;
	public float TurnActionTime = -1;
}
