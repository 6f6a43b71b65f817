/*
 * Evolves one card by consuming another through the server. enter sends both card ids and the wish
 * flag from BaseService.apiData. On success, onCallFinish charges the reported cost, updates the
 * wish count and swaps the returned card into the deck. It also leaves the new card and a success
 * flag in the cleared apiData. update then moves to the state takeState gives for EVOLVE_CARDS, or
 * exits. A failed reply only shows an error popup and leaves the state waiting.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class EvolveCardState : GameAPIState
{
	private Game m_game;
	private bool m_callFinished;
    private Card m_card1;
    private Card m_card2;

	public EvolveCardState()
	{

	}

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		m_callFinished = false;
		m_game = p_gameController.game;
		Hashtable parameters = BaseService.apiData;

        m_card1 = parameters["cardOne"] as Card;
        m_card2 = parameters["cardTwo"] as Card;
        // withWish must be a bool or a string that bool.Parse accepts, such as "True"; anything
        // else throws.
        bool withWish = bool.Parse(parameters["withWish"].ToString());
        
        
		Hashtable data = new Hashtable();
		
		data["cardOneId"] = m_card1.id;
		data["cardTwoId"] = m_card2.id;
		data["userId"] = m_game.user.userId;
		data["isBlessing"] = withWish ? 1 : 0;

		ServiceLayer.getService().evolveCard(data, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
	    base.update(p_gameController, p_time);
		
		if(m_callFinished)
		{
	        string next = p_gameController.takeState(GameState.EVOLVE_CARDS);
	        if (null != next) p_gameController.changeState(next);
	        else exit(p_gameController);
		}

	}

	public override void exit(GameController p_gameController)
	{
        base.exit(p_gameController);
        m_card1 = null;
        m_card2 = null;
        m_game = null;
	}
	
	private void onCallFinish(string p_string)
	{
		Hashtable jsonObj = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
    	Hashtable jsonResponse = jsonObj["jsonResponse"] as Hashtable;
    	Hashtable response = jsonResponse["response"] as Hashtable;
    	int status = int.Parse(jsonResponse["statusCode"].ToString());
    	
    	if(status == ServiceLayer.SERVER_SUCCESS)
    	{
			m_callFinished = true;

			if(response["cost"] != null)
			{
				int cost = int.Parse(response["cost"].ToString());
				Wallet wallet = m_game.user.wallet;
				
				// The cost is charged as a negative amount whatever its sign, so 300 and -300 both
				// subtract 300.
				wallet.addIGC(-Mathf.Abs(cost));
				wallet.sumIGC();
			}
			
			if(response["blessing"] != null)
			{
				int wish = int.Parse(response["blessing"].ToString());
				
				m_game.user.wish = wish;
			}
			
			bool isSuccess = true;
			
			// A missing evolveResult counts as success; only 0 marks failure.
			if(response["evolveResult"] != null) {
			    int result = int.Parse(response["evolveResult"].ToString());
			    if(result == 0)
			        isSuccess = false;
			}
			
			Card card = null;
			
			if(response["playerCardVo"] != null)
			    card = Deck.instantiateCard(response["playerCardVo"] as Hashtable);
			// If both vos come back, the gear card wins because it is read last.
			if(response["gearCardVo"] != null)
			    card = Deck.instantiateCard(response["gearCardVo"] as Hashtable);
			      
			if(card == null) {
			    Debug.Log("Server did not return evolved card");
			}else{
			    if(card != null)
			    {
			        BaseService.apiData.Clear();
			        BaseService.apiData["evolvedCard"] = card;
			        BaseService.apiData["isSuccess"] = isSuccess;
			        Deck deckX = m_game.user.deck;
			        
			        // A type 4 card is cast to PlayerCard. Its arms, shoes and head cards go back
			        // into the deck list before the card itself is removed.
			        if(m_card2.type == 4) {
			            PlayerCard pc = m_card2 as PlayerCard;
                        if (pc.armsCard != null) deckX.deck.Add(pc.armsCard);
                        if (pc.shoesCard != null) deckX.deck.Add(pc.shoesCard);
                        if (pc.headCard != null) deckX.deck.Add(pc.headCard);
			        }
			        deckX.removeCard(m_card2);
			        deckX.replaceCard(card);
			    }
			    m_game.user.refreshRating();
			}
		} else {
		    Debug.Log("Evolve faild!");
	        ErrorPopup2 warn = m_game.getUI().showScreenOver(UIScreenFactory.ERROR_POPUP) as ErrorPopup2;
	        warn.setContent(Localization.getString("TXT_LABEL_TRAINFIALD"));
		}
	}
}
