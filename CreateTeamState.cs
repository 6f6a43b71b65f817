/*
 * Sends a create-team request with BaseService.apiData as its parameters and hands the raw reply
 * string to the create-team screen. After the reply, update moves to the state that takeState
 * returns for CREATE_TEAM, or calls exit when it returns null.
 */
using System.Collections;

[System.Serializable]
public class CreateTeamState : GameAPIState
{
	private Game m_game;
	private int m_status;
	private bool m_callFinished;
	
	public CreateTeamState()
	{

	}
	
	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		
		m_game = p_gameController.game;
		
		Hashtable parameters = BaseService.apiData;
		Hashtable data = new Hashtable();
		
		data["userId"] = m_game.user.userId;
		m_status = 1000000000;
		ServiceLayer.getService().createTeam(parameters, new ApiCallback<string>(onCallFinish));
	}
	
	public override void update(GameController p_gameController, int p_time)
	{
	    base.update(p_gameController, p_time);
		if(m_callFinished)
		{
            string next = p_gameController.takeState(GameState.CREATE_TEAM);
            if (null != next) p_gameController.changeState(next);
            else exit(p_gameController);
		}
	}
	
	public override void exit(GameController p_gameController)
	{
	    base.exit(p_gameController);
	}
	
	private void onCallFinish(string p_string)
	{
		UILayer ui = m_game.getUI();
		CreateTeamScreen screen = ui.findScreenByName("createTeamScreen") as CreateTeamScreen;
		
		// Set before the screen check, so the state moves on even if the screen has closed.
		m_callFinished = true;
		// Passes the result on only if the create-team screen is still open.
		if (null != screen) screen.onFinish(p_string);
	}
}
