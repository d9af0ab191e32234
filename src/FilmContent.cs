using System;

[Serializable]
public class FilmContent
{
	public int MapID = -1;
	public int NodeID = -1;
	public FilmTalkContent[] TalkDataArr = new FilmTalkContent[0];

	// True when there is no first frame to show.
	public virtual bool CheckEmpty()
	{
		return TalkDataArr == null || TalkDataArr.Length == 0 || TalkDataArr[0] == null;
	}
}
