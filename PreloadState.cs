using System.Collections;
using Boo.Lang.Runtime;
using MiniJSON;
using UnityScript.Lang;

/// <summary>
/// Loads the player's roster from the server, the lineup and the deck with storage, before the
/// landing is shown; then goes to the state linked to PRELOAD_ROSTER_STATE.
/// </summary>
[System.Serializable]
public class PreloadState : GameState
{
	static int LOADING_DONE = 90;

	private Game m_game;
	private bool m_lineupLoaded;
	private bool m_deckLoaded;

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		m_game = p_gameController.game;
		m_lineupLoaded = false;
		m_deckLoaded = false;

		Hashtable lineup = new Hashtable();
		lineup["userId"] = m_game.user.userId;
		lineup["type"] = 1;
		ServiceLayer.getService().getCards(lineup, new ApiCallback<string>(onLineupLoaded));

		Hashtable deck = new Hashtable();
		deck["userId"] = m_game.user.userId;
		deck["type"] = 5;
		ServiceLayer.getService().getCards(deck, new ApiCallback<string>(onDeckLoaded));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);

		if (m_lineupLoaded && m_deckLoaded)
		{
			// Only raises the meter while loading, so a visit after a match does not move it back.
			if (p_gameController.game.loading < LOADING_DONE)
				p_gameController.game.loading = LOADING_DONE;
			string next = p_gameController.takeState(GameState.PRELOAD_ROSTER_STATE);
			if (null != next)
				p_gameController.changeState(next);
		}
	}

	private void onLineupLoaded(string p_string)
	{
		assignCards(p_string, 1);
		m_lineupLoaded = true;
	}

	private void onDeckLoaded(string p_string)
	{
		assignCards(p_string, 5);
		m_deckLoaded = true;
	}

	private void assignCards(string p_string, int p_type)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		int statusCode = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		if (statusCode == ServiceLayer.SERVER_SUCCESS)
			m_game.user.deck.assignVo(jsonResponse["response"] as Hashtable, p_type);
	}
}
