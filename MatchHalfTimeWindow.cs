/*
 * Fills a half-time summary window for the current match. The constructor loads the layout and
 * then calls _setup, which looks views up by name and writes each team's score, name, shot
 * percentage, field goals, three-pointers, rebounds, steals, blocks and logo. Every value is read
 * once from the match's teams and their statistics, so the labels show a snapshot taken when the
 * window opens and are not refreshed later. The continue button resumes the match and then
 * disposes the window, and dispose clears the shared game reference.
 */
using System;

/**
 * A window for match half time stats
 */
[Serializable]
public class MatchHalfTimeWindow : UIWindow
{
    /// <summary>
    /// Kept for setup, the percentage helpers and the continue button; it is null after dispose.
    /// </summary>
    protected Game m_game;
    
    public MatchHalfTimeWindow(Game p_game) 
    {
        m_game = p_game;
        
        // innitialize panel details
        parseFile("UIData/MatchHalftimeWindow");
        // Must follow parseFile, because every getView lookup in _setup needs the loaded layout.
        _setup();
    }
    
    private void _setup()
    {
        // Both teams come from the same current match, so home and away columns always describe
        // one game.
        var homeTeam = m_game.getMatch().homeTeam;
        var awayTeam = m_game.getMatch().awayTeam;
        var user = m_game.user;
        BaseLeagueInfoVo leagueInfoVo = user.currentLeagueInfo;
        
        var title0 = getView("title0") as UILabel;
        // Slight tilt for the title label; the overtime subclass reuses this label for its own
        // text.
        title0.rotation = -2;
        
        // scores
        var homeScore = getView("homeScore") as UILabel;
        // Prefixing with an empty string turns the numeric score into label text.
        homeScore.text = "" + homeTeam.score;
        var awayScore = getView("awayScore") as UILabel;
        awayScore.text = "" + awayTeam.score;
        
        // team
        var homeTeamName = getView("homeName") as UILabel;
        homeTeamName.text = homeTeam.vo.teamName.ToUpper();
        var awayTeamName = getView("awayName") as UILabel;
        awayTeamName.text = awayTeam.vo.teamName.ToUpper();

        // co-responding stats
        var homeShots = getView("homeShots") as UILabel;
        // The label gets the bare integer from the helper, for example 46, with no fraction part.
        homeShots.text = "" + getHomeTeamShotPercentage();   // in percentage
        var awayShots = getView("awayShots") as UILabel;
        awayShots.text = "" + getAwayTeamShotPercentage();
        
        var homeGoals = getView("homeGoals") as UILabel;
        // Field goals show made shots only; attempts appear only inside the percentage above.
        homeGoals.text = "" + homeTeam.statistics.successfulFieldGoals;
        var awayGoals = getView("awayGoals") as UILabel;
        awayGoals.text = "" + awayTeam.statistics.successfulFieldGoals;
        
        var home3pointers = getView("home3pointers") as UILabel;
        home3pointers.text = "" + homeTeam.statistics.successfulThreePointers;
        var away3pointers = getView("away3pointers") as UILabel;
        away3pointers.text = "" + awayTeam.statistics.successfulThreePointers;
        
        var homeRebounds = getView("homeRebounds") as UILabel;
        // Shown rebounds are offensive plus defensive, for example 4 + 9 = 13.
        homeRebounds.text = "" + (homeTeam.statistics.offensiveRebounds + homeTeam.statistics.defensiveRebounds);
        var awayRebounds = getView("awayRebounds") as UILabel;
        awayRebounds.text = "" + (awayTeam.statistics.offensiveRebounds + awayTeam.statistics.defensiveRebounds);
        
        var homeSteals = getView("homeSteals") as UILabel;
        homeSteals.text = "" + homeTeam.statistics.steals;
        var awaySteals = getView("awaySteals") as UILabel;
        awaySteals.text = "" + awayTeam.statistics.steals;
        
        var homeBlocks = getView("homeBlocks") as UILabel;
        homeBlocks.text = "" + homeTeam.statistics.blocks;
        var awayBlocks = getView("awayBlocks") as UILabel;
        awayBlocks.text = "" + awayTeam.statistics.blocks;
        
        var button = getView("continueButton") as UIButton;
        // Registered once here; each window instance resumes the match on its own continue tap.
        button.addClickCallback(buttonClick);

        // team logo
        var match = m_game.getMatch();
        // Both logo paths use the same prefix plus logoId, so logoId 12 gives "Logo/a12".
        var homelogo = "Logo/a" + match.homeTeam.vo.logoId.ToString();
        var homeLogoImg = getView("homeLogo") as UIImage;
        homeLogoImg.image = homelogo;
        var awaylogo = "Logo/a" + match.awayTeam.vo.logoId.ToString();
        var awayLogoImg = getView("awayLogo") as UIImage;  
        awayLogoImg.image = awaylogo;
    }
    
    /// <summary>
    /// Resumes the match before disposing, because dispose clears m_game.
    /// </summary>
    private void buttonClick(UIButton p_button)
    {
        m_game.resumeMatch();
        
        dispose();
    }  
    
    /// <summary>
    /// Integer percentage rounded down; 7 of 15 attempts gives 46. Zero attempts gives 0 instead of
    /// dividing by zero.
    /// </summary>
    private int getHomeTeamShotPercentage()
    {
        var stats = m_game.getMatch().homeTeam.statistics;
        var attemptedShots = stats.attemptedFieldGoals;
        return attemptedShots == 0 ? 0 : stats.successfulFieldGoals * 100 / attemptedShots;
    }
    
    private int getAwayTeamShotPercentage()
    {
        var stats = m_game.getMatch().awayTeam.statistics;
        var attemptedShots = stats.attemptedFieldGoals;
        // Same rounding and zero-attempt rule as the home helper, applied to the away team's
        // statistics.
        return attemptedShots == 0 ? 0 : stats.successfulFieldGoals * 100 / attemptedShots;
    } 
    
    /// <summary>
    /// m_game is nulled, so no callback may run after dispose.
    /// </summary>
    public override void dispose()
    {
        // Cleared before the base dispose, so nothing reached during teardown can use the game.
        m_game = null;
        
        base.dispose(true, true);
    } 
}
