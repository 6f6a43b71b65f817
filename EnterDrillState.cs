/*
 * Loads the scene for a training drill. Entering shows the main match screen and starts loading
 * the human team's 3D scene. Each update moves chunked loading forward. Once loading completes,
 * the training UI is shown and the controller follows the transition registered for this state.
 */
using UnityEngine;

[System.Serializable]
public class EnterDrillState : GameState
{
    public EnterDrillState()
    {
    }

    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);

        Game game = p_gameController.game;

        UILayer ui = game.getUI();
        ui.showScreen(LayerConstant.MATCH_MAIN);

        game.getRoot3D().load3D(game.getMatch().humanTeam);
    }

    public override void update(GameController p_gameController, int p_time)
    {
        Chunk3D.loading();

        if (!Chunk3D.completed())
            return;

        // If no successor comes back, the state stays here and checks again on the next update.
        string newState = p_gameController.takeState(GameState.ENTER_DRILL_STATE);

        if (null != newState)
        {
            Game game = p_gameController.game;
            UILayer ui = game.getUI();
            ui.fadeInMatchUI();
            ui.showTrainingUI();

            p_gameController.changeState(newState);
        }
    }
}
