/*
 * Upgrades a guest account to a normal account through a web view. Enter clears the game's
 * web-view-closed flag and opens the portal login. On each update, a closed web view or a declined
 * upgrade leads to the state linked to PROMPT_UPGRADE. A reported web-view login makes it read the
 * saved account file and ask the platform to upgrade. upgradeCallback applies the result and ends
 * in GOTO_STRATEGY.
 */
using System.Collections;
using UnityEngine;
using System.Text;
using System.IO;

[System.Serializable]
public class PromptUpgradeState : GameState
{
    private GameController m_gameController;
    private string userId;
    private string userName;
    /// <summary>
    /// Set by noUpgradeCallback, so update can leave even when the web view never reports closing.
    /// </summary>
    private bool m_finished;
    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);

        m_finished = false;

        m_gameController = p_gameController;

        m_gameController.game.webViewIsClosed = false;
        WebViewHelper.LoginGamePortal();
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);

        string param1 = null;
        if (m_finished || m_gameController.game.webViewIsClosed)
        {
            Debug.Log("webViewIsClosed is true!");
            // The flag is reset so a later update does not act on the same close again.
            m_gameController.game.webViewIsClosed = false;

            param1 = (string)p_gameController.takeState(GameState.PROMPT_UPGRADE); 
            if (null != param1)
            {
                p_gameController.changeState(param1);
            }
        }

        if (m_gameController.game.loginWithWebView)
        {
            // The flag is reset first so one reported login sends one upgrade request.
            m_gameController.game.loginWithWebView = false;

            Hashtable table = MiniJSON.MiniJSON.jsonDecode(File.ReadAllText(m_gameController.game.account_file_path)) as Hashtable;
            // Both values are stored in the account JSON file as Base64-encoded UTF-8 text; a
            // missing key or bad Base64 throws here.
            userId = Encoding.UTF8.GetString(System.Convert.FromBase64String((string)table["userId"]));
            userName = Encoding.UTF8.GetString(System.Convert.FromBase64String((string)table["userName"]));
            Debug.Log(" -- upgrade --" + m_gameController.game.user.socialId + ", " + userId + ", " + userName);
            Hashtable dict = new Hashtable();
            dict["guestAccountId"] = m_gameController.game.platform.platformUser.uid;
            dict["normalAccountId"] = userId;
            dict["normalAccountName"] = userName;
            p_gameController.game.platform.upgradeAccount(upgradeCallback, noUpgradeCallback, dict);
        }
    }

    public virtual void upgradeCallback(string jsonString)
    {
        WebViewHelper.RemoveWebView();

        Debug.Log(" -- upgrade callback -- " + jsonString);
        Hashtable jsonResult = MiniJSON.MiniJSON.jsonDecode(jsonString) as Hashtable;
        Hashtable jsonResponse = jsonResult["jsonResponse"] as Hashtable;

        bool result = (bool)jsonResponse["response"];

        string message = null;

        if (result == true)
        {
            m_gameController.game.user.socialId = userId;
            m_gameController.game.user.socialName = userName;
            m_gameController.game.user.isGuest = false;
            message = "TXT_LABEL_UPGRADESUCCESS";
        }
        else
        {
            message = "TXT_LABEL_UPGRADEFAIL";
            // A failed upgrade deletes the account file that update read the credentials from.
            System.IO.File.Delete(m_gameController.game.account_file_path);
        }


        // Both outcomes end here, opening the strategy screen on its account info tab.
        StrategyScreen.s_defaultIndex = StrategyScreen.ACCOUNT_INFO_INDEX;
        m_gameController.changeState(GameState.GOTO_STRATEGY);
    }

    public virtual void noUpgradeCallback()
    {
        m_finished = true;
    }
}
