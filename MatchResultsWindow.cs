/*
 * Shows the end-of-match results window and, when its continue button is clicked, packs the
 * finished match into hashtables for the server. The constructor refuses to build a second window
 * of the same name, then sets the labels and wires the button: endMatch for single-player games,
 * sendPVPEnd for PvP. endMatch gathers the human team's per-player stats, picks an MVP and records
 * a win or loss, while sendPVPEnd gathers both teams' stats through collectStats. Both hand their
 * table over by replacing BaseService.apiData before posting a state message to the game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class MatchResultsWindow : MatchHalfTimeWindow 
{
	private UIContainer m_ui;
	private DateTime m_nextClick;
	
	/// <summary>
	/// If a window named matchResultWindow is already on screen, this new instance is disposed at
	/// once and left unconfigured.
	/// </summary>
	public MatchResultsWindow(Game p_game) : base(p_game)
	{
		var existing = m_game.getUI().findScreenByName("matchResultWindow") as MatchResultsWindow;
		if(null != existing) {
			dispose();
			return;
		}
		
		name = "matchResultWindow";
		Match match = p_game.getMatch();
		// setup buttons
		m_nextClick = DateTime.Now;
		((UILabel)getView("continueLabel")).text = Localization.getString("TXT_BUTTON_BACK");
		
		// _setupResults wipes the continue button's callbacks, so addListener must run after it or
		// the click handler would be erased.
		_setupResults();
		
		addListener();
		
	}
	
	/// <summary>
	/// Wiping first keeps repeated calls from stacking more than one click handler on the button.
	/// </summary>
	public virtual void addListener()
	{
		((UIButton)getView("continueButton")).wipeCallbacks();
		
		if(m_game.getMatch().isPvp)
			((UIButton)getView("continueButton")).addClickCallback(sendPVPEnd);
		else
			((UIButton)getView("continueButton")).addClickCallback(endMatch);
	}
		
	private void _setupResults() 
	{
		((UIButton)getView("continueButton")).wipeCallbacks();
		
		// The end-game title is shown for every non-PvP or tournament match, and for other PvP
		// matches only once period is 2 or more.
		if(!m_game.getMatch().isPvp || m_game.getMatch().period >= 2 || m_game.getMatch().isTournament)
			((UILabel)(getView("title0"))).text = Localization.getString(Localization.TXT_LABEL_ENDGAME);
	}
	
	private void _endMatchCall() 
	{
	}
	
	/// <summary>
	/// Builds one hashtable per court player, in list order. Two-point counts are field goals minus
	/// threes, so 7 field goals with 2 threes give shoot2pSucceeded 5.
	/// </summary>
	private ArrayList collectStats(List<Player> p_players, Array p_lineup)
	{
		List<Player> players = p_players;
		ArrayList ret = new ArrayList();
		// 해당 팀의 선수들만큼 반복한다.
		Array myLineup = p_lineup;

		for(int i = 0; i < players.Count; i++)
		{
			PlayerVo vo = ((Player)players[i]).vo;
			PlayerStatistics stats = ((Player)players[i]).statistics;
			
			Hashtable players_ht = new Hashtable();
			var userCard = default(PlayerCard);
			// Only the first five lineup entries are checked, each must be a PlayerCard, and the
			// last card whose position matches wins; every player's teamPosition needs a matching
			// card, since userCard.id is read next.
			for(int j = 0; j < 5; j++) {			// 5명중에 누가 이 사람의 카드인지 찾는다 :(
				PlayerCard card = myLineup[j] as PlayerCard;
				if(card.position == vo.teamPosition) userCard = card;
			}
			players_ht["userCardId"] = userCard.id;
			players_ht["assists"] = stats.assists;
			players_ht["dunksSucceeded"] = stats.successfulDunks;
			players_ht["dunksAttempted"] = stats.attemptedDunks;
			players_ht["shoot2pSucceeded"] = (stats.successfulFieldGoals - stats.successfulThreePointers);
			players_ht["shoot2pAttempted"] = (stats.attemptedFieldGoals - stats.attemptedThreePointers);
			players_ht["shoot3pSucceeded"] = stats.successfulThreePointers;
			players_ht["shoot3pAttempted"] = stats.attemptedThreePointers;
			players_ht["rebounds"] = (stats.offensiveRebounds + stats.defensiveRebounds);
			players_ht["offRebounds"] = stats.offensiveRebounds;
			players_ht["defRebounds"] = stats.defensiveRebounds;
			players_ht["steals"] = stats.steals;
			players_ht["blocks"] = stats.blocks;
			
			ret.Add(players_ht);
		}			
		
		return ret;
	}
	
	private void endMatch()
	{
		var myTeam = new Hashtable();
		var matchState = new Hashtable();
		
		Match match = m_game.getMatch();
		// Team Score
		matchState["userTeamScore"] = match.humanTeam.score;
		matchState["npcTeamScore"] = match.aiTeam.score;

		// Deck, BaseTeamVo
		User myData = m_game.user as User;
		Deck deckVo = myData.deck;
		BaseTeamVo playerData = myData.teamVo;
		
		// Win or Lose
		if(match.humanTeam.score > match.aiTeam.score)
		{
			playerData.win++;
		}
		else
		{
			playerData.loss++;
		}
		
		// 플레이어들 스탯 정리
		List<Player> players = match.humanTeam.courtPlayers;
		var stats = new ArrayList();
		Array myLineup = (m_game.user as User).lineup;
		
		/////////////////// mvp! ////////////////
		Hashtable mvp = null;
		int mvpStat = 0; // stat total
		Hashtable mvp0 = null;
		int mvp0Stat = -1; // shoot2p + shoot3p
		int pamvp = 0;
		////////////////// ***** ///////////////
		
		for(int i=0; i<players.Count; i++)
		{
			PlayerVo vo = ((Player)players[i]).vo;
			PlayerStatistics pstats = ((Player)players[i]).statistics;
			
			Hashtable players_ht = new Hashtable();
			
			///////////////// mvp /////////////////
			int stat = 0;
			// Each category adds 2 for its middle band and 3 for its top band. Example: 7 assists,
			// 11 rebounds and 12 points give 2 + 3 + 2 = 7.
			if(pstats.assists >= 5 && pstats.assists <= 9) { stat += 2; }
			if(pstats.assists >= 10) { stat += 3; }
			
			int rebounds = pstats.offensiveRebounds + pstats.defensiveRebounds;
			if(rebounds >= 5 && rebounds <= 9) { stat += 2; }
			if(rebounds >= 10) { stat += 3; }
			
			// Points are counted as two-pointers times 2 plus threes times 3. Example: 4 field
			// goals of which 1 is a three gives 6 + 3 = 9, which earns no MVP points.
			int shot = (pstats.successfulFieldGoals-pstats.successfulThreePointers)*2+pstats.successfulThreePointers*3;
			if(shot >= 10 && shot <= 15) { stat += 2; }
			if(shot >= 16) { stat += 3; }
			
			int sts = pstats.steals;
			if(sts >= 3 && sts <= 5) { stat += 2; }
			if(sts >= 6) { stat += 3; }
			
			int bls = pstats.blocks;
			if(bls >= 5 && bls <= 9) { stat += 2; }
			if(bls >= 10) { stat += 3; }
			
			var userCard = default(PlayerCard);
			for(int j = 0; j < myLineup.length; j++) {			// 5명중에 누가 이 사람의 카드인지 찾는다 :(
				var card = myLineup[j] as PlayerCard;
				if(card.position == vo.teamPosition) userCard = card;
			}
			players_ht["userCardId"] = userCard.id;
			players_ht["assists"] = pstats.assists;
			players_ht["dunksSucceeded"] = pstats.successfulDunks;
			players_ht["dunksAttempted"] = pstats.attemptedDunks;
			players_ht["shoot2pSucceeded"] = (pstats.successfulFieldGoals - pstats.successfulThreePointers);
			players_ht["shoot2pAttempted"] = (pstats.attemptedFieldGoals - pstats.attemptedThreePointers);
			players_ht["shoot3pSucceeded"] = pstats.successfulThreePointers;
			players_ht["shoot3pAttempted"] = pstats.attemptedThreePointers;
			players_ht["rebounds"] = (pstats.offensiveRebounds + pstats.defensiveRebounds);
			players_ht["offRebounds"] = pstats.offensiveRebounds;
			players_ht["defRebounds"] = pstats.defensiveRebounds;
			players_ht["steals"] = pstats.steals;
			players_ht["blocks"] = pstats.blocks;
			
			stats.Add(players_ht);
			
			// Strict comparisons keep the earlier player on ties. mvp0Stat starts at -1, so the
			// first player with a non-negative point total always becomes the top scorer.
			if(stat > mvpStat) {
				mvpStat = stat;
				mvp = players_ht;
			}
			
			if(shot > mvp0Stat) {
				mvp0Stat = shot;
				mvp0 = players_ht;
				pamvp = stat;
			}
			
			/////////////// ***** /////////////////
		}
		
		////// mvp /////
		if(pamvp+1 >= mvpStat)
			mvp = mvp0;
		
		// MVP is flagged only on a win; the card id is read back from the table and parsed to an
		// int for match.mvpUserCardId.
		if(null != mvp && match.humanTeam.score > match.aiTeam.score) {
			mvp["mvp"] = true;
			match.mvpUserCardId = UnityBuiltins.parseInt(mvp["userCardId"].ToString());
		}
		
		matchState["difficult"] = (int)match.difficult;
		matchState["quit"] = false;
		
		matchState["skillCD"] = match.getCooldowns();
		matchState["playerMatchStatsVos"] = stats;
		
		
		myTeam["matchState"] = matchState;
		myTeam["userId"] = m_game.user.userId;

		// The prepared table must be in BaseService.apiData before END_MATCH is posted, because it
		// is handed over only through that field.
		BaseService.apiData.Clear();
		BaseService.apiData = myTeam;
		m_game.handleMessage(0, GameState.END_MATCH);
	}
	
	private void sendPVPEnd() {
		var matchState = new Hashtable();
		
		// player stats
		Match match = m_game.getMatch();
		
		List<Player> players = match.humanTeam.courtPlayers;
		Array myLineup = m_game.user.lineup;
		var homePlayer = collectStats(players, myLineup);
		
		players = match.aiTeam.courtPlayers;
		// The away side's cards come from the next opponent's players, matched by position just as
		// the user's lineup is.
		myLineup = m_game.user.nextOpponent.players;
		var awayPlayer = collectStats(players, myLineup);
		
		// matchState
		var ps = new Hashtable();
		ps["offenseUserId"] = m_game.user.userId;
		ps["defenseUserId"] = match.aiTeam.vo.userId;
		ps["offenseScore"] = match.humanTeam.score;
		ps["defenseScore"] = match.aiTeam.score;
		ps["offensePlayerStatsVos"] = homePlayer;
		ps["defensePlayerStatsVos"] = awayPlayer;
		ps["skillCD"] = match.getCooldowns();
		// revengeMatchId is sent only when set, converted to an int through its string form.
		if (m_game.user.revengeMatchId != null)
			ps["revengeMatchId"] = UnityBuiltins.parseInt(m_game.user.revengeMatchId.ToString());
		
		
		matchState["userId"] = m_game.user.userId;
		matchState["matchState"] = ps;
		
		BaseService.apiData.Clear();
		BaseService.apiData = matchState;	
		m_game.handleMessage(0, GameState.END_PVP);
	}
	
	/// <summary>
	/// Clears the button's callbacks so a further click does nothing, then slides the window out
	/// and disposes it when the swipe finishes.
	/// </summary>
	private void toMatchRewards(UIButton p_button) 
	{
		((UIButton)getView("continueButton")).wipeCallbacks();
		
		Hashtable matchState = BaseService.apiData;
		
		swipeOut((Callback)dispose);
	}
	
	/// <summary>
	/// Disposes the container's own views first, then the separate m_ui container if one was
	/// assigned, nulling the field so a repeated dispose skips it.
	/// </summary>
	public override void dispose() 
	{
		((UIContainer)this).dispose(true, true);
		if(null != m_ui) {
			m_ui.dispose(true);
			m_ui = null;
		}
	}
}
