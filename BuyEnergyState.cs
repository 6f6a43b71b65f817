/*
 * Sends a buy-energy request for the current user on entry and applies the server's reply in
 * onCallFinish. On success it syncs wallet diamonds, energy and purchase limits into the user. For
 * the handled failure codes it shows a matching popup. The callback sets m_callFinished, which
 * update polls to dispose the inherited load screen, and the confirm popups route through
 * toBuyDiamond to the store while closing the buy window.
 */
using System;
using System.Collections;
using UnityEngine;
using MiniJSON;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class BuyEnergyState : GameAPIState
{
    /// <summary>
    /// Set by the reply callback and polled by update; it is initialised once here, not in enter.
    /// </summary>
    private bool m_callFinished = false;
	private Game m_game;
	private int m_status;
	
	public BuyEnergyState ()
	{
	}

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		
		m_game = p_gameController.game;
	
		Hashtable apidata = new Hashtable();
		
		apidata["userId"] = m_game.user.userId;
		
		ServiceLayer.getService().buyEnergy(apidata,onCallFinish);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController,p_time);
		
		// Polled every frame, so the load screen is disposed only after a reply has been handled.
		if(m_callFinished && null != m_loadScreen)
			m_loadScreen.dispose();
		
	}

	public override void exit(GameController p_gameController)
	{
		base.exit(p_gameController);
	}

	private void onCallFinish(string p_string)
	{
        Hashtable json = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		    Hashtable jsonResponse = json["jsonResponse"] as Hashtable;
        Hashtable response = jsonResponse["response"] as Hashtable;

        int status = (int)UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());

        UserV2 user = m_game.user;
        m_status = status;
        ConfirmPopup popup = null;
        // Set before any status branch, so the load screen is dismissed whatever code the server
        // returns, including ones no branch below handles.
        m_callFinished = true;
        if (status == ServiceLayer.SERVER_SUCCESS)
        {
			int beforeBuyDiamond = user.wallet.diamond;
			if(null != response["diamond"])
			{
				int diamond = (int)UnityBuiltins.parseInt(response["diamond"].ToString());
				// Adds the difference so the wallet ends at the server's value. For example, with
				// 100 before and 70 returned, addDiamond(-30) leaves 70.
				user.wallet.addDiamond(diamond - beforeBuyDiamond);		
			}
            
            if (null != response["remEnergy"])
                user.currEnergy = (int)UnityBuiltins.parseInt(response["remEnergy"].ToString());

            if (null != response["nextRecoverEnergy"])
                user.recoverEnergy = (int)UnityBuiltins.parseInt(response["nextRecoverEnergy"].ToString());

            if (null != response["nextEnergyPrice"])
                user.energyPrice = (int)UnityBuiltins.parseInt(response["nextEnergyPrice"].ToString());

            if (null != response["canPurchaseEnergy"])
                user.canPurchaseEnergy = (int)UnityBuiltins.parseInt(response["canPurchaseEnergy"].ToString());
			
            BuyEnergyPopup popupBuyWindow = m_game.getUI().findOverScreenByName("BuyEnergyPopup") as BuyEnergyPopup;

            if (null != popupBuyWindow)
            {
				// Receives the pre-purchase diamond count, since the wallet has already been
				// updated above.
				popupBuyWindow.refreshWindow(beforeBuyDiamond);
                InfoPopup infoPopup = (InfoPopup)m_game.getUI().showScreenOver(UIScreenFactory.NOTICE_POPUP);
                string pString = Localization.getString("TXT_LABEL_ONEFREETITLE");
                infoPopup.setContent(pString);
            }
            else
            {
                // With no buy window open, the result is handed on through the shared apiData
                // table instead; clearing it first drops any keys left by earlier calls.
                BaseService.apiData.Clear();
                BaseService.apiData["buyEnergyResult"] = user.currEnergy;
            }
			
        }
        else if (status == ServiceLayer.SERVER_LACK_VIP_LEVEL)
        {
            popup = m_game.getUI().showScreenOver(UIScreenFactory.CONFIRM_POPUP) as ConfirmPopup;
            popup.setText(Localization.getString("TXT_LABEL_LACK_VIP_LEVEL"));
            popup.setButtonText(Localization.getString("TXT_BUTTON_BUYDIAMOND"), Localization.getString("TXT_BUTTON_CANCEL"));
            popup.addCallback(toBuyDiamond);
        }
        else if (status == ServiceLayer.SERVER_LACK_DIAMOND)  // lack diamond
        {
            popup = m_game.getUI().showScreenOver(UIScreenFactory.CONFIRM_POPUP) as ConfirmPopup;
            popup.setText(Localization.getString("TXT_LABEL_LACKDIAMOND"));
            popup.setButtonText(Localization.getString("TXT_BUTTON_BUYDIAMOND"), Localization.getString("TXT_BUTTON_CANCEL"));
            popup.addCallback(toBuyDiamond);

        }
        else if (status == ServiceLayer.SERVER_NO_BUY_ENERGY_TIME)
        {
            // Below VIP level 8 the player is offered the diamond store. At 8 or above, only a
            // notice is shown.
            if (m_game.user.vipLv < 8)
            {
                popup = m_game.getUI().showScreenOver(UIScreenFactory.CONFIRM_POPUP) as ConfirmPopup;
                popup.setText(Localization.getString("TXT_LABEL_NO_BUY_ENERGY_TIME"));
                popup.setButtonText(Localization.getString("TXT_BUTTON_BUYDIAMOND"), Localization.getString("TXT_BUTTON_CANCEL"));
                popup.addCallback(toBuyDiamond);
            }
            else
            {
                InfoPopup infoPopup = (InfoPopup)m_game.getUI().showScreenOver(UIScreenFactory.NOTICE_POPUP);
                infoPopup.setContent(Localization.getString("TXT_LABEL_BUYTOMMOROW"));
            }
        }
        else if (status == ServiceLayer.SERVER_ERROR) // undefined error
        {
            ErrorPopup popupError = new ErrorPopup(m_game, "Error", "Invalid purchase!", true);
            popupError.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
            m_game.getUI().errorLayer.addElement(popupError);
        }

	}

    /// <summary>
    /// Prepares store parameters in apiData before sending GOTO_STORE, so the store state finds
    /// them when it handles the message. It then closes the buy window.
    /// </summary>
    private void toBuyDiamond()
    {
        BaseService.apiData.Clear();
        BaseService.apiData["storeCategory"] = 10;
        m_game.handleMessage(0, GameState.GOTO_STORE);
        disposeBuyEngergyScreen();
    }

    /// <summary>
    /// Closes the buy window before messaging GOTO_STADIUM, the reverse of the order used in
    /// toBuyDiamond.
    /// </summary>
    private void toLanding()
    {
        disposeBuyEngergyScreen();
        m_game.handleMessage(0, GameState.GOTO_STADIUM);
    }

    private void disposeBuyEngergyScreen()
    {
        // Looks the window up by name each time and does nothing when it is not currently shown.
        BuyEnergyPopup popupBuyWindow = m_game.getUI().findOverScreenByName("BuyEnergyPopup") as BuyEnergyPopup;
        if (popupBuyWindow != null)
        {
            popupBuyWindow.close();
        }
    }
}
