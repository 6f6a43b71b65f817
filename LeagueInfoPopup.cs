/*
 * Shows a league's entry conditions and pass reward from the leagueInfo entry of
 * BaseService.apiData, and lets the player unlock the league. The constructor reads the data,
 * loads the layout and fills the views in _setupLocal, which also stores the rating and diamond
 * thresholds. unlockLeague checks those thresholds locally before it sends a startLeague request.
 * The reply arrives as a JSON string in onCallFinish, which either syncs the diamond count and
 * moves to the season state through startMatch or shows an error popup chosen by status code.
 */
#pragma warning disable 109
using System;
using System.Collections;
using Boo.Lang;

[Serializable]
public class LeagueInfoPopup : UIWindowWithBar
{
	/// <summary>
	/// Minimum lineup rating, read from openConditionVo at the end of _setupLocal; unlockLeague
	/// compares the deck's lineupRating to it.
	/// </summary>
	private int m_ratingCondition = 0;

	/// <summary>
	/// Diamond cost. It is set only for league ids 7 and above, so for lower ids it stays 0 and the
	/// diamond check in unlockLeague always passes.
	/// </summary>
	private int m_diamondCondition = 0;

	private BaseLeagueInfoVo m_leagueInfoVo;

	private Hashtable m_leagueData;

	public LeagueInfoPopup(Game p_game)
		: base(p_game)
	{

		// _setupLocal runs right after this and expects the table to hold leagueInfoVo,
		// openConditionVo and passRewardVo entries.
		m_leagueData = (Hashtable)BaseService.apiData["leagueInfo"];

		m_leagueInfoVo = new BaseLeagueInfoVo();
		showPolish = false;
		parseFile("UIData/LeagueInfoPopup");
		name = "LeagueInfoPopup";

		_setupLocal();
	}

