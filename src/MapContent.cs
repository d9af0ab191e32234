using System;
using UnityEngine;

[Serializable]
public class MapContent
{
	public int ID;
	public int AreaID;
	public string Name;
	public int Level;
	public string Describe;
	public string Position;
	public int PicID;
	public int BossID;
	// Card shown for the map; -1 shows the boss card.
	public int ShowID = -1;
	// The sub id checked against the "Story" rights; -1 is a plain story map.
	public int TypeID = -1;
	// Extra action cost of the map's first node.
	public int Action;
	public Vector2 Size;
	// Number of nodes in use: NodeContentArr[0..MaxID-1].
	public int MaxID;
	public NodeContent[] NodeContentArr;
	public FilmContent Film;

	// Tells each film of the map where it plays (node -1 is the map's own film).
	public virtual void FreshData()
	{
		if (Film != null)
		{
			Film.MapID = ID;
			Film.NodeID = -1;
		}
		for (int i = 0; i < MaxID; i++)
		{
			NodeContent node = NodeContentArr[i];
			if (node.Film != null)
			{
				node.Film.MapID = ID;
				node.Film.NodeID = i;
			}
			if (node.FilmHide != null)
			{
				node.FilmHide.MapID = ID;
				node.FilmHide.NodeID = i;
			}
		}
	}
}
