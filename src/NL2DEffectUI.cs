using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class NL2DEffectUI : NL2DBaseUI
{
	// Effect id i: its object and how long it shows.
	public GameObject[] EffectObjArr;
	public float[] EffectTimeArr;

	public virtual IEnumerator ShowEffect(int id)
	{
		GameObject effect = EffectObjArr[id];
		effect.SetActive(true);
		yield return new WaitForSeconds(EffectTimeArr[id]);
		effect.SetActive(false);
	}
}
