/// <summary>
/// Kinds of page change; UPDOWN is the single value declared.
/// </summary>
public enum NL2DPageChangeType
{
	UPDOWN
}
