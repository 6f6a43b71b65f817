/*
 * Equips gear cards onto a player card through the server. enter reads the player card and the
 * gear list from the deck's apiData and sends their ids. On success, onCallFinish removes the
 * equipped gear from the deck and refreshes the user's rating. It then passes the status to the
 * enhance screen either way. update removes the loading screen and switches to REFRESH_DECK on
 * SERVER_CARD_USED.
 */
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class EnhanceCardStateV2 : GameAPIState
{
	private GameController m_gameController;
	private Game m_game;
	private Card m_card1;
	private Array m_equipCards;
	private int m_status;

	public EnhanceCardStateV2()
	{

	}

	public override void enter(GameController p_gameController)
	{
	    base.enter(p_gameController);

		m_game = p_gameController.game;
		m_gameController = p_gameController;

		UILayer ui = m_game.getUI();

		  
		Hashtable deckData = ((User)m_game.user).deck.apiData;
		Hashtable parameters = new Hashtable();
		string gearCardIds = string.Empty;

	  	// Placeholder status; it keeps update from acting on SERVER_CARD_USED before the reply
	  	// arrives.
	  	m_status = 9999;
		m_card1 = deckData["playerCard"] as Card;
		m_equipCards = deckData["equipCards"] as Array;

		// Null slots in the gear list are skipped, but the list itself must not be null.
		for(int i = 0; i < m_equipCards.length; ++i)
		{
		  Card card = m_equipCards[i] as Card;
		  if(card != null) gearCardIds += card.id + ",";
		}

		// Drops the trailing comma: ids 3 and 7 give "3,7". If no gear card is present the string
		// stays empty.
		gearCardIds = gearCardIds.TrimEnd(',');
		
		parameters["playerCardId"] = m_card1.id;
		parameters["gearCardIds"] = gearCardIds;
		parameters["userId"] = m_game.user.userId;
		
		ServiceLayer.getService().equipGearCards(parameters, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
	    base.update(p_gameController, p_time);

        // The loading screen is disposed as soon as base.update creates it. Because m_loadScreen
        // stays set, it is not created again.
        if(m_loadScreen != null)
        {
            m_loadScreen.visible = false;
            m_loadScreen.dispose();
        }
        if(m_status == ServiceLayer.SERVER_CARD_USED)
        {
            p_gameController.changeState(GameState.REFRESH_DECK, true);
        }
	}

	public override void exit(GameController p_gameController)
	{
        base.exit(p_gameController);
	}

	private void onCallFinish(string p_string)
	{
		Hashtable jsonObj = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
    	Hashtable jsonResponse = jsonObj["jsonResponse"] as Hashtable;
    	Hashtable response = jsonResponse["response"] as Hashtable;
    	int status = int.Parse(jsonResponse["statusCode"].ToString());
    	
    	m_status = status;
    	
		if(m_loadScreen != null)
		{
		    m_loadScreen.visible = false;
		    m_loadScreen.dispose();
		}
		
		if(status == ServiceLayer.SERVER_SUCCESS)
		{
			for(int i = 0; i < m_equipCards.length; ++i)
			{
				((User)m_game.user).deck.removeCard(m_equipCards[i] as Card);
			}
			// This also empties the list held in the deck's apiData, since m_equipCards refers to
			// that same Array.
			m_equipCards.Clear();
			m_game.user.refreshRating();
		}
		else if(status == ServiceLayer.SERVER_CARD_USED)
		{
			Debug.Log("Equip exception: Card has been used.");
		}
		
		EnhancePlayerScreenV2 ep = m_game.getUI().findScreenByName("enhancePlayerScreenV2") as EnhancePlayerScreenV2;

		if(ep != null) ep.onFinishEnhancePlayer(status);
	}
}
