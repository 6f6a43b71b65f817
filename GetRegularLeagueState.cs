using System.Collections;
using Boo.Lang;

/// <summary>
/// Fetches the regular season table of the league BaseService.apiData["leagueId"] names into
/// BaseService.apiData["regularLeague"] (leagueInfoVo, leagueTeamVos, star), where the world map
/// picks it up and opens the regular season popup.
/// </summary>
[System.Serializable]
public class GetRegularLeagueState : GetLeagueInfoState
{
	public GetRegularLeagueState() : base(GameState.GET_REGULARLEAGUE, "regularLeague")
	{
	}

	protected override void send(Hashtable p_data, ICallable p_callback)
	{
		ServiceLayer.getService().leagueProgress(p_data, p_callback);
	}
}
