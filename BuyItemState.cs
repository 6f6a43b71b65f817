/*
 * Runs one store purchase as a game state: enter builds the request from BaseService.apiData and
 * sends buyItem, onCallFinish applies the reply, and update reacts to the stored status. On
 * success the reply's coin, diamond and boost totals are set against local values, and new cards
 * go into the deck and into a reveal animation. Each error status handled in onCallFinish raises
 * its own popup. Once the reveal is closed, update closes the store spinner, and the deck view may
 * open.
 */
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class BuyItemState : GameAPIState
{
    private int m_itemId;
    private Array m_cards;
    private StoreRevealAnimation m_rewardScreen;
    private Game m_game;
    private int m_status;
    private bool m_callFinished;

    public BuyItemState()
    {

    }

    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);

        m_game = p_gameController.game;
        m_callFinished = false;

		// 999999 marks that no reply has come yet. Until onCallFinish overwrites it with the
		// server's status, update does nothing beyond the base timer.
		m_status = 999999;
		// Set after base.enter, which resets the wait to WAIT_API. Zero brings up the
		// click-blocking loading screen on the first update with positive elapsed time.
		m_waitTime = 0;
		m_preventClick = true;

		int storeItemId = int.Parse(BaseService.apiData["storeItemId"].ToString());
		
		m_itemId = storeItemId;
		
		Hashtable data = new Hashtable();
		data["userId"] = m_game.user.userId;
		data["type"] = BaseService.apiData["type"].ToString();
		data["storeItemId"] = storeItemId;
		
		// Huawei fields are sent only when apiData carries a sign. params and requestId are then
		// read without checks, so they must exist too.
		if(Environment.getChannel() == "Huawei" && BaseService.apiData["sign"] != null) {
			data["params"] = BaseService.apiData["params"].ToString();
			data["sign"] = BaseService.apiData["sign"].ToString();
			data["requestId"] = BaseService.apiData["requestId"].ToString();
		}

		if(data["type"].ToString() == "server" && null != BaseService.apiData["receipt"]) {
			data["receipt"] = BaseService.apiData["receipt"].ToString();
		}

		// A trade_no brings its out_trade_no and sign along, and both must exist. This sign
		// overwrites any Huawei sign set above.
		if(data["type"].ToString() == "server" && null != BaseService.apiData["trade_no"]) {
			data["out_trade_no"] = BaseService.apiData["out_trade_no"].ToString();
			data["trade_no"] = BaseService.apiData["trade_no"].ToString();
			data["sign"] = BaseService.apiData["sign"].ToString();
		}
		
		if(BaseService.apiData["otoId"] != null) data["otoId"] = BaseService.apiData["otoId"];
		
		ServiceLayer.getService().buyItem(data, new ApiCallback<string>(onCallFinish));
    }
    
    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);
        
        if(m_status == ServiceLayer.SERVER_SUCCESS)
        {
        	if(m_loadScreen != null) m_loadScreen.dispose();
        	
			// The spinner closes only after a reveal screen was shown and then disposed. A
			// purchase with no cards never creates one, so this branch never fires for it.
			if(m_rewardScreen != null && m_rewardScreen.disposed == true)
			{
				StoreScreen scr = m_game.getUI().findScreenByName("storeScreen") as StoreScreen;
				
				if(scr != null)
				{
					scr.closeLoadingSpinner();
				}
			}
        }
    }

    public override void exit(GameController p_gameController)
    {
        base.exit(p_gameController);

        // m_game is cleared only after a successful purchase. That way onCallFinish, which uses
        // m_game, still works if a reply arrives after exit.
        if(m_callFinished) m_game = null;
        m_rewardScreen = null;
        
        if(m_cards != null) m_cards.Clear();
        m_cards = null;
    }
	
	private void onCallFinish(string p_string)
	{
		// Expects a jsonResponse table holding statusCode and response. If either table is
		// missing, the next lookup throws.
		Hashtable jsonObj = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
    	Hashtable jsonResponse = jsonObj["jsonResponse"] as Hashtable;
    	Hashtable response = jsonResponse["response"] as Hashtable;
    	int status = int.Parse(jsonResponse["statusCode"].ToString());
    	
    	m_status = status;
		User user = null;
		if(m_status == ServiceLayer.SERVER_SUCCESS)
		{
		    SoundManager.getInstance().play("cashregister1");
			user = m_game.user;
			Deck deck = user.deck;
			Wallet wallet = user.wallet;
			int oldAmount = wallet.igc;
			int oldDiamond = wallet.diamond;
			
			// The server sends totals, so only the difference is added: 50 diamonds locally and 80
			// in the reply adds 30.
			wallet.addDiamond(int.Parse(response["diamond"].ToString()) - oldDiamond);
			int newAmount = int.Parse(response["coin"].ToString());
			// Coins work the same way: 1000 locally and 1200 in the reply gives a gift of 200. A
			// lower reply gives a negative gift.
			int gift = newAmount - oldAmount;
			wallet.addIGC(gift);
			wallet.sumIGC();

			StoreScreen scr = m_game.getUI().findScreenByName("storeScreen") as StoreScreen;
			
			if(scr != null)
			{
				scr.refreshBottom(oldAmount, oldDiamond);
			}
			// Computed before user.parseBoosts(response) is called, comparing the reply's
			// remaining boosts with the old local count. For example, 5 against 3 gives true.
			bool hasBoosts = int.Parse(response["remainBoosts"].ToString()) - ((User)m_game.user).boosts > 0;
			
			deck.size += int.Parse(response["totalDeckSpace"].ToString());
			
            // Gear cards come first and player cards follow, and the cards are added and revealed
            // in that order. If either list is missing, this throws.
            Array gearCardVos = (Array)(response["gearCardVos"] as ArrayList).ToArray();
            Array playerCardVos = (Array)(response["playerCardVos"] as ArrayList).ToArray();
            Array gArray = gearCardVos.Concat(playerCardVos);
            Array cards = new Array();
            Hashtable newcards = deck.newCards;
			
			for(int i = 0; i < gArray.length; ++i)
			{
			    Hashtable c = gArray[i] as Hashtable;
				Card card = deck.addCard(c);
				
				cards.push(card);
				// Cards are marked new by id, which popupWindow checks before opening the deck
				// view.
				newcards[card.id] = card.id;
			}
			
			int boosts = int.Parse(response["remainBoosts"].ToString());
			int energyUnlock = int.Parse(response["totalEnergy"].ToString());
			
			bool showGetEnergy = true;
			
			// The energy popup is skipped when the reply's total equals current energy. Otherwise
			// the difference is passed on, so 30 against 25 gives 5.
			if(energyUnlock == user.currEnergy) {
			    showGetEnergy = false;
			}
			int intGetEnergy = energyUnlock - user.currEnergy;

			m_cards = cards;
			
			showRewardPopup(m_cards, boosts, 0, intGetEnergy, hasBoosts, false, showGetEnergy);
			user.parseBoosts(response);
			
			Hashtable exCardStates = response["exCardStates"] as Hashtable;
			if(exCardStates != null)
				user.deck.refreshCardStates(exCardStates);
				
			// Only the type "2" branch below uses this entry, for the cost it reports. On that
			// branch a missing item throws.
			Hashtable itemTable = GetStoreState.s_itemTable[BaseService.apiData["storeItemId"].ToString()] as Hashtable;
			
			if(BaseService.apiData["type"] != null && BaseService.apiData["type"].ToString() == "2")
			{
				int payway = 1;
				
				string myOrder = m_game.platform.platformUser.uid + System.DateTime.UtcNow.Ticks;
				AeAgent._onChargeRequest(myOrder, Localization.getString("TXT_STORE_NAME_" + BaseService.apiData["storeItemId"].ToString()), int.Parse(itemTable["cost"].ToString()), 2, 0, payway);
				AeAgent._onChargeSuccess(myOrder);
			}
			
			if(response["addDeckSpaceMax"] != null)
			{
			    ((User)m_game.user).deck.size += int.Parse(response["addDeckSpaceMax"].ToString());
			}
			
			if(response["addEnergyMax"] != null) {
			    ((User)m_game.user).setMaxEnergy(((User)m_game.user).maxEnergy + int.Parse(response["addEnergyMax"].ToString()));
			}
			
			StoreScreen successPopup = m_game.getUI().findScreenByName("storeScreen") as StoreScreen;
			if(successPopup != null) successPopup.popupSuccess();
			
			m_callFinished = true;
		} else if(m_status == ServiceLayer.SERVER_LEVEL_TOO_LOW) {
		    EnhanceErrorPopup lowerWarning;
		    lowerWarning = m_game.getUI().showScreenOver(UIScreenFactory.ENHANCE_POPUP) as EnhanceErrorPopup;
		    lowerWarning.setMessage("level too low", new Array());
			if(m_loadScreen != null) m_loadScreen.dispose();
		} else if(m_status == ServiceLayer.SERVER_ERROR) {
			ErrorPopup errorPopup = new ErrorPopup(m_game, "Error", "Invalid purchase!", true);
			errorPopup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
			m_game.getUI().errorLayer.addElement(errorPopup);
			if(m_loadScreen != null) m_loadScreen.dispose();
		} else if(m_status == ServiceLayer.NO_ENOUGH_CARD_SPACE){
		    ErrorPopup2 warn = m_game.getUI().showScreenOver(UIScreenFactory.ERROR_POPUP) as ErrorPopup2;
		    warn.setContent(Localization.getString("TXT_NO_ENOUGH_CARD_SPACE"));
			if(m_loadScreen != null) m_loadScreen.dispose();
		} else if(m_status == ServiceLayer.VIP_LEVEL_NOT_ENOUGH) {
		    ErrorPopup errorPopup2 = new ErrorPopup(m_game, "Error", Localization.getString("TXT_VIP_LEVEL_NOT_ENOUGH"), true);
		    errorPopup2.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
		    m_game.getUI().errorLayer.addElement(errorPopup2);
			if(m_loadScreen != null) m_loadScreen.dispose();
		}

		if(user != null)
			user.incrementItemList(m_itemId);

		StoreScreen storeScreen = m_game.getUI().findScreenByName("storeScreen") as StoreScreen;
		if(storeScreen != null) storeScreen.onFinishBuy();
	}
	
	private void toGift()
	{

	}
	
	private void popupWindow()
	{
		if(((User)m_game.user).deck.newCards.Count > 0)
			m_game.handleMessage(0, GameState.GET_DECK);
	}
	
	private void showRewardPopup(Array p_cards, int p_boosts, int p_clocks, int p_energyUnlock, bool p_hasBoosts, bool p_hasClocks, bool p_hasEnergyUnlock)
	{
		// With no cards there is nothing to reveal, so any earlier reveal screen is disposed and
		// popupWindow runs at once.
		if(m_cards.length == 0)
		{
			if(m_rewardScreen != null)
				m_rewardScreen.dispose();
				
			popupWindow();
		}
		else if(m_rewardScreen == null)
		{
			m_rewardScreen = new StoreRevealAnimation(m_game);
			
			m_game.getUI().overLayer.addElement(m_rewardScreen);
			m_rewardScreen.startAnimation(p_cards, p_boosts, p_clocks, p_energyUnlock, p_hasBoosts, p_hasClocks, p_hasEnergyUnlock);
			
			m_rewardScreen.addDisposeFunction(new ApiCallback(popupWindow));
		}
	}
}
