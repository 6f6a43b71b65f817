/// <summary>
/// Routes from a match to the reward screen through an unload chain. Enter links GOTO_MATCHREWARD
/// to UNLOAD3D_STATE, UNLOAD3D_STATE to UNLOADASSETS_STATE, and UNLOADASSETS_STATE to
/// SCREEN_MATCHREWARD. Update then takes the link for GOTO_MATCHREWARD and starts the chain.
/// </summary>
[System.Serializable]
public class GotoMatchRewardState : GameState
{
    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);
        // The links are made in enter so they exist before the first update polls for them.
        p_gameController.connectState(GameState.GOTO_MATCHREWARD, GameState.UNLOAD3D_STATE);
        p_gameController.connectState(GameState.UNLOAD3D_STATE, GameState.UNLOADASSETS_STATE);
        p_gameController.connectState(GameState.UNLOADASSETS_STATE, GameState.SCREEN_MATCHREWARD);
        
    }

    public override void update(GameController p_gameController, int p_time)
    {

        base.update(p_gameController, p_time);

        string param1 = (string)p_gameController.takeState(GameState.GOTO_MATCHREWARD);
        if (null != param1)
        {
            p_gameController.changeState(param1);
        }
    }

    public override void exit(GameController p_gameController)
    {
        base.exit(p_gameController);
    }
}
