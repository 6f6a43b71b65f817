/*
 * Final loading step. Entering initialises the tutorial from the user's fte value, sets loading
 * progress to 100 and starts the looping menu music.
 */
using UnityEngine;

[System.Serializable]
public class GameLoadedState : GameState
{
    public GameLoadedState()
    {
    }
	
	public override void enter (GameController p_gameController)
	{
		base.enter(p_gameController);
		
		Game game = p_gameController.game;		
		game.tutorial.initialize(game.user.fte);
		
		game.loading = 100;
		
		SoundManager.getInstance().play("fight_the_beat",0,LoopType.INFINITE);
	}
}
