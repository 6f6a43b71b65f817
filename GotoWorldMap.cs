/*
 * Sets up the route to the world map. Entering links GOTO_WORLDMAP to the world map data fetch,
 * then the world map screen, with no fade states. Each update changes to the successor of
 * GOTO_WORLDMAP once one is returned.
 */
using UnityEngine;

[System.Serializable]
public class GotoWorldMap : GameState
{
    public GotoWorldMap()
    {
    }

    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);

        p_gameController.connectState(GameState.GOTO_WORLDMAP, GameState.GET_WORLDMAP);
        p_gameController.connectState(GameState.GET_WORLDMAP, GameState.SCREEN_WORLDMAP);
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);

        string newState = p_gameController.takeState(GameState.GOTO_WORLDMAP);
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