	private void _setupLocal()
	{
		UIButton backgroundButton = getView("screenBackground") as UIButton;
		// A near-zero alpha keeps the full-screen background button in place while making it
		// almost invisible.
		backgroundButton.alpha = 0.01f;

		UIImage typeLogo = getView("typeLogo") as UIImage;
		UIResizeLabel leagueTypeLabel = getView("leagueTypeLabel") as UIResizeLabel;
		UIImage condition1Bg = getView("condition1BG") as UIImage;
		UIImage condition2Bg = getView("condition2BG") as UIImage;
		UIButton unlockButton = getView("unlockBtn") as UIButton;
		UIButton progressButton = getView("progressBtn") as UIButton;
		UIRewardCard rewardCardView = getView("rewardcard") as UIRewardCard;
		UILabel diamondLabel = getView("diamondLabel") as UILabel;
		UILabel bestPassLabel = getView("bestPassLabel") as UILabel;
		UILabel ratingLabel = getView("ratingLabel") as UILabel;
		UILabel leagueDisLabel = getView("leagueDisLabel") as UILabel;
		// Both buttons start hidden; only the unlock button is shown again, when leagueStatus is
		// 2.
		unlockButton.visible = false;
		progressButton.visible = false;

		Hashtable leagueInfo = m_leagueData["leagueInfoVo"] as Hashtable;
		m_leagueInfoVo.assignVo(leagueInfo);

		Hashtable openCondition = m_leagueData["openConditionVo"] as Hashtable;

		// League ids below 7 show only the first condition, the passLeagueName text. Ids 7 and
		// above show only the second condition, a rating threshold plus a diamond cost.
		if (7 > m_leagueInfoVo.leagueId)
		{
			typeLogo.image = "League/logo_global-leage";
			condition2Bg.visible = false;

			UIImage diamondIcon = getView("diamondIcon") as UIImage;
			UILabel unlockLabel = getView("unlockLabel") as UILabel;
			UILabel condition1Label = getView("condition1Label") as UILabel;
			UIImage condition1Ok = getView("condition1OK") as UIImage;

			diamondIcon.visible = false;
			diamondLabel.visible = false;

			unlockLabel.x = 0f;
			unlockLabel.y = -3f;

			condition1Label.text = (string)openCondition["passLeagueName"];

			// League 1 replaces the passLeagueName text with a localized precondition string.
			if (1 == m_leagueInfoVo.leagueId)
			{
				condition1Label.text = Localization.getString("TXT_LABEL_LEAGUE_PRECONDITION");
			}

			// Status 1 marks the first condition with the error icon.
			if (1 == m_leagueInfoVo.leagueStatus)
			{
				condition1Ok.image = "Popup/icon_error";
			}
		}
		else
		{
			condition1Bg.visible = false;

			UILabel condition2Label = getView("condition2Label") as UILabel;
			UIImage condition2Ok = getView("condition2OK") as UIImage;

			int rating = int.Parse(openCondition["rating"].ToString());
			condition2Label.text = rating.ToString();
			// The error icon appears when the current lineup rating is below the threshold, e.g. a
			// rating of 480 against 500.
			if (m_game.user.deck.lineupRating < rating)
			{
				condition2Ok.image = "Popup/icon_error";
			}

			m_diamondCondition = int.Parse(openCondition["diamond"].ToString());
			// A diamond cost of 0 or less leaves diamondLabel with its layout text.
			if (m_diamondCondition > 0)
			{
				diamondLabel.text = m_diamondCondition.ToString();
			}
		}

		RewardCard rewardCard = new RewardCard();
		Hashtable passReward = m_leagueData["passRewardVo"] as Hashtable;
		rewardCard.assignVo((Hashtable)passReward["rewardCardVo"]);
		rewardCardView.assignCard(rewardCard);

		// Only status 2 shows the unlock button; it is moved to x 175 and wired to unlockLeague.
		if (m_leagueInfoVo.leagueStatus == 2)
		{
			unlockButton.visible = true;
			unlockButton.x = 175f;

			unlockButton.addClickCallback(new CallableAction(unlockLeague));
		}

		// Rich-text color tags wrap each highlighted value, and the spaces inside the tags pad the
		// value on both sides.
		string colorStart = "<color=#F1B803> ";
		string colorEnd = " </color>";
		bestPassLabel.text = Localization.getString("TXT_LEBEL_BESTPASS") + colorStart + m_leagueInfoVo.bestPassRecord + colorEnd + Localization.getString("TXT_LEBEL_BESTPASS1");
		// LEAGUERATING is indexed by leagueId, so the id has to be a valid index into that table.
		ratingLabel.text = Localization.getString("TXT_LABEL_TEAMRATING") + colorStart + BaseLeagueInfoVo.LEAGUERATING[m_leagueInfoVo.leagueId] + colorEnd;
		leagueDisLabel.text = Localization.getString("TXT_LABEL_LEAGUE_INFO_" + m_leagueInfoVo.leagueId);
        string leagueName = m_leagueInfoVo.leagueName;
        string spacedName = string.Empty;
		// Puts a space between characters, so "ABC" becomes "A B C". The last character is added
		// after the loop so there is no trailing space, which means the name must be non-empty.
		for (int i = 0; i < leagueName.Length - 1; i++)
		{
			spacedName += leagueName[i] + " ";
		}
		spacedName += leagueName[leagueName.Length - 1];
		leagueTypeLabel.text = spacedName;

		// This is read here for both branches, so unlockLeague also has a rating threshold for ids
		// below 7.
		m_ratingCondition = int.Parse(openCondition["rating"].ToString());
	}

	private void startMatch()
	{
		m_game.user.startMatchState = GameState.GOTO_WORLDMAP;
		m_game.handleMessage(0, GameState.GOTO_SEASON);
		// The selected league id is read after the state change and written back after dispose(),
		// so the value held at that point stays in place whatever dispose() does.
		int selectLeagueId = WorldMapScreen.s_selectLeagueId;
		dispose();
		WorldMapScreen.s_selectLeagueId = selectLeagueId;
	}

