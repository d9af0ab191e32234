using UnityEngine;
using System.Collections;

// Effect prefabs are the children of this object's type groups (kept inactive), e.g. "MapEffect/win".
// A shown effect is a named copy under this object that lives for its time.
[System.Serializable]
public class EffectManager : MonoBehaviour {

	public virtual GameObject GetEffectPrefab(string effectName, string effectType)
	{
		Transform prefab = transform.Find(effectType + "/" + effectName);
		if(prefab == null)
			return null;
		return prefab.gameObject;
	}

	/// <summary>
	/// act false only asks for the prefab (preload). An up side effect (srcDown false) is turned upside down.
	/// </summary>
	public virtual IEnumerator AddTypeEffect(string effectName, string effectType, Vector3 pos, float delayTime, float lastTime, int infiniteFactor, bool srcDown, bool act)
	{
		if(effectName == string.Empty) yield break;
		GameObject prefab = GetEffectPrefab(effectName, effectType);
		if(prefab == null) {
			print("effect " + effectType + "/" + effectName + " not found"); yield break;
		}
		if(!act) yield break;
		if(delayTime > 0)
			yield return new WaitForSeconds(delayTime);

		GameObject effect = (GameObject)Object.Instantiate(prefab, pos, prefab.transform.rotation);
		effect.SetActive(true);
		if(!srcDown) {
			Vector3 effectScale = effect.transform.localScale;
			effectScale.y = -effectScale.y;
			effect.transform.localScale = effectScale;
		}
		ShowEffect(effect, effectName, lastTime);
	}

	/// <summary>
	/// Shows the signed HP change (+20, -51) on a label; numberType names the number style.
	/// </summary>
	public virtual IEnumerator CreateNumberEffect(int number, int numberType, Vector3 pos, float delayTime, float lastTime, int infiniteFactor)
	{
		if(delayTime > 0)
			yield return new WaitForSeconds(delayTime);

		GameObject effect = new GameObject();
		effect.transform.position = pos;
		UILabel label = effect.AddComponent<UILabel>();
		label.text = (number > 0 ? "+" : "") + number;
		ShowEffect(effect, "Number" + numberType, lastTime);
	}

	void ShowEffect(GameObject effect, string effectName, float lastTime)
	{
		effect.name = effectName;
		effect.tag = "EffectObj";//as bullets
		effect.transform.parent = transform;
		Object.Destroy(effect, lastTime);
	}

	// Removes every shown effect and bullet.
	public virtual void ClearAllEffects()
	{
		foreach(GameObject effect in GameObject.FindGameObjectsWithTag("EffectObj"))
			Object.Destroy(effect);
	}
}
