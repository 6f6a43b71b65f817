using System.Collections;
using UnityScript.Lang;

/// <summary>
/// After a sale: reloads the deck cards from the server into user.deck (the sold cards are gone from
/// it) and has the sell screen show the result; then goes to the state linked to REFRESH_SELL, or
/// stays with the screen running.
/// </summary>
[System.Serializable]
public class RefreshSell : GameAPIState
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
		// Type 2: the deck only (Deck.assignType).
		data["type"] = 2;
		ServiceLayer.getService().getCards(data, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		if (!m_finished)
		{
			base.update(p_gameController, p_time);
			return;
		}
		finishCall(p_gameController, GameState.REFRESH_SELL);
	}

	private void onCallFinish(string p_string)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		int statusCode = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		if (statusCode == ServiceLayer.SERVER_SUCCESS)
			m_game.user.deck.assignVo(jsonResponse["response"] as Hashtable, 2);
		SellCardScreenV2 screen = m_game.getUI().findScreenByName("SellCardScreenV2") as SellCardScreenV2;
		if (null != screen)
			screen.sellFinished();
		m_finished = true;
	}
}
