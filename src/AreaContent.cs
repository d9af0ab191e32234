using System;

[Serializable]
public class AreaContent
{
	public int ID;
	public string Name;
	public int PicID;
	public string Describe;
}
