/*
 * Sets up the route from the landing screen into a match. Entering links LANDING_TO_MATCH to
 * ENTER_MATCH_STATE and then IN_MATCH_STATE. Each update changes to the successor of
 * LANDING_TO_MATCH once takeState returns one.
 */
using UnityEngine;

[System.Serializable]
public class LandingToMatchState : GameState
{
    public LandingToMatchState()
    {
    }

    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);

        p_gameController.connectState(GameState.LANDING_TO_MATCH, GameState.ENTER_MATCH_STATE);
        p_gameController.connectState(GameState.ENTER_MATCH_STATE, GameState.IN_MATCH_STATE);
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);

        string newState = p_gameController.takeState(GameState.LANDING_TO_MATCH);
        if (null != newState)
        {
            p_gameController.changeState(newState);
        }
    }
}
