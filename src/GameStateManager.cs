/// <summary>
/// Holds the global game state, which starts as Intro on first access.
/// </summary>
public static class GameStateManager
{
	static GameStateManager()
	{
		GameState = GameState.Intro;
	}

	public static GameState GameState { get; set; }
}
