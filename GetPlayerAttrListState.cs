using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Fetches the top players ranked by one attribute (BaseService.apiData["attrType"], a
/// PlayerAttrConst code set by the tab clicked) and draws the list on the ranking screen's top player
/// panel; then goes to the state linked to GET_PLAYER_ATTR_LIST, or stays with the screen running.
/// </summary>
[System.Serializable]
public class GetPlayerAttrListState : GameAPIState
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
		data["attrType"] = BaseService.apiData["attrType"];
		ServiceLayer.getService().getTopPlayerList(data, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		if (!m_finished)
		{
			base.update(p_gameController, p_time);
			return;
		}
		finishCall(p_gameController, GameState.GET_PLAYER_ATTR_LIST);
	}

	/// <summary>
	/// The reply is the list of player rows; a failed call draws the empty list (the "no data"
	/// placeholder).
	/// </summary>
	private void onCallFinish(string p_string)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		int statusCode = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		ArrayList rows = jsonResponse["response"] as ArrayList;
		Array players = new Array();
		if (statusCode == ServiceLayer.SERVER_SUCCESS && null != rows)
			players = new Array(rows);
		RankingScreen rankingScreen = m_game.getUI().findScreenByName("rankingScreen") as RankingScreen;
		if (null != rankingScreen && null != rankingScreen.topPlayerListPanel)
			rankingScreen.topPlayerListPanel.renderListPanel(players);
		m_finished = true;
	}
}
