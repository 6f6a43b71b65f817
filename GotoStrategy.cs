/*
 * Sets up the route into the strategy screen. Entering links GOTO_STRATEGY to fade out, then the
 * strategy screen, then fade in. Each update follows the link from GOTO_STRATEGY once takeState
 * returns one.
 */
using UnityEngine;

[System.Serializable]
public class GotoStrategy : GameState
{
    public GotoStrategy()
    {
    }

    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);

        // The links must exist before update calls takeState for this state.
        p_gameController.connectState(GameState.GOTO_STRATEGY, GameState.FADE_OUT_STATE);
        p_gameController.connectState(GameState.FADE_OUT_STATE, GameState.SCREEN_STRATEGY);
        p_gameController.connectState(GameState.SCREEN_STRATEGY, GameState.FADE_IN_STATE);
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);

        string newState = p_gameController.takeState(GameState.GOTO_STRATEGY);
        if (null != newState)
        {
            p_gameController.changeState(newState);
        }
    }

    public override void exit(GameController p_gameController)
    {
        base.exit(p_gameController);
    }

}
