/// <summary>
/// Base for states that wait on a server call; a loading screen appears once m_waitTime
/// milliseconds of update time have passed.
/// </summary>
[System.Serializable]
public class GameAPIState : GameState
{
	[System.NonSerialized]
	static int WAIT_API = 500;
	
	protected bool m_preventClick;
	protected float m_waitTime;
	protected LoadingScreen m_loadScreen;
	protected int m_time;
	
	public GameAPIState()
	{
		m_waitTime = WAIT_API;
	}
	
	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		
		m_time = 0;
		// Reset on every enter because subclasses lower m_waitTime to 0 to show the loading screen
		// on the first update.
		m_waitTime = WAIT_API;
	}
	
	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		
		m_time += p_time;
		
		// The null check keeps one loading screen per wait; disposing it elsewhere without
		// clearing the field stops a new one from appearing.
		if(m_time > m_waitTime && m_loadScreen == null)
		{
			UILayer uiLayer = p_gameController.game.getUI();
			
			m_loadScreen = new LoadingScreen();
			m_loadScreen.alpha = 0;
			// Must be set before the screen is created, so subclasses assign m_preventClick in
			// enter.
			m_loadScreen.preventClick(m_preventClick);
			m_loadScreen.fadeIn();
			uiLayer.overLayer.addElement(m_loadScreen);
		}
	}
	
	public override void exit(GameController p_gameController)
	{
		base.exit(p_gameController);
		
		if(m_loadScreen != null)
		{
			m_loadScreen.dispose();
		}
		
		// Cleared even when nothing was disposed, so the next enter starts without a screen.
		m_loadScreen = null;
	}

	/// <summary>
	/// Once the call has finished: the loading screen goes and the state linked to p_stateName, if
	/// any, follows.
	/// </summary>
	protected virtual void finishCall(GameController p_gameController, string p_stateName)
	{
		hideLoadScreen();
		string next = p_gameController.takeState(p_stateName);
		if (null != next)
			p_gameController.changeState(next);
	}

	/// <summary>
	/// The call has answered: the loading screen, if one came up, goes.
	/// </summary>
	protected void hideLoadScreen()
	{
		if (null != m_loadScreen)
		{
			m_loadScreen.dispose();
			m_loadScreen = null;
		}
	}
}
