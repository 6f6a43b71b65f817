/*
 * Buys a boost from the store and credits it to the user. A purchase tap shows a loading overlay,
 * disables the button and asks the store service to buy the item numbered m_storeItemId. On
 * success it sends the receipt to the server through buyItem. The decoded reply goes to
 * onCallFinish, which parses the boosts into the user and disposes the screen. m_canCall blocks a
 * second purchase until closeLoadingSpinner clears it.
 */
using System;
using System.Collections;
using MiniJSON;

[Serializable]
public class MatchBuyBoostScreen : UIContainer
{
    /// <summary>
    /// Defaults to 1; subclasses can change it in _setupLocal, which the constructor calls after
    /// parsing the layout and before adding listeners.
    /// </summary>
    protected int m_storeItemId;

    private bool m_canCall;
    private LoadingScreen m_loadScreen;
	private bool m_disposed;
	
	protected Game m_game;

    public MatchBuyBoostScreen(Game p_game) : base(true)
    {
        m_storeItemId = 1;
        m_game = p_game;
		m_disposed = false;
        m_canCall = true;
        
        parseFile("UIData/MatchBuyBoostScreen");
        _setupLocal();
        _addListener();
    }

    protected virtual void _setupLocal()
    {
    }

    private void _addListener()
    {
        UIButton background = getView("background") as UIButton;
        background.addClickCallback(dispose);   // dispose when going to tap blur area
        
        UIButton purchase = getView("purchase") as UIButton;
        purchase.addClickCallback(this.purchase);
    }
    
    private void purchase(UIButton p_button)
    {
        // Ignores taps while an earlier purchase is still in progress.
        if (!m_canCall)
            return;

        showLoadingSpinner();
        onRealItemPurchased();
    }
    
    private void onRealItemPurchased()
    {
        var strItemId = "" + m_storeItemId;
        var userId = m_game.user.userId.ToString();
        ServiceLayer.getService().purchaseItem(strItemId, onPurchaseFinished, userId);
    }
    
    private void onPurchaseFinished(string itemId, bool isSuccess, string receipt)
    {
        if (isSuccess)
        {
            UnityEngine.Debug.Log(" ====================== Purchase finished ====================== ");

            var apiData = new Hashtable();
            apiData["userId"] = m_game.user.userId;
            // The store returns the item id as a string, and it is sent to the server as an
            // integer.
            apiData["storeItemId"] = int.Parse(itemId);
            apiData["type"] = "server";
            apiData["receipt"] = receipt;

            ServiceLayer.getService().buyItem(apiData, callback);
        }
        else
        {
            UnityEngine.Debug.Log(" ====================== Purchase failed ====================== ");
        }

        // Runs on both success and failure, so the button is re-enabled and m_canCall reset either
        // way.
        closeLoadingSpinner();
    }

    protected virtual void callback(string p_string)
    {
        var hash = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
        onCallFinish(hash);
    }
    
    protected virtual void onCallFinish(Hashtable p_hash)
    {
        var hash = p_hash;
        var jsonResponse = hash["jsonResponse"] as Hashtable;
        if (null == jsonResponse)
        {
            closeLoadingSpinner();
            return;
        }
        var response = jsonResponse["response"] as Hashtable;
        if (null == response)
        {
            closeLoadingSpinner();
            return;
        }

        // Only a success status updates the boosts and closes the screen; any other status leaves
        // it open for another try.
        var statusCode = int.Parse(jsonResponse["statusCode"].ToString());
        closeLoadingSpinner();
        if (statusCode == ServiceLayer.SERVER_SUCCESS)
        {
            var user = m_game.user;
            user.parseBoosts(response);
            
            dispose();
            return;
        }
    }

    private void showLoadingSpinner()
    {
        var ui = m_game.getUI();
        m_loadScreen = new LoadingScreen();
        ui.overLayer.addElement(m_loadScreen);
            
        var purchaseButton = getView("purchase") as UIButton;
        if (null != purchaseButton)
            purchaseButton.enabled = false;
            
        m_canCall = false;
    }
    
    protected virtual void closeLoadingSpinner()
    {
        if (null != m_loadScreen)
        {
            m_loadScreen.dispose();
            m_loadScreen = null;
        }

        var purchaseButton = getView("purchase") as UIButton;
        if (null != purchaseButton)
            purchaseButton.enabled = true;

        m_canCall = true;
    }

    public override void dispose()
    {
		base.dispose();
		m_disposed = true;

        // Disposing also removes any loading overlay still shown.
        closeLoadingSpinner();
    }
	
	/// <summary>
	/// Lets owners check whether dispose has already run.
	/// </summary>
	public virtual bool disposed
	{
		get{ return m_disposed; }
	}
}
