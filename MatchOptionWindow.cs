/*
 * Pause menu shown during a match. Creating it pauses the game, and it also passes pause as the
 * callback to fadeIn. Resume either resumes the game or, when doNotUnpause is set, only unhides
 * the match UI, then fades out and disposes. Forfeit builds a match-end report into
 * BaseService.apiData and sends END_MATCH for regular matches or END_PVP for PvP ones; tournament
 * matches are not forfeited.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Array = UnityScript.Lang.Array;

[Serializable] 
public class MatchOptionWindow : UIWindow
{
    private bool m_doNotUnpause;
    private Game m_game;
    
    public MatchOptionWindow(Game p_game) 
    {
        m_game = p_game;
        parseFile("UIData/MatchOptionWindow");
        name = "MatchOptionWindow";
        _addListener();
        pause();
        fadeIn(pause); 
    }
    
    private void _addListener()
    {
        var forfeitButton = getView("forfeitButton") as UIButton;
        forfeitButton.addClickCallback(forfeitButtonClick);
        var resumeButton = getView("resumeButton") as UIButton;
        resumeButton.addClickCallback(resumeButtonClick);
        
        // With an empty handler and no sound, this button absorbs taps silently.
        var clickJacker = getView("clickJacker") as UIButton;
        clickJacker.addClickCallback(doNothing);
        clickJacker.sound = null;
        
        var helpButton = getView("helpButton") as UIButton;
        helpButton.addClickCallback(onHelpButton);
    }
    
    private void doNothing(UIButton p_button)
    {
    }
    
    private void pause()
    {
        m_game.handleMessage(0, GameState.PAUSE_MATCH_STATE);
    }
    
    private void forfeitButtonClick(UIButton p_button)
    {
        var game = m_game;
        var currentMatch = game.getMatch();
        // The match is set idle before the tournament check, so a forfeit tap in a tournament
        // leaves it idle without sending any report.
        m_game.startMatchIdle();
        
        var hash = new Hashtable();
        var stats = new Hashtable();
        List<Player> players = null;
        ArrayList playerMatchStats = null;
        PlayerStatistics pms = null;
        Hashtable temp = null;
        Array lineup = null;
        
        if (currentMatch.isTournament)  // no forfeit for tournament match
            return;
            
        UnityEngine.Debug.Log("Forfeit are Not Tournament match!");
        if (!currentMatch.isPvp)
        {
            // A regular forfeit is recorded as a 0 to 20 loss with quit set to true.
            stats["userTeamScore"] = 0;
            stats["npcTeamScore"] = 20;

            players = currentMatch.humanTeam.courtPlayers;

            playerMatchStats = new ArrayList();
            lineup = m_game.user.lineup;
            // Each court player is paired with the lineup card at the same index, so the lineup
            // needs at least as many entries as there are court players.
            for (var i = 0; i < players.Count; i++)
            {
                pms = (players[i] as Player).statistics;
                
                temp = new Hashtable();
                temp["userCardId"] = (lineup[i] as Card).id;
                temp["assists"] = pms.assists;
                temp["dunksSucceeded"] = pms.successfulDunks;
                temp["dunksAttempted"] = pms.attemptedDunks;
                // Two-point figures are field goals minus three-pointers: 7 made field goals with
                // 2 threes gives 5.
                temp["shoot2pSucceeded"] = pms.successfulFieldGoals - pms.successfulThreePointers;
                temp["shoot2pAttempted"] = pms.attemptedFieldGoals - pms.attemptedThreePointers;
                temp["shoot3pSucceeded"] = pms.successfulThreePointers;
                temp["shoot3pAttempted"] = pms.attemptedThreePointers;
                temp["rebounds"] = pms.offensiveRebounds + pms.defensiveRebounds;
                temp["offRebounds"] = pms.offensiveRebounds;
                temp["defRebounds"] = pms.defensiveRebounds;
                temp["steals"] = pms.steals;
                temp["blocks"] = pms.blocks;
                playerMatchStats.Add(temp);
            }
            
            stats["difficult"] = (int)currentMatch.difficult;
            stats["quit"]	= true;
            stats["skillCD"] = currentMatch.getCooldowns();
            stats["playerMatchStatsVos"] = playerMatchStats;
            
            hash["matchState"] = stats;
            hash["userId"] = m_game.user.userId;
            // The shared request dictionary is emptied and then replaced by this report before the
            // end-of-match message is sent.
            BaseService.apiData.Clear();
            BaseService.apiData = hash;

			m_game.handleMessage(0,GameState.END_MATCH);
        }
        else
        {
            players = currentMatch.humanTeam.courtPlayers;
			lineup = m_game.user.lineup;
            // The human side is paired with the user's lineup and the AI side with the next
            // opponent's players, both in court order.
            var offensePlayerStatsVos = collectStats(players, lineup);

            players = currentMatch.aiTeam.courtPlayers;
            lineup = m_game.user.nextOpponent.players;
            var defensePlayerStatsVos = collectStats(players, lineup);
                
            stats = new Hashtable();
            stats["offenseUserId"] = m_game.user.userId;
            stats["defenseUserId"] = currentMatch.aiTeam.vo.userId;
            stats["offenseScore"] = currentMatch.humanTeam.score;
            stats["defenseScore"] = currentMatch.aiTeam.score;
            stats["offensePlayerStatsVos"] = offensePlayerStatsVos;
            stats["defensePlayerStatsVos"] = defensePlayerStatsVos;
            stats["skillCD"] = currentMatch.getCooldowns();
            
            // A revenge match id, when present, is sent as an integer.
            if(m_game.user.revengeMatchId != null) 
            	stats["revengeMatchId"] = int.Parse(m_game.user.revengeMatchId.ToString());   
            
            hash["userId"] = m_game.user.userId;
            hash["matchState"] = stats;
			BaseService.apiData.Clear();
            BaseService.apiData = hash;
            
            m_game.handleMessage(0, GameState.END_PVP);
        }   
    }
    
    /// <summary>
    /// Builds one entry per court player, paired by index with p_lineup; unlike the regular forfeit
    /// report, every value is a string and dunksSucceeded is not included.
    /// </summary>
    private ArrayList collectStats(List<Player> p_players, Array p_lineup)
    {
        var players = p_players;
        var playerMatchStats = new ArrayList();
        Hashtable temp = null;
        var lineup = p_lineup;
        PlayerStatistics pms = null;
        
        for (var i = 0; i < players.Count; i++)
        {
            var oldPlayer = players[i] as Player;
            pms = oldPlayer.statistics;

            temp = new Hashtable();
            var cardId = (lineup[i] as Card).id;
            temp["userCardId"] = "" + cardId;
            temp["assists"] = "" + pms.assists;
            temp["dunksAttempted"] = "" + pms.attemptedDunks;
            temp["shoot2pSucceeded"] = "" + (pms.successfulFieldGoals - pms.successfulThreePointers);
            temp["shoot2pAttempted"] = "" + (pms.attemptedFieldGoals - pms.attemptedThreePointers);
            temp["shoot3pSucceeded"] = "" + pms.successfulThreePointers;
            temp["shoot3pAttempted"] = "" + pms.attemptedThreePointers;
            temp["rebounds"] = "" + (pms.offensiveRebounds + pms.defensiveRebounds);
            temp["offRebounds"] = "" + pms.offensiveRebounds;
            temp["defRebounds"] = "" + pms.defensiveRebounds;
            temp["steals"] = "" + pms.steals;
            temp["blocks"] = "" + pms.blocks;

            playerMatchStats.Add(temp);
        }
        return playerMatchStats;
    }

    private void onHelpButton(UIButton p_button)
    {
        var screen = m_game.getUI().showScreenOver(UIScreenFactory.HELP_POPUP) as HelpPopup;
        // Opens the help popup over the menu and shows the pause help text.
        screen.showText(Localization.getString("TXT_INFO_PAUSE"));
    }
    
    private void resumeButtonClick(UIButton p_button)
    {
        // With doNotUnpause set, the match is not resumed; only its UI is shown again.
        if (!m_doNotUnpause)
            m_game.onGameResume();
        else
            m_game.getUI().unhideMatchUI();
        
        fadeOut(dispose);
    }
    
    public override void dispose()
    {
        dispose(true, true);
    }
    
    /// <summary>
    /// Write-only; any value goes through Convert.ToBoolean, so a string such as "true" or a
    /// nonzero number sets it.
    /// </summary>
    public virtual object doNotUnpause
    {
        set { m_doNotUnpause = Convert.ToBoolean(value); }
    }
}
