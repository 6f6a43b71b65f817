/// <summary>
/// Sets up the match, the game settings, the camera and the idle court once the player and the
/// static data are known, then goes on to LOAD_JSON_STATE.
/// </summary>
[System.Serializable]
public class InitializeGameState : GameState
{
	static int LOADING_WEIGHT = 4;
	static int LOADING_START = 6;

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		Game game = p_gameController.game;
		game.startInit();
		game.loading = LOADING_WEIGHT + LOADING_START;
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		p_gameController.changeState(GameState.LOAD_JSON_STATE);
	}
}
