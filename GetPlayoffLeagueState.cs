using System.Collections;
using Boo.Lang;

/// <summary>
/// Fetches the playoff progress of the league BaseService.apiData["leagueId"] names into
/// BaseService.apiData["playoffLeague"], where the world map picks it up and opens the playoff
/// popup.
/// </summary>
[System.Serializable]
public class GetPlayoffLeagueState : GetLeagueInfoState
{
	public GetPlayoffLeagueState() : base(GameState.GET_PLAYOFFLEAGUE, "playoffLeague")
	{
	}

	protected override void send(Hashtable p_data, ICallable p_callback)
	{
		ServiceLayer.getService().playOffProgress(p_data, p_callback);
	}
}
