using UnityEngine;
using System.Collections;

// A coin dropped by a heavy hit: after showing for 0.3 s the damage it stands for goes to the battle's bonus.
[System.Serializable]
public class BattleGold : MonoBehaviour {

	public virtual IEnumerator AddValue(int addNum, BattleCore battle)
	{
		yield return new WaitForSeconds(0.3f);
		battle.BonusScore = battle.BonusScore - addNum;
		Object.Destroy(gameObject);
	}
}
