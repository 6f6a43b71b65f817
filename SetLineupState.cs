using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Swaps a starter for a bench card: BaseService.apiData holds userId, "on" (the card going into the
/// lineup) and "off" (the starter leaving it), as ChangeLineUpScreen sets them. The server answers
/// the new state of each card moved (card id to 1 lineup / 2 deck), which the deck applies; then the
/// lineup screen is shown again, with the new lineup on success and the old one otherwise. A card the
/// server reports as used reloads the deck (REFRESH_DECK) before the lineup is shown.
/// </summary>
[System.Serializable]
public class SetLineupState : GameAPIState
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
		data["on"] = BaseService.apiData["on"];
		data["off"] = BaseService.apiData["off"];
		ServiceLayer.getService().setLineup(data, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		if (!m_finished)
		{
			base.update(p_gameController, p_time);
			return;
		}
		if (m_status == ServiceLayer.SERVER_CARD_USED)
		{
			p_gameController.connectState(GameState.REFRESH_DECK, GameState.GOTO_LINEUP);
			p_gameController.changeState(GameState.REFRESH_DECK);
		}
		else
			p_gameController.changeState(GameState.GOTO_LINEUP);
	}

	private void onCallFinish(string p_string)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		m_status = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		if (m_status == ServiceLayer.SERVER_SUCCESS)
		{
			m_game.user.deck.refreshCardStates(jsonResponse["response"] as Hashtable);
			m_game.user.refreshRating();
		}
		m_finished = true;
	}
}
