/// <summary>
/// Leaves a match through the same unload chain as the reward route. The last hop instead returns
/// to the state named by the user's startMatchState. Update follows the link for
/// GOTO_PREV_FROM_MATCH.
/// </summary>
[System.Serializable]
public class GotoPrevFromMatchState : GameState
{
    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);
        p_gameController.connectState(GameState.GOTO_PREV_FROM_MATCH, GameState.UNLOAD3D_STATE);
        p_gameController.connectState(GameState.UNLOAD3D_STATE, GameState.UNLOADASSETS_STATE);
        // The final target is read from user.startMatchState at the moment this state is entered.
        p_gameController.connectState(GameState.UNLOADASSETS_STATE, p_gameController.game.user.startMatchState);
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);

        string param1 = (string)p_gameController.takeState(GameState.GOTO_PREV_FROM_MATCH);
        if (null != param1)
        {
            p_gameController.changeState(param1);
        }
    }
}
