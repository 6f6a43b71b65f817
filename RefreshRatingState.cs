/// <summary>
/// Recomputes the team rating from the current lineup, then goes to the state linked to
/// REFRESH_RATING.
/// </summary>
[System.Serializable]
public class RefreshRatingState : GameState
{
	static int LOADING_DONE = 95;

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		Game game = p_gameController.game;
		game.user.refreshRating();
		// Only raises the meter while loading, so a later visit does not move it back.
		if (game.loading < LOADING_DONE)
			game.loading = LOADING_DONE;
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		string next = p_gameController.takeState(GameState.REFRESH_RATING);
		if (null != next)
			p_gameController.changeState(next);
	}
}
