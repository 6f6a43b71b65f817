using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Fetches the top team ranking and draws it on the ranking screen; then goes to the state linked
/// to GET_TOP_TEAM, or stays with the screen running.
/// </summary>
[System.Serializable]
public class GetTopTeamState : GameAPIState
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
		ServiceLayer.getService().getTopTeamList(data, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		if (!m_finished)
		{
			base.update(p_gameController, p_time);
			return;
		}
		finishCall(p_gameController, GameState.GET_TOP_TEAM);
	}

	/// <summary>
	/// The reply is the list of team rows, best first; a failed call draws the empty list (the "no
	/// data" placeholder).
	/// </summary>
	private void onCallFinish(string p_string)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		int statusCode = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		ArrayList rows = jsonResponse["response"] as ArrayList;
		Array teams = new Array();
		if (statusCode == ServiceLayer.SERVER_SUCCESS && null != rows)
			teams = new Array(rows);
		RankingScreen rankingScreen = m_game.getUI().findScreenByName("rankingScreen") as RankingScreen;
		if (null != rankingScreen)
			rankingScreen.renderTopTeam(teams);
		m_finished = true;
	}
}
