using System;

/// <summary>
/// A guide flag of the table: its ID is its index in the flag table and its user flag number.
/// </summary>
[Serializable]
public class FlagData
{
	public int ID;
	public FlagSet Setting = new FlagSet();
}
