using System.Collections;
using Boo.Lang.Runtime;
using MiniJSON;
using UnityScript.Lang;

/// <summary>
/// Reloads the player's deck and storage cards from the server into user.deck, then goes to the
/// state linked to GET_DECK (with no link it stays, and the screen on show keeps running). The
/// lineup and refresh states reuse it for other card sets: m_cardType follows Deck.assignType.
/// </summary>
[System.Serializable]
public class GetDeckState : GameAPIState
{
	protected int m_cardType;
	protected string m_stateName;
	private Game m_game;
	private bool m_finished;

	public GetDeckState() : this(5, GameState.GET_DECK)
	{
	}

	public GetDeckState(int p_cardType, string p_stateName)
	{
		m_cardType = p_cardType;
		m_stateName = p_stateName;
	}

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		m_game = p_gameController.game;
		m_finished = false;

		Hashtable data = new Hashtable();
		data["userId"] = m_game.user.userId;
		data["type"] = m_cardType;
		ServiceLayer.getService().getCards(data, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		// The base update (which opens the loading screen) runs only while the call is out.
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
			m_game.user.deck.assignVo(jsonResponse["response"] as Hashtable, m_cardType);
		m_finished = true;
	}
}
