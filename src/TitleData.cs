using System;

/// <summary>
/// One intro page: Type -1 is an unused slot, 0 a text page, 1 a page with answer options.
/// </summary>
[Serializable]
public class TitleData
{
	public int ID;
	public int Type = -1;
	public string Info = String.Empty;
	public string[] Options = new string[] { String.Empty, String.Empty, String.Empty, String.Empty };
}
