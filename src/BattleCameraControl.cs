using UnityEngine;

// Moves the battle camera to the marker named like the mode ("BattleMode", "StoryMode") beside it.
[System.Serializable]
public class BattleCameraControl : MonoBehaviour {

	public virtual void SetToMode(string mode)
	{
		Transform point = transform.parent ? transform.parent.Find(mode) : null;
		if(point == null) {
			print("camera mode " + mode + " not found"); return;
		}
		transform.localPosition = point.localPosition;
		transform.localRotation = point.localRotation;
	}
}