	private void unlockLeague()
	{
		ErrorPopup2 errorPopup = null;

		// The checks run in order, diamonds first and then rating. Only when both pass is the
		// request sent, and onCallFinish then receives the raw reply string.
		if (m_game.user.wallet.diamond < m_diamondCondition)
		{
			errorPopup = m_game.getUI().showScreenOver(UIScreenFactory.ERROR_POPUP) as ErrorPopup2;
			errorPopup.setContent(Localization.getString("TXT_ERROR_NODIMONDS"));
		}
		else if (m_game.user.deck.lineupRating < m_ratingCondition)
		{
			errorPopup = m_game.getUI().showScreenOver(UIScreenFactory.ERROR_POPUP) as ErrorPopup2;
			errorPopup.setContent(Localization.getString("TXT_LABEL_LEAGUEFAILD3"));
		}
		else if (m_game.user.wallet.diamond >= m_diamondCondition)
		{
			Hashtable request = new Hashtable();
			request["userId"] = m_game.user.userId;
			request["leagueId"] = m_leagueInfoVo.leagueId;
			ServiceLayer.getService().startLeague(request, new CallableAction(onCallFinish));
		}
	}

	/// <summary>
	/// Replaces the data and refills the value object but does not rerun _setupLocal, so the views
	/// keep their earlier text.
	/// </summary>
	public virtual void setData(Hashtable p_leagueData)
	{
		m_leagueData = p_leagueData;
		Hashtable leagueInfo = m_leagueData["leagueInfoVo"] as Hashtable;
		m_leagueInfoVo.assignVo(leagueInfo);
	}

	private void onCallFinish(string p_string)
	{
		Hashtable json = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = json["jsonResponse"] as Hashtable;
		Hashtable response = jsonResponse["response"] as Hashtable;
		// statusCode sits in jsonResponse, beside the response table.
		int statusCode = int.Parse(jsonResponse["statusCode"].ToString());
		ErrorPopup2 errorPopup = null;
		string errorText = string.Empty;
		if (statusCode == ServiceLayer.SERVER_SUCCESS)
		{
			// On success with no response table, errorText stays empty and no popup appears.
			if (null != response)
			{
				if (null != response["diamond"])
				{
					// Passes the difference between the server's diamond total and the local one,
					// so the wallet ends at the server value before the match starts. For example,
					// a server total of 70 and a local total of 100 gives -30.
					m_game.user.wallet.addDiamond(int.Parse(response["diamond"].ToString()) - m_game.user.wallet.diamond);
					startMatch();
				}
				else
				{
					errorText = Localization.getString("TXT_LABEL_LEAGUEFAILD4");
				}
			}
		}
		else if (statusCode == ServiceLayer.IN_OTHER_LEAGUE)
		{
			errorText = Localization.getString("TXT_LABEL_LEAGUEFAILD1");
		}
		else if (statusCode == ServiceLayer.CAN_NOT_JOIN)
		{
			errorText = Localization.getString("TXT_LABEL_LEAGUEFAILD4");
		}
		else if (statusCode == ServiceLayer.RATING_ENOUGH)
		{
			errorText = Localization.getString("TXT_LABEL_LEAGUEFAILD3");
		}
		else if (statusCode == ServiceLayer.DIAMOND_ENOUGH)
		{
			errorText = Localization.getString("TXT_LABEL_LEAGUEFAILD2");
		}
		else
		{
			errorText = Localization.getString("TXT_LABEL_LEAGUEFAILD4");
		}
		// Only a non-empty errorText opens the error popup, so the successful path shows nothing.
		if (errorText != string.Empty)
		{
			errorPopup = (m_game.getUI().showScreenOver(UIScreenFactory.ERROR_POPUP) as ErrorPopup2);
			errorPopup.setContent(errorText);
		}
	}

	/// <summary>
	/// Wraps the caller's callback so that on return it runs with an empty argument array and then
	/// this popup is disposed.
	/// </summary>
	public override void addReturnCallback(ICallable p_closeCallback)
	{
		base.addReturnCallback(new CallableAction(delegate()
		{
			p_closeCallback.Call(new object[0]);
			dispose();
		}));
	}

	/// <summary>
	/// Base cleanup runs first, then the data references are dropped.
	/// </summary>
	public override void dispose()
	{
		base.dispose();
		m_leagueData = null;
		m_leagueInfoVo = null;
	}
}
