/*
 * Shows whether the player is a guest or a logged-in account, and drives upgrading a guest to a
 * normal account. The login button opens a web login. When the game sets loginWithWebView, update
 * reads the saved account file once, decodes its user id and name, and asks the platform to
 * upgrade the guest uid. upgradeCallback then either commits the new identity to the user or
 * deletes the account file, and redraws. setupLocal must run before setupDisplay, since
 * setupDisplay uses the views it looks up.
 */
using System;
using Boo.Lang;
using System.Collections;
using System.Text;
using System.IO;
using MiniJSON;
using UnityEngine;

[Serializable]
public class AccountInfoPanel : UIContainer
{
	private Game m_game;
	
	/// <summary>
	/// Decoded from the account file in update and kept until upgradeCallback copies them onto the
	/// user on success.
	/// </summary>
	private string userId ;
	private string userName  ;
	
	private UIImage m_notLoginIcon;
	private UILabel m_guestPlsLbl;
	private UIButton m_loginBtn;
	private UIImage m_haveLoginIcon;
	private UILabel m_platformAccountLbl;
	private UILabel m_qyhLbl;
	private UILabel m_accounthLbl;
	
	public AccountInfoPanel (Game p_game) : base (true)
	{
		m_game = p_game;
		parseFile ("UIData/AccountInfoPanel");
		name = "accountInfoPanel";
		setupLocal();
		setupDisplay();
	}
	
	public override void update()
	{
		// Polls the flag each frame; clearing it first means one upgrade request per web login.
		// Both file fields are Base64-encoded UTF-8, so "YWJj" decodes to "abc".
		bool TRUE = true;
		base.update();
		if(m_game.loginWithWebView == TRUE)
		{
			m_game.loginWithWebView = false;
			
			Hashtable jsonStringDict = new Hashtable();
			jsonStringDict = (Hashtable)MiniJSON.MiniJSON.jsonDecode(File.ReadAllText(m_game.account_file_path));
			
			this.userId = Encoding.UTF8.GetString(Convert.FromBase64String((string)jsonStringDict["userId"]));
			this.userName = Encoding.UTF8.GetString(Convert.FromBase64String((string)jsonStringDict["userName"]));
			
			Debug.Log(" -- upgrade --" + m_game.user.socialId + ", " + userId + ", " + userName );
			
			var accountInfoParameters = new Hashtable();
			accountInfoParameters ["guestAccountId"] = m_game.platform.platformUser.uid;
			accountInfoParameters ["normalAccountId"] = userId;
			accountInfoParameters ["normalAccountName"] = userName;
			
			// The platform reports the result to upgradeCallback; noUpgradeCallback does nothing.
			m_game.platform.upgradeAccount(upgradeCallback, noUpgradeCallback, accountInfoParameters);
		}
	}
	
	public virtual void upgradeCallback(String jsonString)
	{

		bool TRUE = true;
		
		WebViewHelper.RemoveWebView();
		
		Debug.Log(" -- upgrade callback -- "+ jsonString);
		
		var jsonData = MiniJSON.MiniJSON.jsonDecode(jsonString) as Hashtable;
		var jsonResponse = jsonData ["jsonResponse"] as Hashtable;
		// Expects a jsonResponse object holding a boolean response; the cast throws if either is
		// missing or of another type.
		bool response = (bool)jsonResponse ["response"];
		
		
		if(response == TRUE)
		{
			//进入登录状态
			m_game.user.socialId = userId;
			m_game.user.socialName = userName;
			m_game.user.isGuest = false;
		}
		else
		{
			//返回未登录状态
			System.IO.File.Delete(m_game.account_file_path);
		}
		
		setupDisplay();
	}
	
	public virtual void noUpgradeCallback()
	{
		
	}
	
	private void setupLocal ()
	{
		m_notLoginIcon = getView ("notLoginIcon") as UIImage;
		m_guestPlsLbl = getView ("guestPlsLbl") as UILabel;
		m_loginBtn = getView ("loginBtn") as UIButton;
		m_haveLoginIcon = getView ("haveLoginIcon") as UIImage;
		m_platformAccountLbl = getView ("platformAccountLbl") as UILabel;
		m_qyhLbl = getView ("qyhLbl") as UILabel;
		m_accounthLbl = getView ("accounthLbl") as UILabel;
		
		m_loginBtn.wipeCallbacks();
		m_loginBtn.addClickCallback(openWebView);
		
	}
	
	private void setupDisplay()
	{

		// Visibility flips between the guest group (icon, prompt, login button) and the logged-in
		// group (icon and account labels).
		bool isLogined = !m_game.user.isGuest;
		
		Hashtable jsonStringDict = null;
		if (File.Exists(m_game.account_file_path))
			jsonStringDict = MiniJSON.MiniJSON.jsonDecode(File.ReadAllText (m_game.account_file_path)) as Hashtable;
		
		string u_userName = String.Empty;
		
		m_notLoginIcon.visible = !isLogined;
		m_guestPlsLbl.visible = !isLogined;
		m_loginBtn.visible = !isLogined;
		
		m_haveLoginIcon.visible = isLogined;
		m_platformAccountLbl.visible = isLogined;
		m_qyhLbl.visible = isLogined;
		m_accounthLbl.visible = isLogined;
		
		// The shown name comes from the file, not from the user, so a logged-in user with no
		// account file gets an empty label.
		if (jsonStringDict != null)
			u_userName = Encoding.UTF8.GetString(Convert.FromBase64String((string)jsonStringDict["userName"]));
		m_accounthLbl.text = isLogined ? u_userName  : string.Empty;
	}
	
	private void openWebView()
	{			
		WebViewHelper.LoginGamePortal();
	}
	
	public override void dispose()
	{
		
		base.dispose();
		m_notLoginIcon = null;
		m_guestPlsLbl = null;
		m_loginBtn = null;
		m_haveLoginIcon = null;
		m_platformAccountLbl = null;
		m_qyhLbl = null;
		m_accounthLbl = null;
	}
}
