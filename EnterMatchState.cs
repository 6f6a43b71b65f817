/*
 * Prepares the 3D scene before a match. For PvP the human team's scene is loaded. Otherwise the
 * current league info's homeMatch flag picks the human team (true) or the AI team (false). Once
 * chunk loading completes, the match UI fades in, the controller moves to the connected next
 * state, and the intro window is opened.
 */
using UnityEngine;

[System.Serializable]
public class EnterMatchState : GameState
{
    public EnterMatchState()
    {
    }

    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);

        Game game = p_gameController.game;

        UILayer ui = game.getUI();
        ui.showScreen(LayerConstant.MATCH_MAIN);
        ui.resetAlpha();

		Match match = game.getMatch ();
		PvpMatchStats matchStats = PvpProxy.matchStats ;
        if (match.isPvp)
        {
           game.getRoot3D().load3D(match.humanTeam);
        }
        else
        {
            game.getRoot3D().load3D(((User)game.user).currentLeagueInfo.homeMatch ? match.humanTeam : match.aiTeam);
        }
    }

    public override void update(GameController p_gameController, int p_time)
    {
        Chunk3D.loading();

        // Until every chunk reports completed, each frame returns early and no successor is looked
        // up.
        if (!Chunk3D.completed())
            return;

        string newState = p_gameController.takeState(GameState.ENTER_MATCH_STATE);

        if (null != newState)
        {
            Game game = p_gameController.game;
            UILayer ui = game.getUI();
            ui.fadeInMatchUI();
            p_gameController.changeState(newState);
            // The intro window is requested only after changeState has been called.
            ui.showMatchIntroWindow();
        }
    }
}
