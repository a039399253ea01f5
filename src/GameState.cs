/// <summary>
/// The states of a match or level, read by the game loops.
/// </summary>
public enum GameState
{
	Playing,
	BlockedGame,
	GameOver,
	Win,
	Tutorial
}
