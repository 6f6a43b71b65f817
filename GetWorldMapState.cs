using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Fetches the league map, one league info per league, and leaves it in
/// BaseService.apiData["leagueList"] as an ArrayList of BaseLeagueInfoVo, which the world map screen
/// reads when built; then goes to the state linked to GET_WORLDMAP. A failed call leaves no list (the
/// map shows no league buttons).
/// </summary>
[System.Serializable]
public class GetWorldMapState : GameAPIState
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
		ServiceLayer.getService().getLeagueMap(data, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		if (!m_finished)
		{
			base.update(p_gameController, p_time);
			return;
		}
		finishCall(p_gameController, GameState.GET_WORLDMAP);
	}

	private void onCallFinish(string p_string)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		int statusCode = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		ArrayList leagues = jsonResponse["response"] as ArrayList;
		BaseService.apiData.Remove("leagueList");
		if (statusCode == ServiceLayer.SERVER_SUCCESS && null != leagues)
		{
			ArrayList leagueList = new ArrayList();
			for (int i = 0; i < leagues.Count; i++)
			{
				BaseLeagueInfoVo league = new BaseLeagueInfoVo();
				league.assignVo(leagues[i] as Hashtable);
				leagueList.Add(league);
			}
			BaseService.apiData["leagueList"] = leagueList;
		}
		m_finished = true;
	}
}
