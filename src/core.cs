public class core
{
	// Preset asset-loading mode: the UI manager then skips its frame logic and keeps the UI camera off until logon.
	public static bool Preset = false;
}
