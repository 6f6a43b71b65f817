using System.Collections;
using Boo.Lang;
using UnityScript.Lang;

/// <summary>
/// Fetches one league's details for the league BaseService.apiData["leagueId"] names and leaves the
/// reply in BaseService.apiData["leagueInfo"] (leagueInfoVo, openConditionVo, passRewardVo,
/// matchRewardCardVo), where the world map picks it up and opens the league popup; then goes to the
/// state linked to GET_LEAGUEINFO, or stays with the screen running. The regular season and playoff
/// states fetch their tables the same way.
/// </summary>
[System.Serializable]
public class GetLeagueInfoState : GameAPIState
{
	protected string m_stateName;
	protected string m_resultKey;
	private Game m_game;
	private bool m_finished;

	public GetLeagueInfoState() : this(GameState.GET_LEAGUEINFO, "leagueInfo")
	{
	}

	protected GetLeagueInfoState(string p_stateName, string p_resultKey)
	{
		m_stateName = p_stateName;
		m_resultKey = p_resultKey;
	}

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		m_game = p_gameController.game;
		m_finished = false;

		Hashtable data = new Hashtable();
		data["userId"] = m_game.user.userId;
		data["leagueId"] = BaseService.apiData["leagueId"];
		send(data, new ApiCallback<string>(onCallFinish));
	}

	protected virtual void send(Hashtable p_data, ICallable p_callback)
	{
		ServiceLayer.getService().getLeagueInfo(p_data, p_callback);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		if (!m_finished)
		{
			base.update(p_gameController, p_time);
			return;
		}
		finishCall(p_gameController, m_stateName);
	}

	private void onCallFinish(string p_string)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		int statusCode = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		if (statusCode == ServiceLayer.SERVER_SUCCESS)
			BaseService.apiData[m_resultKey] = jsonResponse["response"] as Hashtable;
		m_finished = true;
	}
}
