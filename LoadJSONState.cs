/// <summary>
/// Loads the JSON tables the game ships in Resources (the skill unlock table), then goes on to
/// LOAD_UI_STATE.
/// </summary>
[System.Serializable]
public class LoadJSONState : GameState
{
	static int LOADING_WEIGHT = 10;
	static int LOADING_START = 10;

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		// The first instance() reads the table; later calls reuse it.
		ActionReqUtil.instance();
		p_gameController.game.loading = LOADING_WEIGHT + LOADING_START;
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		p_gameController.changeState(GameState.LOAD_UI_STATE);
	}
}
