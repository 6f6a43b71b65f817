/*
 * Tears down the match scene. Entering fades out the match UI, shows the main match screen, starts
 * unloading the 3D root and stops the music. Each update moves chunked unloading forward, and once
 * it completes the state follows the successor linked to UNLOAD3D_STATE.
 */
using UnityEngine;

[System.Serializable]
public class Unload3DState : GameState
{
    public Unload3DState()
    {
    }

    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);
        Game game = p_gameController.game;

        UILayer ui = game.getUI();
        ui.fadeOutMatchUI();
        ui.showScreen(LayerConstant.MATCH_MAIN);

        game.getRoot3D().unload3D();

		SoundManager.getInstance().stopMusic();
    }

    public override void update(GameController p_gameController, int p_time)
    {
        // Unloading advances only while this state is updated, so leaving early would stop it
        // partway.
        Chunk3D.unloading();

        if (Chunk3D.completed())
        {
            string newState = p_gameController.takeState(GameState.UNLOAD3D_STATE);
            if (null != newState)
            {
                p_gameController.changeState(newState);
            }
        }
    }
}
