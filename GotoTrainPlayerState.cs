/*
 * Sets up the route into the train player screen. Entering links GOTO_TRAINPLAYER to fade out,
 * then SCREEN_TRAINPLAYER, then fade in. Each update changes to the successor linked to
 * GOTO_TRAINPLAYER once takeState returns one.
 */
using UnityEngine;



[System.Serializable]
public class GotoTrainPlayerState : GameState
{
    public GotoTrainPlayerState()
    {
    }

    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);

        // The links must exist before update calls takeState for this state.
        p_gameController.connectState(GameState.GOTO_TRAINPLAYER, GameState.FADE_OUT_STATE);
        p_gameController.connectState(GameState.FADE_OUT_STATE, GameState.SCREEN_TRAINPLAYER);
        p_gameController.connectState(GameState.SCREEN_TRAINPLAYER, GameState.FADE_IN_STATE);
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);

        string newState = p_gameController.takeState(GameState.GOTO_TRAINPLAYER);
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
