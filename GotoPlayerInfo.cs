/// <summary>
/// Registers the chain fade out, show the player info screen, fade in.
/// </summary>
[System.Serializable]
public class GotoPlayerInfo : GameState
{
	/// <summary>
	/// Links are set on entry, before update reads them; the fade-out link is what sends the
	/// fade-out state on to the player info screen.
	/// </summary>
	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		p_gameController.connectState(GameState.GOTO_PLAYERINFO, GameState.FADE_OUT_STATE);
		p_gameController.connectState(GameState.FADE_OUT_STATE, GameState.SCREEN_PLAYERINFOSCREEN);
		p_gameController.connectState(GameState.SCREEN_PLAYERINFOSCREEN, GameState.FADE_IN_STATE);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		// Takes the fade-out linked in enter; on null this state stays current and retries next
		// update.
		string next = p_gameController.takeState(GameState.GOTO_PLAYERINFO);
		if (null != next)
			p_gameController.changeState(next);
	}
}
