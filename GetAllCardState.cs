using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Reloads the lineup and deck cards from the server into user.deck, then hands them to the screen
/// on show as BaseService.apiData["cards"] (the screen polls for it and opens its card chooser), and
/// goes to the state linked to GET_ALLCARD; with no link it stays and the screen keeps running. A
/// failed reload hands over the cards the deck already holds.
/// </summary>
[System.Serializable]
public class GetAllCardState : GameAPIState
{
	protected string m_stateName;
	private Game m_game;
	private bool m_finished;

	public GetAllCardState() : this(GameState.GET_ALLCARD)
	{
	}

	protected GetAllCardState(string p_stateName)
	{
		m_stateName = p_stateName;
	}

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		m_game = p_gameController.game;
		m_finished = false;

		Hashtable data = new Hashtable();
		data["userId"] = m_game.user.userId;
		// Type 4: the lineup and the deck (Deck.assignType).
		data["type"] = 4;
		ServiceLayer.getService().getCards(data, new ApiCallback<string>(onCallFinish));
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

	/// <summary>
	/// The cards handed to the screen: every lineup and deck card.
	/// </summary>
	protected virtual Array cards(Deck p_deck)
	{
		return p_deck.lineup.Concat(p_deck.deck);
	}

	private void onCallFinish(string p_string)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		int statusCode = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		Deck deck = m_game.user.deck;
		if (statusCode == ServiceLayer.SERVER_SUCCESS)
			deck.assignVo(jsonResponse["response"] as Hashtable, 4);
		// Cleared so no key of an earlier reply is taken for this one.
		BaseService.apiData.Clear();
		BaseService.apiData["cards"] = cards(deck);
		m_finished = true;
	}
}
