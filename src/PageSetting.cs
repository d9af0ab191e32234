using System;

[Serializable]
public struct PageSetting
{
	public NL2DPageChangeType PageChangeType;
	// Distance the list moves for one page step.
	public float ChangePositionValue;
}
