// Stand-in for the NGUI widgets (global namespace, as NGUI has them; NGUI cannot be had here): values are kept, nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIPanel : MonoBehaviour
{
	public int depth;
	public Vector4 baseClipRegion;
}

public class UIToggle : MonoBehaviour
{
	public bool value, instantTween, optionCanBeNone;
}

// Plays over duration seconds of scaled time, then disables itself (NGUI's "Once" style).
public class UITweener : MonoBehaviour
{
	public float duration = 1f, tweenFactor;
	bool forward = true;
	public void Play(bool forward) { this.forward = forward; enabled = true; }
	public void ResetToBeginning() { tweenFactor = forward ? 0f : 1f; }
	void Update()
	{
		tweenFactor = Mathf.Clamp01(tweenFactor + (duration > 0f ? Time.deltaTime / duration : 1f) * (forward ? 1f : -1f));
		if (tweenFactor == (forward ? 1f : 0f)) enabled = false;
	}
}

/// <summary>
/// Unlike NGUI's TweenAlpha, this stub has no from, to or value and changes no widget's alpha: only
/// the inherited tweenFactor moves.
/// </summary>
public class TweenAlpha : UITweener { }

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);
	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

	public static UIEventListener Get(GameObject go)
	{
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}
}
