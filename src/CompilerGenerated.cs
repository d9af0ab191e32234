/*
 * Delegate types used as callbacks: Callback drives NL2DPageController's page refresh, and the
 * Head ones carry slot, index, button and press or drag data.
 */
using UnityEngine;
using UnityScript.Lang;

public class CompilerGenerated
{
	public delegate void ArgsCallback(Array args);
	public delegate void Callback();
	public delegate void HeadPressCallback(Array args, int slot, int index, NL2DButtonUI headBtn, GameObject obj, bool pressed);
	public delegate void HeadDragCallback(Array args, int slot, int index, NL2DButtonUI headBtn, GameObject obj, Vector2 delta);
}
