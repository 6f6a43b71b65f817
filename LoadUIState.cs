using UnityEngine;

/// <summary>
/// Lays the UI out for the current screen size and wires the end of loading: the player's roster,
/// the team rating, then GAME_LOADED.
/// </summary>
[System.Serializable]
public class LoadUIState : GameState
{
	static int LOADING_WEIGHT = 10;
	static int LOADING_START = 20;

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		UIElement.handleResize();
		p_gameController.game.loading = LOADING_WEIGHT + LOADING_START;

		p_gameController.connectState(GameState.PRELOAD_ROSTER_STATE, GameState.REFRESH_RATING);
		p_gameController.connectState(GameState.REFRESH_RATING, GameState.GAME_LOADED);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		p_gameController.changeState(GameState.PRELOAD_ROSTER_STATE);
	}
}
