using System;
using UnityEngine;

[Serializable]
public class NodeContent
{
	public int ID;
	public string Name;
	public string Describe;
	public Vector2 Pos;
	public int PicID;
	public int BossID;
	// Card shown for the node; -1 shows the boss card.
	public int ShowID = -1;
	public Rect ScreenRect;
	public bool UseScreen;
	// Map object type of the node (1 is the boss look).
	public int TypeID;
	public int SkillID = -1;
	public string BossInfo = "";
	public string BossContent = "";
	public int BossLevel;
	public int Money;
	public int Exp;
	public int Action;
	public DropContent Drop = new DropContent();
	public FilmContent Film;
	// Played instead of Film when the caller asks for the hidden film.
	public FilmContent FilmHide;
}
