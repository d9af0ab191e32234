using UnityEngine;
using System.Collections;

// The card's look on the board: its layers (set by BattleCardControl.InitCard) and its Animator,
// where each action, the rage stage and the fungus state are bools.
[System.Serializable]
public class BattleCardAnimationControl : MonoBehaviour {

	public BattleCore Battle = null;

	public GameObject ShowObject = null;
	public GameObject EffectShowObject = null;
	public GameObject FrontShowObject = null;
	public GameObject FullShowObject = null;
	public GameObject FullEffectShowObject = null;
	public GameObject FullFrontShowObject = null;
	public GameObject BossFrontShowObject = null;
	public GameObject BossBackShowObject = null;
	public GameObject BackObject = null;
	public GameObject ClassObject = null;
	public GameObject FrameObject = null;
	public GameObject ActionNextObject = null;
	public GameObject[] ActObject = new GameObject[0];
	public int[] ActData = new int[0];
	public Texture2D[] ShowActTex = new Texture2D[0];
	public Texture2D[] ShowActNumberTex = new Texture2D[0];

	public virtual IEnumerator InitControl()
	{
		Animator anim = GetComponent<Animator>();
		if(anim) anim.SetBool("Fungus", false);
		SetRage(0);
		yield break;
	}

	public virtual void SetRage(int stage)
	{
		Animator anim = GetComponent<Animator>();
		if(!anim) return;
		anim.SetBool("Rage1", stage == 1);
		anim.SetBool("Rage2", stage == 2);
	}

	/// <summary>
	/// Plays actionName after delay for last seconds. The acting card of a skill with a front close-up
	/// (ProcessAction sets WaitEffectNum to -1 for it) starts the final cast: FinalCast goes true at once,
	/// WaitEffectNum counts 1 while the action plays and 0 when it is over.
	/// </summary>
	public virtual IEnumerator PlayAction(string actionName, float delay, float last, int turnNum, bool srcAction, bool fungus)
	{
		bool finalCast = srcAction && Battle && Battle.WaitEffectNum < 0;
		if(finalCast) Battle.FinalCast = true;
		// WaitEffectNum stays -1 until the next frame at least, so ProcessAction still starts the front show.
		yield return new WaitForSeconds(delay);
		if(finalCast) Battle.WaitEffectNum = 1;

		Animator anim = this ? GetComponent<Animator>() : null;
		if(anim && actionName != string.Empty) {
			anim.SetBool(actionName, true);
			anim.SetBool("Fungus", fungus);
		}
		yield return new WaitForSeconds(last);

		if(anim && actionName != string.Empty)
			anim.SetBool(actionName, false);
		if(finalCast) Battle.WaitEffectNum = 0;
	}
}
