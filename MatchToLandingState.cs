/*
 * Sets up the route from a match back to the landing screen. Entering links MATCH_TO_LANDING
 * through 3D unload, asset unload and roster preload to the landing fade-in. Each update follows
 * the link from MATCH_TO_LANDING once takeState returns one.
 */
using UnityEngine;

[System.Serializable]
public class MatchToLandingState : GameState
{
    public MatchToLandingState()
    {
    }

    public override void enter(GameController p_gameController)
    {
		base.enter(p_gameController);

		p_gameController.connectState(GameState.MATCH_TO_LANDING, GameState.UNLOAD3D_STATE);
		p_gameController.connectState(GameState.UNLOAD3D_STATE, GameState.UNLOADASSETS_STATE);
		p_gameController.connectState(GameState.UNLOADASSETS_STATE, GameState.PRELOAD_ROSTER_STATE);
		p_gameController.connectState(GameState.PRELOAD_ROSTER_STATE, GameState.LANDING_FADEIN_STATE);
    }

    public override void update(GameController p_gameController, int p_time)
    {
		base.update(p_gameController, p_time);

		string newState = p_gameController.takeState(GameState.MATCH_TO_LANDING);
		if (null != newState)
		{
			p_gameController.changeState(newState);
		}
	}
}
