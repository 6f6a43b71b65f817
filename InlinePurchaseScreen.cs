/*
 * Runs an in-app purchase for one store item and then reports it to the game server.
 * onRealItemPurchased asks the service layer to buy the item for the current user. On success,
 * onPurchaseFinished posts the receipt through buyItem, whose JSON reply is decoded by
 * onCallFinishString and unpacked by onCallFinish. A successful reply goes to the parseResponse
 * hook for subclasses, and then the window disposes itself. The loading spinner and m_canCall open
 * and close together, so purchase is refused while a spinner is up.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class InlinePurchaseScreen : UIWindow
{
    /// <summary>
    /// Sent as a string store id, e.g. 42 becomes "42".
    /// </summary>
    protected int m_storeItemId;
    protected Game m_game;
    /// <summary>
    /// Set false by showLoadingSpinner and back to true by closeLoadingSpinner.
    /// </summary>
    protected bool m_canCall;
    protected LoadingScreen m_loadScreen;
    protected bool m_disposed;
    public InlinePurchaseScreen(Game p_game)
    {
        this.m_game = p_game;
        this.m_canCall = true;
    }

    /// <summary>
    /// The base version only checks the m_canCall gate, and overrides add the real purchase step.
    /// </summary>
    protected virtual void  purchase(UIButton p_button)
    {
        if (!m_canCall)
        {
            return;
        }
    }

    private void  onRealItemPurchased()
    {
        var itemId = "" + m_storeItemId;
        var userId = m_game.user.userId + "";
        ServiceLayer.getService().purchaseItem(itemId, onPurchaseFinished, userId);
    }

    /// <summary>
    /// Both outcomes close the spinner here, before buyItem's reply has arrived.
    /// </summary>
    private void  onPurchaseFinished(string itemId, bool isSuccess, string receipt)
    {
        if (isSuccess)
        {
            Debug.Log(" ====================== Purchase finished ====================== ");
            var apiData = new Hashtable();
            apiData["userId"] = m_game.user.userId + "";
            apiData["storeItemId"] = itemId;
            // Marks the receipt for server-side handling, sent with the user and store item ids.
            apiData["type"] = "server";
            apiData["receipt"] = receipt;
            ServiceLayer.getService().buyItem(apiData, new CallableAction((x) => { onCallFinishString(x); }));
        }
        else
        {
            Debug.Log(" ====================== Purchase failed ====================== ");
        }
        closeLoadingSpinner();
    }

    protected virtual void  onCallFinishString(string p_string)
    {
        Hashtable hash = ((MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable));
        onCallFinish(hash);
    }

    /// <summary>
    /// Walks jsonResponse → response → purchase and returns silently if any level is missing or not
    /// a Hashtable, which leaves the spinner as it was. Only a statusCode equal to SERVER_SUCCESS
    /// reaches parseResponse and dispose, in that order.
    /// </summary>
    private void  onCallFinish(Hashtable p_hash)
    {
        var hash = p_hash;
        var response1 = hash["jsonResponse"] as Hashtable;
        if (null == response1)
        {
            return;
        }
        var response2 = response1["response"] as Hashtable;
        if (null == response2)
        {
            return;
        }
        var purchaseHash = response2["purchase"] as Hashtable;
        if (null == purchaseHash)
        {
            return;
        }
        // Going through ToString lets parseInt accept the status whether the JSON held it as a
        // number or a string.
        var code = UnityBuiltins.parseInt(response1["statusCode"].ToString());
        closeLoadingSpinner();
        if (code == ServiceLayer.SERVER_SUCCESS)
        {
            var user = m_game.user;
            parseResponse(purchaseHash);
            dispose();
        }
    }

    protected virtual void  parseResponse(Hashtable p_hash)
    {
    }

    /// <summary>
    /// Puts the spinner on the UI overlay layer and disables the "purchase" button when the layout
    /// has one.
    /// </summary>
    protected virtual void  showLoadingSpinner()
    {
        var ui = m_game.getUI();
        m_loadScreen = new LoadingScreen();
        ui.overLayer.addElement(m_loadScreen);
        var confirmButton = (getView("purchase") as UIButton);
        if (null != confirmButton)
        {
            confirmButton.enabled = false;
        }
        m_canCall = false;
    }

    /// <summary>
    /// The null check lets this run when no spinner is open. It re-enables the button and the
    /// m_canCall gate either way.
    /// </summary>
    protected virtual void  closeLoadingSpinner()
    {
        if (null != m_loadScreen)
        {
            m_loadScreen.dispose();
            m_loadScreen = null;
        }
        var confirmButton = (getView("purchase") as UIButton);
        if (null != confirmButton)
        {
            confirmButton.enabled = true;
        }
        m_canCall = true;
    }

    /// <summary>
    /// Closing the spinner here keeps it from staying on the overlay after the window is gone.
    /// </summary>
    public override void dispose()
    {
        base.dispose();
        m_disposed = true;
        closeLoadingSpinner();
    }
}
