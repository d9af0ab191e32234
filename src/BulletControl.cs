using UnityEngine;
using System.Collections;

[System.Serializable]
public class BulletControl : MonoBehaviour {

	private EffectManager _EffectManager = null;

	public virtual void InitBulletEffect(EffectManager effectManager)
	{
		_EffectManager = effectManager;
	}

	/// <summary>
	/// Flies from srcPos to destPos (both raised by addPos) in lastTime. A bullet made from an effect
	/// prefab flies under the effect manager.
	/// </summary>
	public virtual IEnumerator ShootToDest(Vector3 srcPos, Vector3 destPos, float lastTime, Vector3 addPos, bool prefab)
	{
		if(prefab && _EffectManager)
			transform.parent = _EffectManager.transform;
		float startTime = Time.time;
		while(this)
		{
			float part = lastTime > 0 ? (Time.time - startTime) / lastTime : 1;
			if(part > 1) part = 1;
			transform.position = srcPos + (destPos - srcPos) * part + addPos;
			if(part >= 1) yield break;
			yield return null;
		}
	}
}
