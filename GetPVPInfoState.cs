using System.Collections;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Searches a PvP opponent (the one of user.revengeMatchId for a revenge): the reply becomes
/// match.leagueInfoVo (coins, cups, fans, opponentId) and its "teamVo" user.nextOpponent, which the
/// PvP start screen shows; the search fee the server charged ("cost") leaves the wallet. Then goes to
/// the state linked to GET_PVPINFO. A failed search goes back to the PvP search screen.
/// </summary>
[System.Serializable]
public class GetPVPInfoState : GameAPIState
{
	private Game m_game;
	private bool m_finished;
	private int m_status;

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		m_game = p_gameController.game;
		m_finished = false;

		Hashtable data = new Hashtable();
		data["userId"] = m_game.user.userId;
		if (null != m_game.user.revengeMatchId)
			data["matchId"] = m_game.user.revengeMatchId;
		ServiceLayer.getService().getPvp(data, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		if (!m_finished)
		{
			base.update(p_gameController, p_time);
			return;
		}
		hideLoadScreen();
		if (m_status != ServiceLayer.SERVER_SUCCESS)
		{
			// The rest of the chain to the start screen is dropped.
			p_gameController.takeState(GameState.GET_PVPINFO);
			p_gameController.changeState(GameState.GOTO_PVP_SEARCH);
			return;
		}
		string next = p_gameController.takeState(GameState.GET_PVPINFO);
		if (null != next)
			p_gameController.changeState(next);
	}

	private void onCallFinish(string p_string)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		Hashtable response = jsonResponse["response"] as Hashtable;
		m_status = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		if (m_status == ServiceLayer.SERVER_SUCCESS)
		{
			m_game.getMatch().leagueInfoVo = response;
			BaseTeamVo2 opponent = new BaseTeamVo2();
			opponent.assignVo(response["teamVo"] as Hashtable);
			m_game.user.nextOpponent = opponent;
			if (null != response["cost"])
			{
				Wallet wallet = m_game.user.wallet;
				wallet.addIGC(-Mathf.Abs(int.Parse(response["cost"].ToString())));
				wallet.sumIGC();
			}
		}
		m_finished = true;
	}
}
