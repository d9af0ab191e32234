using System;

[Serializable]
public class FilmTalkContent
{
	// A negative id hides that part of the frame.
	public int BackID = -1;
	public int ShowLeftID = -1;
	public int ShowRightID = -1;
	public int ShowBackID = -1;
	public int VoiceID = -1;
	public string HeadName = "";
	public string Content = "";
}
