/// <summary>
/// Game mode selector; PLAYER2DALL is the only mode declared here.
/// </summary>
public enum GameMode
{
	PLAYER2DALL
}
