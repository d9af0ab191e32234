using UnityEngine;
using System.Collections;

// A coin dropped by a heavy hit: after showing for LastTime the damage it stands for goes to the battle's bonus.
[System.Serializable]
public class BattleGold : MonoBehaviour {

	public float LastTime = 0.3f;

	public virtual IEnumerator AddValue(int addNum, BattleCore battle)
	{
		yield return new WaitForSeconds(LastTime);
		battle.BonusScore = battle.BonusScore - addNum;
		Object.Destroy(gameObject);
	}
}
