using UnityEngine;

// HP (or SP) of a battle card; a UISlider on this object shows HP / MaxHP.
[System.Serializable]
public class BattleHpControl : MonoBehaviour {

	public int HP = 0;
	public int MaxHP = 0;

	public virtual void InitData(int maxHP)
	{
		MaxHP = maxHP;
		SetHP(maxHP);
	}

	// Returns the HP left.
	public virtual int AddHP(int addNum)
	{
		return SetHP(HP + addNum);
	}

	public virtual int SetHP(int hp)
	{
		HP = hp < 0 ? 0 : (hp > MaxHP ? MaxHP : hp);
		UISlider bar = GetComponent<UISlider>();
		if(bar)
			bar.value = MaxHP > 0 ? 1f * HP / MaxHP : 0;
		return HP;
	}
}
