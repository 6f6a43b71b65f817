/*
 * Header for training matches built on `MatchHeader`. After the base setup, it swaps the
 * background and shows the human team on the right as "OPPONENT" versus the home team. It swaps
 * which score label each side writes to and blanks the period and timer.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class MatchTrainingHeader : MatchHeader
{
    public MatchTrainingHeader(Game p_game)
        : base(p_game)
    {
    }

    protected override void _setup()
    {
        base._setup();

        UIImage bg = getView("background") as UIImage;
        // Training background narrowed to 388 after the base layout has been set up.
        bg.image = "Training/Training_HUD_Top";
        bg.width = 388;

        BaseTeamVo tvo1 = m_game.getMatch().homeTeam.vo;
        BaseTeamVo tvo2 = m_game.getMatch().awayTeam.vo;

        (getView("homeName") as UILabel).text = "OPPONENT";
        (getView("awayName") as UILabel).text = tvo1.teamName;

        string logo1 = "Logo/a" + tvo1.logoId;
        (getView("homeLogo") as UIImage).image = string.Empty;

        string logo2 = "Logo/a" + tvo2.logoId;
        (getView("awayLogo") as UIImage).image = logo1;

        // Swapped bindings make `update` write the home score into the right-hand label and the
        // away score into the left.
        m_homeScore = getView("awayScore") as UILabel;
        m_awayScore = getView("homeScore") as UILabel;
        m_phase = getView("phase") as UILabel;
        m_timer = getView("timer") as UILabel;
    }

    /// <summary>
    /// Empty text hides the period line, which training does not use.
    /// </summary>
    protected override string getPhase()
    {
        return string.Empty;
    }

    /// <summary>
    /// Empty text hides the clock; the shot counter still updates from the time bar.
    /// </summary>
    protected override string getTimer()
    {
        return string.Empty;
    }
}
