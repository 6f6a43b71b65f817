using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Sells the cards in user.deck.apiData["sellCards"], as the sell screen sets them. On success the
/// coins the server paid ("coins") go into the wallet and REFRESH_SELL reloads the deck and redraws
/// the sell screen; otherwise the sell screen is opened again as it was.
/// </summary>
[System.Serializable]
public class SellCardState : GameAPIState
{
	private Game m_game;
	private bool m_finished;
	private int m_status;

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		m_game = p_gameController.game;
		m_finished = false;

		Array cards = m_game.user.deck.apiData["sellCards"] as Array;
		string cardIds = string.Empty;
		for (int i = 0; i < cards.length; i++)
		{
			cardIds += (cardIds.Length > 0 ? "," : string.Empty) + (cards[i] as Card).id;
		}
		Hashtable data = new Hashtable();
		data["userId"] = m_game.user.userId;
		data["cardIds"] = cardIds;
		ServiceLayer.getService().sellCard(data, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		if (!m_finished)
		{
			base.update(p_gameController, p_time);
			return;
		}
		if (m_status == ServiceLayer.SERVER_SUCCESS)
			p_gameController.changeState(GameState.REFRESH_SELL);
		else
			p_gameController.changeState(GameState.GOTO_SELL);
	}

	private void onCallFinish(string p_string)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		Hashtable response = jsonResponse["response"] as Hashtable;
		m_status = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		if (m_status == ServiceLayer.SERVER_SUCCESS && null != response["coins"])
		{
			Wallet wallet = m_game.user.wallet;
			wallet.addIGC(int.Parse(response["coins"].ToString()));
			wallet.sumIGC();
		}
		m_finished = true;
	}
}
