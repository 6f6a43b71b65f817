/*
 * Builds a vertical swipe list of battle reports from an array of hashtables, one row per report.
 * The constructor loads the layout and looks up the list. When the array is non-empty, it hands
 * the list the data and dataBack, which the list calls once per row to fill that row's labels,
 * logo and revenge controls. A revenge click records the report's match id on the user and sends
 * the game a PvP start message.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

[Serializable]
public class BattleReportListPanel : UIContainer
{
	private Game m_game;
	private UISwipeListVertical m_swipeList;
	
	public BattleReportListPanel(Game p_game, UnityScript.Lang.Array p_reports) : base(true)
	{
		m_game = p_game;
		parseFile("UIData/BattleReportListPanel");
		name = "battleReportListPanel";
		this.setupLocal();
		this.updateSwipeWithData(p_reports);
	}

	private void setupLocal()
	{
		m_swipeList = getView("battleReportSwipeList") as UISwipeListVertical;
	}

	private void updateSwipeWithData(UnityScript.Lang.Array p_reports)
	{
		if (p_reports.length > 0) {
			m_swipeList.reset();
			m_swipeList.data = p_reports;
			m_swipeList.callback = new ListRowCallable(dataBack);
			m_swipeList.draw();
		}
	}
	
	private void dataBack(System.Collections.Hashtable p_object, int p_set, int p_index)
	{
		var entry = p_object;
		// Row views are found by base name plus this suffix; for set 0 and index 3 the key is
		// ".0,3", so the level label is "levelLbl.0,3".
		var key = string.Concat(".", p_set, ",", p_index);
		var teamLevel = entry["opponentTeamLevel"].ToString();
		var levelLbl = getView("levelLbl" + key) as UILabel;
		levelLbl.text = teamLevel;
		var logoId = int.Parse(entry["opponentLogoId"].ToString());
		var adversaryLogo = getView("adversaryLogo" + key) as UIImage;
		adversaryLogo.image = "Logo/a" + logoId;
		var teamName = entry["opponentTeamName"].ToString();
		var teamNameLbl = getView("teamNameLbl" + key) as UILabel;
		teamNameLbl.text = teamName;
		var isWin = int.Parse(entry["isWin"].ToString());
		var isWinLbl = getView("isWinLbl" + key) as UILabel;
		isWinLbl.text = (isWin == 1) ? Localization.getString("TXT_SHORT_WIN") : Localization.getString("TXT_SHORT_FAIL");
		var score = entry["offenseScore"].ToString() + "-" + entry["defenseScore"].ToString();
		var scoreLbl = getView("scoreLbl" + key) as UILabel;
		scoreLbl.text = score;
		var coins = int.Parse(entry["coins"].ToString());
		var cups = int.Parse(entry["cups"].ToString());
		var fans = int.Parse(entry["fans"].ToString());
		var coinsLbl = getView("coinsLbl" + key) as UILabel;
		coinsLbl.text = string.Empty + coins;
		var cupsLbl = getView("cupsLbl" + key) as UILabel;
		cupsLbl.text = string.Empty + cups;
		var fansLbl = getView("fansLbl" + key) as UILabel;
		fansLbl.text = string.Empty + fans;
		var userId = m_game.user.userId;
		var defenseUserId = int.Parse(entry["defenseUserId"].ToString());
		var canRevenge = int.Parse(entry["canRevenge"].ToString());
		var canNotRevengeLbl = getView("canNotRevengeLbl" + key) as UILabel;
		// The revenge controls apply only to reports where the current user was the defender:
		// canRevenge 0 shows the not-available label, 1 shows the button, and as attacker both
		// stay hidden.
		canNotRevengeLbl.visible = (userId == defenseUserId) && canRevenge == 0;
		var revengeBtn = getView("revengeBtn" + key) as UIButton;
		// Existing handlers are cleared first so a row filled again keeps a single click handler
		// bound to its current entry.
		revengeBtn.wipeCallbacks();
		revengeBtn.visible = (userId == defenseUserId) && canRevenge == 1;
		revengeBtn.addClickCallback ((UIButton p_button) => onRevengeBtnClicked (entry));
	}

	private void onRevengeBtnClicked(System.Collections.Hashtable p_entry)
	{
		// The match id is stored on the user before the message is sent, because the message
		// itself carries no report data.
		m_game.user.revengeMatchId = p_entry["matchId"].ToString();
		m_game.handleMessage(0, GameState.GOTO_PVP_START);
	}

	public override void dispose()
	{
		base.dispose ();
		m_game = null;
		m_swipeList = null;
	}
}
