using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Takes gear off a player: user.deck.apiData holds "playerCard" and "unequipCards" (the gear cards
/// to take off), as the equipment and enhance screens set them. On success the gear goes back into
/// the deck. The enhance screen, when it is showing, is told the result (it then equips the cards in
/// "equipCards", if any); a card the server reports as used reloads the deck (REFRESH_DECK).
/// </summary>
[System.Serializable]
public class TakeoffGearCardStateV2 : GameAPIState
{
	private Game m_game;
	private int m_status;
	private Array m_unequipCards;

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		m_game = p_gameController.game;
		m_status = 9999;

		Hashtable deckData = m_game.user.deck.apiData;
		Card playerCard = deckData["playerCard"] as Card;
		m_unequipCards = deckData["unequipCards"] as Array;

		Hashtable data = new Hashtable();
		data["userId"] = m_game.user.userId;
		data["playerCardId"] = playerCard.id;
		string gearCardIds = string.Empty;
		for (int i = 0; i < m_unequipCards.length; i++)
		{
			Card card = m_unequipCards[i] as Card;
			if (null != card)
				gearCardIds += (gearCardIds.Length > 0 ? "," : string.Empty) + card.id;
		}
		data["gearCardIds"] = gearCardIds;
		ServiceLayer.getService().takeOffGearCard(data, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		// The base update (which opens the loading screen) runs only while the call is out.
		if (9999 == m_status)
		{
			base.update(p_gameController, p_time);
			return;
		}
		hideLoadScreen();
		if (m_status == ServiceLayer.SERVER_CARD_USED)
		{
			m_status = 9999;
			p_gameController.changeState(GameState.REFRESH_DECK, true);
		}
	}

	public override void exit(GameController p_gameController)
	{
		base.exit(p_gameController);
		m_unequipCards = null;
	}

	private void onCallFinish(string p_string)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		int status = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());

		if (status == ServiceLayer.SERVER_SUCCESS)
		{
			Deck deck = m_game.user.deck;
			for (int i = 0; i < m_unequipCards.length; i++)
			{
				if (null != m_unequipCards[i])
					deck.deck.push(m_unequipCards[i]);
			}
			m_game.user.refreshRating();
		}

		m_status = status;
		EnhancePlayerScreenV2 screen = m_game.getUI().findScreenByName("enhancePlayerScreenV2") as EnhancePlayerScreenV2;
		if (null != screen)
			screen.onTakeoffFinished(status);
	}
}
