using System.Collections;

/// <summary>
/// Asks the server to start the PVP match against the opponent chosen on the PVP start screen
/// (opponentId in the request data); otherwise the same as a league match start.
/// </summary>
[System.Serializable]
public class StartPVPState : StartMatchState
{
	public StartPVPState()
	{
	}

	protected override void callServer(Hashtable p_parameters)
	{
		if (null != m_game.user.revengeMatchId)
		{
			p_parameters["revengeMatchId"] = int.Parse(m_game.user.revengeMatchId.ToString());
		}
		ServiceLayer.getService().startPvp(p_parameters, new ApiCallback<string>(confirmStart));
	}
}
