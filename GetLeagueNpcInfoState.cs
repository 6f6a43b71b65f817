using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Fetches the next league match of the current league: the reply becomes match.leagueInfoVo and its
/// "leagueTeam" (the opponent, with its players) user.nextOpponent, which the season screen and the
/// compare team screen show; then goes to the state linked to GET_LEAGUENPCINFO.
/// </summary>
[System.Serializable]
public class GetLeagueNpcInfoState : GameAPIState
{
	private Game m_game;
	private bool m_finished;

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		m_game = p_gameController.game;
		m_finished = false;

		Hashtable data = new Hashtable();
		data["userId"] = m_game.user.userId;
		// With no current league the server takes the player's own.
		if (null != m_game.user.currentLeague)
			data["leagueId"] = m_game.user.currentLeague.leagueId;
		ServiceLayer.getService().getLeagueNpcInfo(data, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		if (!m_finished)
		{
			base.update(p_gameController, p_time);
			return;
		}
		finishCall(p_gameController, GameState.GET_LEAGUENPCINFO);
	}

	private void onCallFinish(string p_string)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		Hashtable response = jsonResponse["response"] as Hashtable;
		int statusCode = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		if (statusCode == ServiceLayer.SERVER_SUCCESS)
		{
			m_game.getMatch().leagueInfoVo = response;
			// The reply's league is the one being played, which a join may just have changed.
			BaseLeagueInfoVo league = new BaseLeagueInfoVo();
			league.assignVo(response);
			m_game.user.currentLeague = league;
			BaseTeamVo2 opponent = new BaseTeamVo2();
			opponent.assignVo(response["leagueTeam"] as Hashtable);
			m_game.user.nextOpponent = opponent;
		}
		m_finished = true;
	}
}
