using UnityEngine;
using UnityScript.Lang;

public class CompilerGenerated
{
	public delegate void ic(Array args);
	public delegate void ih(GameObject button);
	public delegate void ii();
	public delegate void ij(Array args, int slot, int index, NL2DButtonUI headBtn, GameObject obj, bool pressed);
	public delegate void ik(Array args, int slot, int index, NL2DButtonUI headBtn, GameObject obj, Vector2 delta);
}
