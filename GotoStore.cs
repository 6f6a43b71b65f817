/*
 * Sets up the route into the store. Entering links GOTO_STORE to fade out, then store data fetch,
 * then the store screen, then fade in. Each update takes the successor linked to GOTO_STORE and
 * changes to it once one is returned.
 */
using UnityEngine;

[System.Serializable]
public class GotoStore : GameState
{
    public GotoStore()
    {
    }

    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);

        // The links are registered on entry, before update asks for the successor of this state.
        p_gameController.connectState(GameState.GOTO_STORE, GameState.FADE_OUT_STATE);
        p_gameController.connectState(GameState.FADE_OUT_STATE, GameState.GET_STOREDATA);
        p_gameController.connectState(GameState.GET_STOREDATA, GameState.SCREEN_STORE);
        p_gameController.connectState(GameState.SCREEN_STORE, GameState.FADE_IN_STATE);
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);

        string newState = p_gameController.takeState(GameState.GOTO_STORE);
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
